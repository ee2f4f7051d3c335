/*
 * Grows its object from zero scale toward full size when a mask is enabled. Enable activates the
 * object and raises the target, and Update scales it uniformly at _revealSpeed per second until
 * the target or 1 is reached.
 */
using UnityEngine;

public class DamageMask : MonoBehaviour
{
    private bool _revealing = false;
    private float _reveal = 0f;
    private float _revealSet = 0f;
    private float _revealSpeed = 6f;
     
	// Use this for initialization
	void Start () 
	{
        transform.localScale = new Vector3(0f, 0f, 0f);
        gameObject.SetActive(false);
        _reveal = 0;
        _revealSet = 0;
    }

    [ContextMenu("Enable Mask")]
    public void EnableMask()
    {
        Enable();
    }
	
    public void Enable(float set = 1f)
    {
        Debug.LogFormat("Enabling mask for {0}", transform.parent.name);
        gameObject.SetActive(true);
        _revealing = true;
        _reveal = 0f;
        // Targets accumulate across calls while _reveal restarts at 0. For example, two
        // Enable(0.5f) calls give a target of 1.
        _revealSet += Mathf.Clamp01(set);
    }
	// Update is called once per frame
	void Update () 
	{
	    if (_reveal < _revealSet && _reveal < 1f)
	    {
	        _reveal += _revealSpeed * Time.deltaTime;
	    }
	    else if (_reveal >= 1f)
	    {
	        _reveal = 1f;
	    }
	    transform.localScale = new Vector3(_reveal,_reveal,_reveal);
	}
}
