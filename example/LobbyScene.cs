using UnityEngine;

// The lobby: SHAppInit, three stage cards, StageInit, LobbyUIInit with its reference atlases, coin and gem labels.
public static partial class Scenes
{
	// Built inactive so that every field is bound before Awake/OnEnable, as a scene's are.
	public static void BuildLobby()
	{
		// the app's start-up (language, native parts, banner, reminder, login); it runs once
		new GameObject("AppInit").AddComponent<SHAppInit>();
		GameObject lobby = LobbyNode(BuildUIRoot(), "Lobby");
		lobby.SetActive(false);
		lobby.AddComponent<UIPanel>();
		lobby.AddComponent<StageInit>();
		LobbyUIInit ui = lobby.AddComponent<LobbyUIInit>();
		ui.atlasStageLevelRef = LobbyNode(lobby, "StageLevel").AddComponent<UIAtlas>();
		ui.atlasHelicopterRef = LobbyNode(lobby, "Helicopter").AddComponent<UIAtlas>();
		ui.atlasLocalRef = LobbyNode(lobby, "EN").AddComponent<UIAtlas>();
		for (int i = 0; i < SHConstant.scenes; i++)
		{
			GameObject card = LobbyNode(lobby, "Stage" + i);
			StageInfo info = card.AddComponent<StageInfo>();
			info.sceneIndex = i;
			info.button = card.AddComponent<UIImageButton>();
			info.StageTHSprite = LobbyNode(card, "Thumb").AddComponent<UISprite>();
			info.LockSprite = LobbyNode(card, "Lock").AddComponent<UISprite>();
			GameObject back = LobbyNode(card, "Back");
			back.AddComponent<UISprite>();
			back.AddComponent<StageBackPicSet>().sceneIndex = i;
			GameObject stars = LobbyNode(card, "Stars");
			GetLevelStar count = stars.AddComponent<GetLevelStar>();
			count.sceneIndex = i;
			count.label = stars.AddComponent<UILabel>();
		}
		LobbyMoneyLabel<SHLabelDataSourceCoin>(lobby, "Coins");
		LobbyMoneyLabel<SHLabelDataSourceGold>(lobby, "Gems");
		lobby.SetActive(true);
	}

	static void LobbyMoneyLabel<T>(GameObject parent, string name) where T : SHLabelDataSource
	{
		GameObject go = LobbyNode(parent, name);
		SHUpldateLabel label = go.AddComponent<SHUpldateLabel>();
		label.label = go.AddComponent<UILabel>();
		label.dataSource = go.AddComponent<T>();
	}

	static GameObject LobbyNode(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
