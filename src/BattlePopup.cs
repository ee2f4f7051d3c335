using UnityEngine;
using DG.Tweening;

public class BattlePopup : MonoBehaviour
{
    bool _opened;

    /// <summary>
    /// Starts hidden; Open shows it, also when it comes before this first Start.
    /// </summary>
    void Start()
    {
        if (!_opened)
        {
            gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        _opened = true;
        gameObject.SetActive(true);
    }
}
