/*
 * A loading popup that survives the next scene load, triggers its "loaded" animation and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChangePopup : MonoBehaviour {

    Animator _animator;

	// Use this for initialization
	void Start () {
        
        DontDestroyOnLoad(gameObject);

        _animator = GetComponent<Animator>();

        SceneManager.sceneLoaded += SceneLoaded;

    }

    void SceneLoaded (Scene scene, LoadSceneMode loadmode)
    {
        // Unsubscribes first, so the static scene event keeps no reference to the destroyed
        // object.
        SceneManager.sceneLoaded -= SceneLoaded;

        _animator.SetTrigger("loaded");

        Destroy(gameObject);
    }
}
