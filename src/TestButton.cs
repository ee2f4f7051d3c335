/*
 * Holds an OnClick handler with an empty body, so clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButton : MonoBehaviour {

	public void OnClick () {
        
	}
	
}
