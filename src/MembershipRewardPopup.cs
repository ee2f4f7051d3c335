/*
 * Shows a membership reward popup; closing it records today as the claim date, adds 1000 gold and
 * destroys the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;


public class MembershipRewardPopup : MonoBehaviour
{
	void OnEnable()
	{
		//Try to Set Up Camera
		GetComponent<Canvas>().worldCamera = Camera.main;
	}

	public void ClaimReward()
	{
		StatisticsManager.Instance.ClaimCoinsDiamondMembershipDateTime = DateTime.Today;
		Player.Instance.AddGold(1000, true);
	}

	public void OnClickClaim()
	{
		ClosePopup();
	}

	public void ClosePopup()
	{

		ClaimReward();

		//DESTROY THIS POPUP
		Destroy(gameObject);
	}
}
