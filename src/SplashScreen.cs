/*
 * On first run, logs the splash view and clears FirstRun; the banner ad is removed every time.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class SplashScreen : SimpleMenu<SplashScreen>
{
	private void Start()
	{
		if (GameManager.Instance.FirstRun)
		{
			AnalyticsManager.Instance.ScreenChange(string.Empty, "splash");
			GameManager.Instance.FirstRun = false;
		}
		GameAdManager.RemoveBanner();
	}
}
