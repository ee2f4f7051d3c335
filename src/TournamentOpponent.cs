/*
 * One tournament rival: character, health and difficulty, defaulting to 100 and 0.2.
 */
using System;

[Serializable]
public class TournamentOpponent
{
	public CharacterData Character;
	
	public int Health = 100;

	public float Difficulty = 0.2f;
}
