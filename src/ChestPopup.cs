using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens a chest with a roulette of its items.
/// </summary>
public class ChestPopup : MonoBehaviour
{
    public ChestConfiguration ChestConfiguration;
    /// <summary>
    /// Where the chest was opened, for analytics: "menu", "end_game", "tournament_end"...
    /// </summary>
    public string Place;

    public GameObject RouletteItemPrefab;
    public GameObject RouletteItemsContainer;
    public GameObject Selection;
    public GameObject CollectButton;
    public int Laps = 3;
    public float SpinTime = 3f;

    public event Action OnFinished;

    List<RouletteItem> _items = new List<RouletteItem>();

    public void CreateChestItems()
    {
        // GetItems puts the winner first and the others after it in a random order.
        List<ItemConfiguration> items = ChestConfiguration.GetItems();
        for (int i = 0; i < items.Count; i++)
        {
            GameObject itemGo = Instantiate(RouletteItemPrefab);
            itemGo.transform.SetParent(RouletteItemsContainer.transform, false);
            RouletteItem item = itemGo.GetComponent<RouletteItem>();
            item.Init(items[i], i == 0);
            _items.Add(item);
        }
    }

    void Start()
    {
        // Spins from Start, because the opener sets Place only after CreateChestItems.
        CollectButton.SetActive(false);
        StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        // The selection runs round the items Laps times, each step longer than the last, and the
        // last step lands on the winner; the steps add up to SpinTime.
        int steps = Laps * _items.Count;
        for (int step = 1; step <= steps; step++)
        {
            Selection.transform.position = _items[step % _items.Count].transform.position;
            yield return new WaitForSeconds(2f * SpinTime * step / (steps * (steps + 1)));
        }

        RouletteItem winner = _items[0];
        winner.Reward();
        winner.Item.GiveToPlayer(false);
        ChestConfiguration.ChestOpened();
        Singleton<AnalyticsManager>.Instance.ChestOpenedEvent(new ChestOpenEventParams
        {
            Place = Place,
            Reward = winner.Item.RealItemType.ToString(),
            Value = winner.Item.Value
        });
        CollectButton.SetActive(true);
    }

    public void Collect()
    {
        if (OnFinished != null)
        {
            OnFinished();
        }
        Destroy(gameObject);
    }
}
