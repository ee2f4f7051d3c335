/*
 * Runs the countdown shown after a lost battle, where the player can continue by watching a
 * rewarded video or paying gold, or else the game ends. ShowSecondChance starts the timer, and
 * Update counts it down while no ad is showing and surrenders when it reaches zero. Each outcome
 * logs a second-chance analytics event. It then hands the result to BattleManager when that is
 * instantiated, or otherwise to a DucksManager found in the scene, and hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class BattleEndScreen : MonoBehaviour
{
    public Text CounterText;
    float _timer;
    public GameObject BuySecondChanceButton;
    public bool AllowBuySecondChance = true;

    /// <summary>
    /// True while a rewarded video is pending, which stops the countdown in Update so the player is
    /// not timed out during the ad.
    /// </summary>
    bool _showing_ad = false;

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ShowSecondChance()
    {
        gameObject.SetActive(true);
        _timer = Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceTimeout;
        BuySecondChanceButton.GetComponentInChildren<Text>().text = string.Format("{0}", Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceGoldPrice);
        // The gold button shows only when buying is allowed and the player holds at least the
        // price; for a price of 50, a balance of 49 hides it and 50 shows it.
        BuySecondChanceButton.SetActive(AllowBuySecondChance && !(Singleton<Player>.Instance.Gold < Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceGoldPrice));
    }

    public void WatchAd()
    {
        // Input on this screen is off while the ad flow runs. In the editor the reward is granted
        // at once, with no ad.
        UI.ToggleUI(gameObject, false);
        if (ApplicationPlatform.IsEditor())
        {
            GiveSecondChance(true);
        }
        else
        {
            _showing_ad = true;

            GameAdManager.ShowVideoForReward((bool success) =>
            {
                GiveSecondChance(success);
            }, AdLocation.GameOver, "second chance", (bool force) =>
            {
                // Restores the screen's input when the no-ads message closes.
                UI.ToggleUI(gameObject, true);
            });
        }
    }

    public void BuySecondChance()
    {
        var analyticsParams = new SecondChanceEventParams()
        {
            ForGold = true,
            ForAd = false,
            TimedOut = false,
            SecondsLeft = Mathf.CeilToInt(_timer)
        };
        Singleton<AnalyticsManager>.Instance.SecondChanceEvent(analyticsParams);
        Singleton<AnalyticsManager>.Instance.BuyEvent(new BuyEventParams()
        {
            BuyType = BuyType.Gold,
            Place = "second_chance",
            ProductName = "second_chance",
            Cost = Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceGoldPrice
        });

        Singleton<Player>.Instance.RemoveGold(Singleton<GameManager>.Instance.Config.GameSettings.SecondChanceGoldPrice);

        // Without an instantiated BattleManager, the second chance goes to the first DucksManager
        // found in the scene.
        if (BattleManager.Instance != null && BattleManager.Instantiated)
        {
            BattleManager.Instance.GiveSecondChance();
        }
        else
        {
            GameObject.FindObjectOfType<DucksManager>().GiveSecondChance();
        }

        gameObject.SetActive(false);
    }

    [ContextMenu("Test Second Chance: false")]
    void TestSecondChanceFalse()
    {
        GiveSecondChance(false);
    }

    [ContextMenu("Test Second Chance: true")]
    void TestSecondChanceTrue()
    {
        GiveSecondChance(true);
    }

    public void GiveSecondChance(bool success)
    {
        _showing_ad = false;

        // A failed or skipped video counts as a surrender that did not time out. It still logs its
        // own analytics event through Surrender.
        if (!success)
        {
            Surrender(false);
            return;
        }

        var analyticsParams = new SecondChanceEventParams()
        {
            ForGold = false,
            ForAd = true,
            TimedOut = false,
            SecondsLeft = Mathf.CeilToInt(_timer)
        };
        Singleton<AnalyticsManager>.Instance.SecondChanceEvent(analyticsParams);


        if(BattleManager.Instance != null && BattleManager.Instantiated)
        {
            BattleManager.Instance.GiveSecondChance();
        }
        else
        {
            var ducksManager = GameObject.FindObjectOfType<DucksManager>();
            ducksManager.GiveSecondChance();
        }

        gameObject.SetActive(false);
    }

    public void Surrender(bool timed_out = false)
    {
        // SecondsLeft rounds up, so 0.3 seconds left is logged as 1.
        var analyticsParams = new SecondChanceEventParams()
        {
            ForGold = false,
            ForAd = false,
            TimedOut = timed_out,
            SecondsLeft = Mathf.CeilToInt(_timer)
        };
        Singleton<AnalyticsManager>.Instance.SecondChanceEvent(analyticsParams);


        if (BattleManager.Instance != null && BattleManager.Instantiated)
        {
            BattleManager.Instance.EndGame(false);
        }
        else
        {
            var ducksManager = GameObject.FindObjectOfType<DucksManager>();
            ducksManager.EndGame();
        }

        gameObject.SetActive(false);
    }

    void Update()
    {
        // While an ad is showing the timer stays where it is, but the zero check below still runs.
        if(_timer > 0 && !_showing_ad)
        {
            _timer -= Time.deltaTime;
            // The counter also rounds up, so 2.1 seconds left shows as 3.
            CounterText.text = string.Format("{0}", Mathf.CeilToInt(_timer));
        }

        // Surrender deactivates the object, so Update stops until ShowSecondChance activates the
        // screen again.
        if(_timer <= 0)
        {
            Surrender(true);
        }
    }
}
