using UnityEngine;

/// <summary>
/// The battle's overlay: turn banners, the finishing-move blur and the second-chance and retry
/// prompts.
/// </summary>
public class BattleUI : MonoBehaviour
{
    public void Init()
    {
    }

    public void ShowPlayer(string text, float delay, float duration)
    {
    }

    public void Blur()
    {
    }

    public void ShowSecondChance()
    {
    }

    public void ShowTryFatailtyAgain()
    {
    }
}
