using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;
using KWCore;

public class SettingManager : MonoSingleton<SettingManager>
{
	/// <summary>
	/// Only forwards to the settings window singleton.
	/// </summary>
	public void OpenSettingWindow()
	{
		MonoSingleton<SettingWindowController>.Single.OpenWindow();
	}
}
