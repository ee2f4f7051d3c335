/*
 * Debug buttons that force the diamond membership state in StatisticsManager and return to the
 * debug menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugSubscriptionMenuManager : MonoBehaviour
{

    public void Start()
    {
        Singleton<StatisticsManager>.Instance.UpdateDiamondMembershipExpiredDate();
    }

	public void ForceSubscribe()
    {
        Singleton<StatisticsManager>.Instance.IsForceDiamondMembershipSubscribed = true;
    }

    public void ForceUnsubscribe()
    {
        Singleton<StatisticsManager>.Instance.IsForceDiamondMembershipSubscribed = false;
        Singleton<StatisticsManager>.Instance.DiamondMembershipExpiredDate = DateTime.MinValue;
        // Unsubscribing puts the expiry date at the earliest DateTime and the coin claim time at
        // the latest.
        Singleton<StatisticsManager>.Instance.ClaimCoinsDiamondMembershipDateTime = DateTime.MaxValue;
    }

    public void ResetDiamondReward()
    {
        // Moving the claim time two days back places the last claim in the past.
        Singleton<StatisticsManager>.Instance.ClaimCoinsDiamondMembershipDateTime = DateTime.Now.Subtract(TimeSpan.FromDays(2));
    }

    public void BackToDebugMenu()
    {
        SceneManager.LoadScene("DebugMenu");
    }
}
