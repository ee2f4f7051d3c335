/*
 * Passes turns among Characters in array order: MoveEnded clears PlayerControlled on every
 * character, and UpdateMove advances CurrentCharacterIndex, wrapping to 0 past the end, then
 * points AimController and the camera at that character and gives it player control.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
	public CameraController CameraController;
	public AimController AimController;

	public Character[] Characters;
	public int CurrentCharacterIndex;
	void Start ()
	{
		Application.targetFrameRate = 60;
	}

	public void MoveEnded()
	{
		foreach(var character in Characters)
			character.PlayerControlled = false;
	}
	
	public void UpdateMove()
	{
		CurrentCharacterIndex++;
		if (CurrentCharacterIndex >= Characters.Length)
			CurrentCharacterIndex = 0;
		AimController.SetAttacker(Characters[CurrentCharacterIndex]);
		CameraController.TargetCharacter = Characters[CurrentCharacterIndex];
		CameraController.State = global::CameraController.CameraState.TargetCharacter;
		
		// Set Player control for this
		Characters[CurrentCharacterIndex].PlayerControlled = true;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
