/*
 * Lets UI buttons open the settings window through this singleton by forwarding the call to
 * SettingWindowController.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine;
using KWCore;

public class SettingManager : MonoSingleton<SettingManager>
{
	public void OpenSettingWindow()
	{
		MonoSingleton<SettingWindowController>.Single.OpenWindow();
	}
}
