/*
 * Chest button that plays a Spine open animation. After the animation's length it asks the game
 * manager to show the chest popup and knocks the chest's boost. Reset returns the chest to a
 * looping idle, except that the first Reset after an automatic open is skipped once, which keeps
 * the opened state through the next enable.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class ChestButton : MonoBehaviour
{
    public SkeletonAnimation Chest;

    [SpineAnimation(dataField = "Chest")]
    public string IdleAnimation;

    [SpineAnimation(dataField = "Chest")]
    public string OpenAnimation;

    public string ChestName;

    bool _chestOpened = false;
    bool _isAutoOpened = false;
    // Use this for initialization
    void Start ()
    {
        Reset();
	}

    void OnEnable()
    {
        UI.ToggleUI(gameObject, true);
        Reset();
    }

    public void Reset ()
    {
        if (_isAutoOpened)
        {
            _isAutoOpened = false;
            return;
        }
        _chestOpened = false;
        Chest.Initialize(false);

        if (Chest.AnimationState != null)
        {
            Chest.AnimationState.SetAnimation(0, IdleAnimation, true);
        }
	}

    public void OpenChest(bool isAutoOpened = false)
    {
        // Repeat presses during or after opening are ignored until Reset clears the flag.
        if (_chestOpened)
            return;
        _chestOpened = true;
        _isAutoOpened = isAutoOpened;

        // Input is off while the chest opens; OnEnable turns it back on.
        UI.ToggleUI(gameObject, false);
        Chest.AnimationState.SetAnimation(0, OpenAnimation, false);

        float time = Chest.Skeleton.Data.FindAnimation(OpenAnimation).Duration;

        // The delayed call is looked up by the method's name string, so renaming FinishOpenChest
        // would stop it without a compile error.
        Invoke("FinishOpenChest", time);
    }

    public void FinishOpenChest()
    {
        Singleton<GameManager>.Instance.ShowChestPopup(ChestName, "bonus chest");
        Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(ChestName).BoostChestKnock();
    }
}
