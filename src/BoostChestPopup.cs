/*
 * Popup that opens a chest early after a rewarded video. On success it calls ResetChest and
 * BoostChestLock on the chest's config, plays the chest's opening as an automatic open, and
 * destroys itself; on failure it only destroys itself. The static Instance holds the most recently
 * enabled popup so the no-ads callback can reach it.
 */
using UnityEngine;
using EasyMobile;

public class BoostChestPopup : MonoBehaviour
{
    public GameObject BonusContainer;
    private void OnEnable()
    {
        Instance = gameObject;
        UI.ToggleUI(gameObject, true);
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    public static GameObject Instance;
    public void OpenResult(bool success)
    {
        if (!success)
        {
            ClosePopup();
            return;
        }
        var name = BonusContainer.GetComponent<BonusContainer>().ChestName;
        Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(name).ResetChest();
        Singleton<GameManager>.Instance.Config.ChestAndDaily.GetChest(name).BoostChestLock();
        var chestButton = BonusContainer.GetComponent<BonusContainer>().GetChestButton.GetComponent<ChestButton>();
        chestButton.OpenChest(true);
        ClosePopup();
    }

    public void OnClickOpen()
    {
        UI.ToggleUI(gameObject, true);
        if (ApplicationPlatform.IsEditor())
        {
            OpenResult(true);
        }
        else
        {
            GameAdManager.ShowVideoForReward((success) =>
            {
                OpenResult(success);
            }, AdLocation.ItemStore, "open chest skip time", (force) =>
            {
                // Unity's null check is also true for a popup that has already been destroyed.
                if (Instance != null)
                {
                    UI.ToggleUI(Instance, false);
                }
            });
        }
    }
    public void ClosePopup()
    {
        Destroy(gameObject);
    }
}
