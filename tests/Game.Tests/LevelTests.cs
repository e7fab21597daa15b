using UnityEngine;
using Xunit;

// Jobs 18 (play a level), 19 (crash and time-out), 20 (tutorial), 23 (cameras), 24 (HUD), 28 (helicopter unlocked).
public class LevelTests
{
	public LevelTests() { TestHost.Reset(); Scenes.RegisterAll(); }

	static GameManager Play(int stage, int level, int heli)
	{
		PlayerPrefs.SetInt("kSelectPlane", heli);
		SHDataShare.Instance.stageIndex = stage;
		SHDataShare.Instance.levelIndex = level;
		SHDataShare.Instance.isEditMode = false;
		SHUtility.LoadScene("Scene" + stage);
		for (int i = 0; i < 5 && GameManager.sharedInstance == null; i++) Engine.Step();
		Engine.Step();
		return GameManager.sharedInstance;
	}

	[Fact]
	public void LevelStartsWithDataAndHelicopterOnPad()
	{
		GameManager gm = Play(1, 2, 2);
		Assert.Equal("Scene1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("level2_3(Clone)"));
		Assert.Equal(GameState.WaitStart, gm.gameState);
		Assert.True(Vector3.Distance(new Vector3(0, 1, 0), GameObject.FindGameObjectWithTag("CurrentHelicopter").transform.position) < 0.1f);
	}
}
