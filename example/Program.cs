// The start: builds level 0 on the engine's stand-in, runs its frames and plays the player's part
// where the game would, then prints what the scripts computed.
using UnityEngine;
using Console = System.Console;

var level = Level.Build();
while (Object.FindObjectsOfType<Tank_Bullet>().Length == 0 && Time.time < 30)
	Engine.Step(0.02f);
Console.WriteLine("Player stands at " + level.Player.transform.position);
Console.WriteLine("Helicopter at " + level.Heli.transform.position + ", missiles fired: " + Object.FindObjectsOfType<Tank_Bullet>().Length);

level.Drum.Explode();
Engine.Run(3);
Console.WriteLine("Kills counted: " + level.Manager.EnemyKilled + ", finish screen shown: " + level.UI.Level_Finished_Panel.activeSelf);

level.Patches.MainCall();
Engine.Step(0.02f);
level.Patches.Patch1();
var placed = GameObject.Find(level.Patches.AssetName[0] + "(Clone)").transform;
Console.WriteLine("Patch loaded: " + level.Patches.Patches[0].name + ", Patch1 placed it at " + placed.position + " scaled " + placed.localScale);
