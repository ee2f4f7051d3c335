/*
 * Snaps this object every frame, in edit mode too, to the Level's stored position for PlayerIndex
 * when that entry exists.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerPositionTester : MonoBehaviour 
{
    public int PlayerIndex;

	// Update is called once per frame
	void Update () 
	{
        Level level = FindObjectOfType<Level>();
	    if (level.PlayersPositions != null && level.PlayersPositions.Count > PlayerIndex)
	    {
	        transform.position = level.PlayersPositions[PlayerIndex];
	    }
	}
}
