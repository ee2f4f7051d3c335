/*
 * Entry screen that opens the main menu as soon as it starts.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class StartScreen : SimpleMenu<StartScreen>
{
	private void Start()
	{
		MainMenuScreen.Show();
	}

	private void Update()
	{
	}
}
