/*
 * Applies an achievement reward when the object starts, using the settings in its
 * AchieveEventData. For the Gold type with a positive count, it shows the amount and gives the
 * player that much gold. It then plays the component's own AudioClip field, not the clip in Data,
 * if one is set. A context-menu action shows the gold spawn object and plays its Spine animation
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

[System.Serializable]
public class AchieveEventData
{
    public string Name;
    public string EventText;
    public Sprite EventIcon;
    public string AchieveText;
    public Sprite AchieveIcon;
    public AudioClip AudioClip;
    public int Count;
    public AchieveEventDataType Type;
    public float PlayingSeconds = 3f;
}

public class AchieveEvent : MonoBehaviour
{
    public GameEvent GameEvent;
    public AchieveEventData Data;
    public Text EventText;
    public Image EventIcon;
    public Text AchieveText;
    public Image AchieveIcon;
    public AudioClip AudioClip;
    public GameObject GoldSpawnPlace;

    void Start()
    {
        Achieve();
    }

    private void Achieve()
    {
        // Only the Gold type has a case. Other types change no text and grant nothing, but still
        // reach the sound step below.
        switch (Data.Type)
        {
            case AchieveEventDataType.Gold:
                //gold count
                int goldCount = Data.Count;
                // A zero or negative count leaves the text as it is and grants nothing. With Count
                // 25 the text reads +25 and 25 gold is added.
                if (goldCount > 0)
                {
                    AchieveText.text = "+" + goldCount;
                    Singleton<Player>.Instance.AddGold(goldCount, true);
                }
                break;
        }
        if (AudioClip != null)
        {
            Singleton<SoundManager>.Instance.PlayEffect(AudioClip);
        }
    }

    [ContextMenu("Play Gold Animation")]
    void ShowGold()
    {
        if(GoldSpawnPlace != null)
        {
            GoldSpawnPlace.SetActive(true);
            var _skeleton = GoldSpawnPlace.GetComponent<SkeletonAnimation>();
            if(_skeleton != null)
            {
                _skeleton.Initialize(false);
                // Track 0 with looping off, so the clip named animation plays once.
                _skeleton.AnimationState.SetAnimation(0, "animation", false);
            }
        }
    }
}
