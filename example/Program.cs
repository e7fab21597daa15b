using System;
using GameServer;
using UnityEngine;

// The start: does the host's (Unity's) part. It starts the game-server stand-in, registers the scenes,
// loads the first one, runs the frames and plays as a player would: stage 1, level 1, Drive, the
// tutorial's hints, through the halos and down on the pad. Prints each step; exit 0, or 1 where it stuck.
public static class Program
{
	static string scene = "";
	static GameState state;
	static bool descend;

	public static int Main(string[] args)
	{
		// "server [port]": the game-server stand-in on its own, until the process is stopped.
		if (args.Length > 0 && args[0] == "server")
		{
			GameServerStub alone = GameServerStub.Start(args.Length > 1 ? int.Parse(args[1]) : 0);
			Console.WriteLine("game server stand-in on " + alone.Url);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
		using (GameServerStub server = GameServerStub.Start())
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Engine.Reset();
			Scenes.RegisterAll();
			Application.LoadLevel("Loading");
			if (!Until(() => Application.loadedLevelName == "Lobby", 100)) return Stuck("the lobby did not load");
			if (Until(() => SHDataShare.Instance.rcvLogin.game.UID != 0, 200))
				Console.WriteLine("login: UID " + SHDataShare.Instance.rcvLogin.game.UID + ", nick " + SHDataShare.Instance.rcvLogin.game.Nick);
			else
				Console.WriteLine("login: no reply, playing the local game");
			Player.Tap("Lobby/Stage0", 5);
			if (GameObject.Find("SelectLevel(Clone)") == null) return Stuck("stage 1 did not open level select");
			Player.Tap("SelectLevel(Clone)/L0", 5);
			if (GameObject.Find("SelectPlane(Clone)") == null) return Stuck("level 1 did not open helicopter select");
			Player.Tap("SelectPlane(Clone)/Drive");
			if (!Until(() => GameManager.sharedInstance != null, 100)) return Stuck("the level did not load");
			GameManager gm = GameManager.sharedInstance;
			Console.WriteLine("state: " + (state = gm.gameState));
			for (int i = 0; i < 10000 && gm.gameState != GameState.GameOver; i++)
			{
				Play(gm);
				Report(gm);
			}
			if (gm.gameState != GameState.GameOver) return Stuck("the level did not end");
			Engine.Step(3);
			Console.WriteLine("result: " + GameObject.Find("Result(Clone)/Time").GetComponent<UILabel>().text
				+ ", stars " + gm.starNum + ", best time " + SHUtility.GetTimeStr(SHUtility.getLevelTime(0, 0))
				+ ", level 1-2 open: " + SHUtility.isLevelUnlocked(0, 1));
			return gm.starNum > 0 ? 0 : Stuck("the level was not won");
		}
	}

	// One frame of play: each hint answered with the input it teaches, otherwise on to the target.
	static void Play(GameManager gm)
	{
		switch (gm.gameState)
		{
		case GameState.WaitStart:
		case GameState.HintPower: Player.Stick("RightJoystick", 0, 1); Engine.Step(); break;
		case GameState.HintRotation: Player.Stick("RightJoystick", -1, 0); Engine.Step(); break;
		case GameState.HintMove: Player.Stick("LeftJoystick", 0, 1); Engine.Step(); break;
		case GameState.HintLandPower: Player.Stick("RightJoystick", 0, -1); Engine.Step(); break;
		case GameState.HintSpeed:
		case GameState.HintDirection:
		case GameState.HintHalo:
		case GameState.HintCamera: Player.Touch(); break;
		case GameState.Playing:
			// Through each halo; to the pad a little higher (the last hint comes there), then down once over it.
			Vector3 to = gm.currentTarget != null ? gm.currentTarget.transform.position : new Vector3(0, 10, 0);
			if (gm.currentTarget == null || gm.currentTarget.tag != "LandPosition") Player.Fly(to.y, to.z + 5, () => false, 1);
			else
			{
				Rigidbody heli = GameObject.FindGameObjectWithTag("CurrentHelicopter").rigidbody;
				descend |= Mathf.Abs(heli.position.z - to.z) < 1 && heli.velocity.magnitude < 1;
				Player.Fly(descend ? 0 : 12, to.z, () => false, 1);
			}
			break;
		default: Engine.Step(); break;
		}
	}

	static void Report(GameManager gm)
	{
		if (Application.loadedLevelName != scene) Console.WriteLine("scene: " + (scene = Application.loadedLevelName));
		if (gm != null && gm.gameState != state) Console.WriteLine("state: " + (state = gm.gameState) + " at " + SHUtility.GetTimeStr(gm.usedTime));
	}

	static bool Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Engine.Step();
			Report(GameManager.sharedInstance);
		}
		return done();
	}

	static int Stuck(string where)
	{
		Console.WriteLine("stuck: " + where);
		return 1;
	}
}
