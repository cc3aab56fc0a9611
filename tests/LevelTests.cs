// The level's jobs, run on level 0 as the example builds it; one class, so that the tests, which
// share the stand-in's scene, run one at a time.
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

public class LevelTests
{
	readonly Level level;

	/// <summary>
	/// xUnit builds a new instance per test, so each test starts here; Reset clears the scene,
	/// coroutines, started set and PlayerPrefs and restores a timeScale that GameOver set to 0, and
	/// the static Instances are cleared since UI_Manager.Start claims Instance only while it is
	/// null.
	/// </summary>
	public LevelTests()
	{
		Engine.Reset();
		Game_Manager.Instance = null;
		UI_Manager.Instance = null;
		CachingLoadExample.Instance = null;
		level = Level.Build();
	}

	[Fact]
	public void PatchDownloadCyclesTheCounterAndKeepsTheAsset()
	{
		Engine.Step(0.02f);
		CachingLoadExample.Instance.MainCall();
		Engine.Step(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("PatchToBeDownload"));
		Assert.Equal("Patch1", level.Patches.Patches[0].name);

		// Setting the counter to 5, the last patch, shows it loads Patch6 into slot 5 and wraps
		// back to 0 rather than going on to 6.
		PlayerPrefs.SetInt("PatchToBeDownload", 5);
		level.Patches.MainCall();
		Engine.Step(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("PatchToBeDownload"));
		Assert.Equal("Patch6", level.Patches.Patches[5].name);
	}

	[Fact]
	public void ADownloadErrorLeavesTheCounterAndPatches()
	{
		// The file does not exist, so WWW gives an error and neither the counter nor slot 0 may
		// change.
		level.Patches.BundleURL[0] = "file:///missing/Patches.bundle";
		level.Patches.MainCall();
		Engine.Step(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("PatchToBeDownload"));
		Assert.Null(level.Patches.Patches[0]);
	}

	[Fact]
	public void Patch1PlacesThePatchOnlyOnceItIsLoaded()
	{
		// Before any download slot 0 is null, so Patch1 must place nothing.
		level.Patches.Patch1();
		Assert.Null(GameObject.Find("Patch1(Clone)"));

		level.Patches.MainCall();
		Engine.Step(0.02f);
		level.Patches.Patch1();
		var placed = GameObject.Find("Patch1(Clone)").transform;
		Assert.Equal(level.Patches.Positions[0], placed.position);
		Assert.Equal(110.3782f, placed.localScale.z);
		Assert.True(Vector3.Distance(Vector3.left, placed.rotation * Vector3.forward) < 1e-4f);
	}

