/*
 * Frees unused assets, then loads the scene named by SHDataShare.currentSceneName asynchronously;
 * that name defaults to Lobby.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 用于加载场景。
/// </summary>

public class LoadScene : MonoBehaviour
{
	void Start()
	{
		//卸载有能存在app里不用的东西
		Resources.UnloadUnusedAssets();
		
		StartCoroutine(Load());
	}
	
	IEnumerator Load()
	{
		AsyncOperation async =	Application.LoadLevelAsync(SHDataShare.Instance.currentSceneName);   //进入游戏场景。
		yield return async;
	}
}
