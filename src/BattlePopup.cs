using UnityEngine;
using DG.Tweening;

public class BattlePopup : MonoBehaviour
{
    /// <summary>
    /// Starts hidden; Open shows it.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