	[Fact]
	public void LevelStartPlacesThePlayerAndSwitchesOnTheStartEnemies()
	{
		// A stored Music of 0 is expected to stop the manager's AudioSource, which the stub starts
		// as playing; 6 is the heli, the T-90 and the four soldiers.
		PlayerPrefs.SetInt("Music", 0);
		Engine.Step(0.02f);
		Assert.Equal(level.Manager.Spawn_Points[0].transform.position, level.Player.transform.position);
		Assert.True(level.Manager.Start_Enemies[0].activeSelf);
		Assert.Equal(6, level.Manager.TotalEnemies[0]);
		Assert.False(level.Manager.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheFinishScreenComesTwoSecondsAfterTheRequiredKills()
	{
		Engine.Step(0.02f);
		// Five kills fall one short of the six start enemies, so no finish screen follows even
		// after three seconds.
		for (int kill = 0; kill < 5; kill++)
			level.Manager.Level_Complete();
		Assert.Null(GameObject.Find("Timers"));
		Engine.Run(3);
		Assert.False(level.UI.Level_Finished_Panel.activeSelf);

		level.Manager.Level_Complete();
		// The sixth kill shows the screen 2 seconds later: not by 1.9 s, but by 2.1 s, in 0.02 s
		// frames.
		Engine.Run(1.9f);
		Assert.False(level.UI.Level_Finished_Panel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(level.UI.Level_Finished_Panel.activeSelf);
	}

	[Fact]
	public void NextWaveStopsAtTheLevelsWaveCount()
	{
		Engine.Step(0.02f);
		// Two calls with only two waves leave i at 1, the last wave, with wave 0 switched off.
		level.Manager.Call_Next_Wave();
		level.Manager.Call_Next_Wave();
		Assert.Equal(1, level.Manager.i);
		Assert.True(level.Waves[1].activeSelf);
		Assert.False(level.Waves[0].activeSelf);
		Assert.True(level.Manager.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void GameOverSwitchesThePlayerOffThenShowsItsScreenAndStopsTime()
	{
		Engine.Step(0.02f);
		level.Manager.GameOver();
		Assert.False(level.Player_Controller.activeSelf);
		// The player is off at once and the screen comes between 1.9 and 2.1 s later.
		Engine.Run(1.9f);
		Assert.False(level.UI.GameOver_Panel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(level.UI.GameOver_Panel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void HeliFliesToItsDestinationThenFiresAMissileEvery5Point5Seconds()
	{
		var heli = level.Heli.transform;
		var start = heli.position;
		Engine.Run(1);
		Assert.Equal(5, Vector3.Distance(start, heli.position), 2);

		// After 15 s in all no missile is out; by 16.2 s one named Bomb is, with the heli within 2
		// units of its destination and facing PlayerBody_Medium, and a second follows 5.5 s later.
		Engine.Run(14);
		Assert.Empty(Object.FindObjectsOfType<Tank_Bullet>());
		Engine.Run(1.2f);
		var bomb = Assert.Single(Object.FindObjectsOfType<Tank_Bullet>());
		Assert.Equal("Bomb", bomb.gameObject.name);
		Assert.True(bomb.Explosion.GetComponent<vp_Explosion>().enabled);
		Assert.False(bomb.Explosion.GetComponent<ExplosionPhysicsForce>().enabled);
		Assert.True(Vector3.Distance(heli.position, level.Heli.Destination.transform.position) <= 2);
		var toPlayer = (GameObject.Find("PlayerBody_Medium").transform.position - heli.position).normalized;
		Assert.True(Vector3.Distance(toPlayer, heli.rotation * Vector3.forward) < 0.01f);

		Engine.Run(5.5f);
		Assert.Equal(2, Object.FindObjectsOfType<Tank_Bullet>().Length);
	}

	[Fact]
	public void HeliFireShootsBulletsAtThePlayer()
	{
		Engine.Step(0.02f);
		level.Heli.StartCoroutine(level.Heli.Heli_Fire());
		// 25 frames of 0.02 s give 4 or 5 bullets, the last facing PlayerBody.
		Engine.Run(0.5f);
		var bullets = Object.FindObjectsOfType<HeliBullet>();
		Assert.InRange(bullets.Length, 4, 5);
		var bullet = bullets.Last().transform;
		var aim = (level.PlayerBody.transform.position - bullet.position).normalized;
		Assert.True(Vector3.Distance(aim, bullet.rotation * Vector3.forward) < 1e-3f);
	}

	[Fact]
	public void HeliBulletFliesHurtsThePlayerAndStaysOnlyInATank()
	{
		var flying = (GameObject)Object.Instantiate(level.Heli.HeliBullet, Vector3.zero, Quaternion.identity);
		// With identity rotation the bullet flies along z at 70 units a second and is gone by 2.6
		// s.
		Engine.Run(1);
		Assert.Equal(70, flying.transform.position.z, 1);
		Engine.Run(1.6f);
		Assert.False(flying.activeInHierarchy);

		var bullet = (GameObject)Object.Instantiate(level.Heli.HeliBullet, Vector3.zero, Quaternion.identity);
		Engine.Step(0.02f);
		var hull = new GameObject("Hull") { tag = "Tank" };
		hull.transform.parent = new GameObject("Tank") { tag = "Tank" }.transform;
		// Hitting a child of a Tank-tagged object leaves the bullet; hitting the player takes 0.5
		// of its 10 health, switches the bullet off and leaves a BulletHit copy.
		bullet.SendMessage("OnCollisionEnter", new Collision(hull));
		Assert.True(bullet.activeInHierarchy);

		bullet.SendMessage("OnCollisionEnter", new Collision(level.Player));
		Assert.Equal(9.5f, level.Player.GetComponent<vp_FPPlayerDamageHandler>().CurrentHealth);
		Assert.False(bullet.activeInHierarchy);
		Assert.NotNull(GameObject.Find("BulletHit(Clone)"));
	}

	[Fact]
	public void AHelicopterHitTwiceCountsOneKillAndFallsApart()
	{
		Engine.Step(0.02f);
		level.Heli.Dg(50);
		// Two hits of 50 count one kill; part 0 is expected to weigh 600 and the heli to be gone
		// after 8.1 s.
		level.Heli.Dg(50);
		Assert.Equal(1, level.Manager.EnemyKilled);
		Assert.All(level.Heli.EnemyParts, part => Assert.NotNull(part.GetComponent<Rigidbody>()));
		Assert.Equal(600, level.Heli.EnemyParts[0].GetComponent<Rigidbody>().mass);
		Assert.Null(level.Heli.EnemyParts[1].GetComponent<BoxCollider>());
		Assert.True(level.Heli.Fire[1].activeSelf);
		Engine.Run(8.1f);
		Assert.False(level.Heli.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheDrumKillsTheEnemiesCloserThanEightUnits()
	{
		Engine.Run(6);
		// This soldier stands exactly 8 units away and must not explode; the extra tank stands at
		// the origin.
		var away = Level.Soldier(8, 0);
		new GameObject("JS 122") { tag = "EnemyBody" }.AddComponent<TankController>();
		level.Drum.Explode();
		Assert.False(level.Drum.GetComponent<MeshRenderer>().enabled);
		Engine.Run(0.5f);
		Assert.Equal(6, level.Manager.EnemyKilled);
		Assert.True(level.Soldiers.All(soldier => soldier.Exploded));
		Assert.False(away.Exploded);
		Engine.Run(1);
		Assert.False(level.Drum.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ItemTypesNameTheirItemAndKeepTheFirstUnitType()
	{
		// DisplayNameFull joins article and name with a space; for vp_UnitType, whether started by
		// Start or made by CreateInstance, which calls Awake then OnEnable, the first instance
		// keeps Instance.
		Assert.Equal("an Apple", new vp_ItemType { IndefiniteArticle = "an", DisplayName = "Apple" }.DisplayNameFull);
		vp_UnitType.Instance = null;
		var first = new vp_UnitType();
		first.Start();
		new vp_UnitType().Start();
		Assert.Same(first, vp_UnitType.Instance);

		vp_UnitType.Instance = null;
		var loaded = ScriptableObject.CreateInstance<vp_UnitType>();
		ScriptableObject.CreateInstance<vp_UnitType>();
		Assert.Same(loaded, vp_UnitType.Instance);
	}
}
