// Stand-in for the publisher's ad kit (MonoSingleton, ADManager): not the kit, and it shows no ads.
// No ad is ever ready unless a test's own call to MakeReady says so; an ad that is opened answers
// its callback at once with whether it was ready.
using System;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				instance = go.AddComponent<T>();
			}
			return instance;
		}
	}
}

public class ADManager : MonoSingleton<ADManager>
{
	static bool adReady;

	/// <summary>For tests only: the game never calls it.</summary>
	public static void MakeReady()
	{
		adReady = true;
	}

	public bool IsAdReady(string adName)
	{
		return adReady;
	}

	public bool IsSupportExit()
	{
		return false;
	}

	public void OpenExitGame()
	{
	}

	public void OpenAd(string adName)
	{
		OpenAd(adName, null);
	}

	public void OpenAd(string adName, Action<bool> callback)
	{
		if (callback != null)
			callback(adReady);
	}
}
