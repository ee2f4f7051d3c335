/*
 * Plays interface sound effects from a persistent singleton through two audio sources. The first
 * source plays overlapping one-shot clips; the second plays the Lost clip in a loop until
 * StopLoopedSound. Effect clips and the "Sound" mixer group come from GameManager's configuration,
 * which must be available when Awake runs.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    private AudioSource _audioSource;
    private AudioSource _audioSourceSecond;
    public AudioClip TestSound;

    [System.Serializable]
    public enum Effects
    {
        None, 
        Click,
        Win,
        Lost,
        RewardGold,
        RewardCharacter,
        Purchase,
        RouletteGold,
        RouletteCharacter,
        OpenDaily,
        UnlockDaily,
        MoveToNextDayDaily
    }

    /// <summary>
    /// Without existing AudioSources, it adds two and routes both to the first mixer group matching
    /// "Sound", looping only the second. Otherwise it reuses the first two existing sources.
    /// </summary>
    private void Awake()
    {
        AudioSource[] audioSources = GetComponents<AudioSource>();
        
        if (audioSources.Length == 0)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
            _audioSource.outputAudioMixerGroup = GameManager.Instance.Config.GameSettings.AudioMixer.FindMatchingGroups("Sound")[0];


            _audioSourceSecond = gameObject.AddComponent<AudioSource>();
            _audioSourceSecond.outputAudioMixerGroup = GameManager.Instance.Config.GameSettings.AudioMixer.FindMatchingGroups("Sound")[0];
            _audioSourceSecond.loop = true;
        }
        else
        {
            _audioSource = audioSources[0];
            _audioSourceSecond = audioSources[1];
        }
    }
    /// <summary>
    /// Keeps this object across scene loads and destroys any later copy.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        if (SoundManager.Instance != this)
            Destroy(gameObject);
    }

    [ContextMenu("Test Sound")]
    public void Test()
    {
        PlayEffect(TestSound);
    }

    public void PlayEffect(string name)
    {
    }

    /// <summary>
    /// Lost goes to the looping second source and replaces any clip already looping there; other
    /// listed effects play once on the first source. None plays nothing.
    /// </summary>
    public void PlayEffect(Effects effect_type)
    {
        AudioClip sound = null;
        AudioClip sound_second = null;
        Debug.Log(effect_type);
        switch(effect_type)
        {
            case Effects.Click:
                sound = GameManager.Instance.Config.GameSettings.ClickSound;
                break;
            case Effects.Win:
                sound = GameManager.Instance.Config.GameSettings.WinSound;
                break;
            case Effects.Lost:
                sound_second = GameManager.Instance.Config.GameSettings.LostSound;
                break;
            case Effects.RewardGold:
                sound = GameManager.Instance.Config.GameSettings.RewardGoldSound;
                break;
            case Effects.RewardCharacter:
                sound = GameManager.Instance.Config.GameSettings.RewardCharacterSound;
                break;
            case Effects.Purchase:
                sound = GameManager.Instance.Config.GameSettings.PurchaseSound;
                break;
            case Effects.OpenDaily:
                sound = GameManager.Instance.Config.GameSettings.OpenDaily;
                break;
            case Effects.MoveToNextDayDaily:
                sound = GameManager.Instance.Config.GameSettings.MoveToNextDayDaily;
                break;
            case Effects.UnlockDaily:
                sound = GameManager.Instance.Config.GameSettings.UnlockDaily;
                break;
            case Effects.RouletteGold:
                Debug.Log("Playing roulette gold");
                sound = GameManager.Instance.Config.GameSettings.RouletteGoldSound;
                break;
            case Effects.RouletteCharacter:
                Debug.Log("Playing roulette char");
                sound = GameManager.Instance.Config.GameSettings.RouletteCharacterSound;
                break;
        }
        if (sound != null)
        {
            _audioSource.PlayOneShot(sound, 1f);
        }
        if (sound_second != null)
        {
            _audioSourceSecond.clip = sound_second;
            _audioSourceSecond.Play();
        }
    }

    public void StopLoopedSound()
    {
        _audioSourceSecond.Stop();
    }

    /// <summary>
    /// Picks one clip at random; the integer Random.Range excludes its upper bound, so three clips
    /// give an index from 0 to 2. Nothing plays for a null or empty array.
    /// </summary>
    public void PlayEffect(AudioClip[] sound)
    {
        if(_audioSource != null && sound != null && sound.Length > 0)
        {
            _audioSource.PlayOneShot(sound[Random.Range(0, sound.Length)], 1f);
        }
    }
    public void PlayEffect(AudioClip sound)
    {
        if (sound != null)
        {
            _audioSource.PlayOneShot(sound, 1f);
        }
    }

    public void OnDestroy()
    {
    }
}
