/*
 * Runs the startup splash: it sets up analytics, fetches a remote config one second in and waits
 * on store setup before loading the main menu. TryLoadMenu is the single gate. It is called at
 * start, at 5 and 8 seconds and from the store callbacks. It loads the menu once the config step
 * is done and the store has initialised or given up, or at once when there is no internet.
 * AbortRequests at 8 seconds marks the config step done even without a response, so a missing
 * response stops blocking the menu after that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using EasyMobile;
using MiniJSON;

public class PreloadSplash : MonoBehaviour
{
    UnityWebRequest _gameConfigRequest;
    bool _configUpdated;
    bool _storeFailed;

    int _retries = 2;
    /// <summary>
    /// UnityWebRequest timeout in seconds; with the one-second start delay, the request ends by
    /// about 6 seconds, before the 8 second abort.
    /// </summary>
    int _requestTimeout = 5;
    float _requestAbortTimeout = 8f;


    string _gameConfigHost = "https://game-config.example/";
    string _gameConfigPath = "config/v2/";

	/// <summary>
	/// Inspector context menu action that logs the first daily bonus value.
	/// </summary>
	[ContextMenu("Test")]
	void Test()
	{
		Debug.Log(GameManager.Instance.Config.ChestAndDaily.Daily.Days[0].Value.ToString());
	}

    // Use this for initialization
    void Start()
    {
		Debug.Log(GameManager.Instance.ToString());
        #region UPDATE

        Amplitude amplitude = Amplitude.Instance;
        amplitude.logging = false;
        amplitude.init("YOUR_AMPLITUDE_API_KEY");

		AnalyticsManager.Instance.SetPlayerInfo();
		
		Invoke("UpdateGameConfig",1f);
		
		InAppPurchasing.InitializeFailed += InitializeFailed;
		InAppPurchasing.InitializeSucceeded += InitializeSucceeded;
		
		// An already initialised store, or no connection, loads the menu right away; the offline
		// case passes even without the config.
		if (InAppPurchasing.IsInitialized() || Application.internetReachability == NetworkReachability.NotReachable)
		{
			TryLoadMenu();
		}
		
        Invoke("TryLoadMenu", 5f);
        Invoke("AbortRequests", _requestAbortTimeout);
	    
        #endregion
    }

    void AbortRequests()
    {
        // Marks the config step done whether or not the request finished; the catch absorbs any
        // exception from Abort, such as when the request was never created.
        if (!_configUpdated)
        {
            _configUpdated = true;
            try
            {
                _gameConfigRequest.Abort();
            }
            catch { }
        }

        TryLoadMenu();
    }

    void TryLoadMenu()
    {
        bool canDisplayMenu = _configUpdated && (InAppPurchasing.IsInitialized() || _storeFailed);

        if (canDisplayMenu || Application.internetReachability == NetworkReachability.NotReachable)
        {
            LoadMenu();
        }
    }

    void UpdateGameConfig()
    {
        StartCoroutine(GetGameConfig());
    }

   


    IEnumerator GetGameConfig()
    {
        _gameConfigRequest = UnityWebRequest.Get(_gameConfigHost + _gameConfigPath);
        _gameConfigRequest.timeout = _requestTimeout;

        using (_gameConfigRequest)
        {
            yield return _gameConfigRequest.SendWebRequest();

            // Network and HTTP errors are skipped; other responses are parsed and applied.
            if (_gameConfigRequest.isNetworkError || _gameConfigRequest.isHttpError)
            {
                // After an error _configUpdated stays false, and the menu waits for AbortRequests
                // to mark the step done.
                Debug.Log(_gameConfigRequest.error);
            }
            else
            {
                string json = _gameConfigRequest.downloadHandler.text;
                // If parsing or ApplyUpdate throws, the coroutine stops before _configUpdated is
                // set, leaving the step to AbortRequests.
                var data = JsonUtility.FromJson<GameConfigUpdate>(json);

                data.ApplyUpdate();
                _configUpdated = true;

            }
        }
    }

    void LoadMenu()
    {
        // Store events are unsubscribed before the scene change so no store callback reaches this
        // splash afterwards.
        InAppPurchasing.InitializeFailed -= InitializeFailed;
        InAppPurchasing.InitializeSucceeded -= InitializeSucceeded;

        SceneManager.LoadScene("MainMenu");
    }

    void OnDisable()
    {
        InAppPurchasing.InitializeFailed -= InitializeFailed;
        InAppPurchasing.InitializeSucceeded -= InitializeSucceeded;
    }

    /// <summary>
    /// The first two failures are ignored while the store retries; the third gives up on it, and the
    /// menu then loads without the store.
    /// </summary>
    void InitializeFailed()
    {
        //sometimes its an android bug
        if (_retries > 0)
        {
            _retries--;
        }
        else
        {
            InAppPurchasing.InitializeFailed -= InitializeFailed;
            InAppPurchasing.InitializeSucceeded -= InitializeSucceeded;

            _storeFailed = true;
            TryLoadMenu();
        }
    }

    void InitializeSucceeded()
    {
		InAppPurchasing.InitializeFailed -= InitializeFailed;
        InAppPurchasing.InitializeSucceeded -= InitializeSucceeded;

        TryLoadMenu();
    }
}
