// The host's part: builds level 0 in code on the engine's stand-in, as the engine would load the
// level's scene. Prefabs are kept as inactive objects.
using System.IO;
using System.Linq;
using UnityEngine;

public class Level
{
	public GameObject Player, PlayerBody, Player_Controller;
	public GameObject[] Waves;
	public Game_Manager Manager;
	public UI_Manager UI;
	public Heli Heli;
	public Enemy_Controller[] Soldiers;
	public OilDrum_Explosion Drum;
	public CachingLoadExample Patches;

	/// <summary>
	/// Position is set before parenting, and the parent setter keeps world position, so x, y and z
	/// are world coordinates whatever the parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Prefabs stay in the scene list but inactive, so nothing in them runs or is found until it is
	/// switched on or copied by Instantiate.
	/// </summary>
	static GameObject Prefab(string name) => Make(name, 0, 0, 0, null, false);

	public static Level Build()
	{
		var level = new Level();
		var player = level.Player = Make("Player", 0, 0, -60);
		player.AddComponent<vp_FPPlayerDamageHandler>();
		level.PlayerBody = Make("PlayerBody", 0, 1, -60, player);
		Make("PlayerBody_Medium", 0, 1.2f, -60, player);
		Make("Gun_Pos", 0, 1.5f, -59.5f, player);
		level.Player_Controller = Make("Player_Controller", 0, 0, -60, player);

		// The heli, the T-90 and the four soldiers hang under this inactive object, so none of
		// them runs until it is switched on.
		var startEnemies = Prefab("Start_Enemies");
		level.Waves = new[] { Prefab("Wave1"), Prefab("Wave2") };
		var manager = Make("Game_Manager", 0, 0, 0);
		manager.AddComponent<AudioSource>();
		var game = level.Manager = manager.AddComponent<Game_Manager>();
		game.Player_Controller = level.Player_Controller;
		game.Spawn_Points = new[] { Make("Spawn_Point", 0, 0, 30) };
		game.Start_Enemies = new[] { startEnemies };
		game.EnemiesWaves = new[] { new Game_Manager.EnemiesSpawner { EnemiesForWave = level.Waves } };
		Make("Timers", 0, 0, 0);
		level.UI = Make("UI_Manager", 0, 0, 0).AddComponent<UI_Manager>();
		level.UI.Level_Finished_Panel = Prefab("Level_Finished_Panel");
		level.UI.GameOver_Panel = Prefab("GameOver_Panel");

		// It starts 30 units short of its destination at (0, 4, 0); the tests expect about 5 units
		// covered in the first second.
		var body = Make("Heli", 0, 4, -30, startEnemies);
		body.tag = "EnemyBody";
		body.AddComponent<AudioSource>();
		var heli = level.Heli = body.AddComponent<Heli>();
		heli.Destination = Make("Heli_Destination", 0, 4, 0);
		heli.HeliBulletPos = Make("HeliBulletPos", 0, 3, -28, body);
		heli.HeliMuzzle = Make("HeliMuzzle", 0, 3, -28, body, false);
		heli.EnemyParts = new[] { "Default", "rotor", "tail_rotor" }.Select(part => Make(part, 0, 4, -30, body)).ToArray();
		heli.Fire = new[] { Make("Fire", 0, 4, -30, body, false), Make("Fire", 0, 4, -30, body, false) };
		heli.HeliBullet = Prefab("HeliBullet");
		heli.HeliBullet.AddComponent<HeliBullet>().Bullethit_Effect = Prefab("BulletHit");
		heli.HeliMissile = Prefab("HeliMissile");
		// vp_Explosion starts off and ExplosionPhysicsForce on; Instantiate copies fields but not
		// children, so a fired missile's Explosion still refers to this child.
		var explosion = Make("Explosion", 0, 0, 0, heli.HeliMissile);
		explosion.AddComponent<vp_Explosion>().enabled = false;
		explosion.AddComponent<UnityStandardAssets.Effects.ExplosionPhysicsForce>();
		heli.HeliMissile.AddComponent<Tank_Bullet>().Explosion = explosion;

		var tank = Make("T-90", 3, 0, 3, startEnemies);
		tank.tag = "EnemyBody";
		tank.AddComponent<TankController>().Standby_Check = true;
		// Soldiers stand 3.6, 4.5, 5 and 6 units from the drum at the origin, e.g. (-3, 2) is
		// sqrt(9 + 4) away.
		level.Soldiers = new[] { Soldier(-3, 2, startEnemies), Soldier(2, -4, startEnemies), Soldier(5, 0, startEnemies), Soldier(0, 6, startEnemies) };
		var drum = Make("OilDrum", 0, 0, 0);
		drum.AddComponent<MeshRenderer>();
		level.Drum = drum.AddComponent<OilDrum_Explosion>();
		level.Drum.Explosion = Prefab("Drum_Explosion");

		var patches = level.Patches = Make("Patches", 0, 0, 0).AddComponent<CachingLoadExample>();
		// All six entries name the same Patches.bundle beside the program, whose lines are the
		// asset names; the arrays below are indexed alike, 0 to 5.
		patches.BundleURL = Enumerable.Repeat("file://" + Path.Combine(System.AppContext.BaseDirectory, "Patches.bundle"), 6).ToArray();
		patches.AssetName = Enumerable.Range(1, 6).Select(n => "Patch" + n).ToArray();
		patches.version = 1;
		patches.Patches = new GameObject[6];
		// Patch n goes to (100 * (n - 1), 0, 200), e.g. Patch1 to (0, 0, 200).
		patches.Positions = Enumerable.Range(0, 6).Select(n => new Vector3(100 * n, 0, 200)).ToArray();
		return level;
	}

	public static Enemy_Controller Soldier(float x, float z, GameObject parent = null)
	{
		var soldier = Make("Soldier", x, 0, z, parent);
		soldier.tag = "EnemyBody";
		return soldier.AddComponent<Enemy_Controller>();
	}
}
