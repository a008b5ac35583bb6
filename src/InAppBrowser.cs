/*
 * Opens a URL through the system handler on non-iPhone platforms. On the iPhone player, the branch
 * does nothing.
 */
using UnityEngine;

public class InAppBrowser
{
    public static void OpenBrowser(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            Application.OpenURL(url);
        }
    }
}
