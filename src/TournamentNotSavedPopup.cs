/*
 * Popup that raises OnExit or OnResume for the pressed button and then destroys itself. Both
 * events start with an empty handler, so raising them needs no null check.
 */
using EasyMobile;
using MyBox;
using System;
using UnityEngine;

public class TournamentNotSavedPopup : MonoBehaviour
{
    public event Action OnExit = () => { };
    public event Action OnResume = () => { };
    public void ExitPressed()
    {
        OnExit();
        ClosePopup();
    }

    public void ResumePressed()
    {
        OnResume();
        ClosePopup();
    }

    public void ClosePopup(bool force = false)
    {
        Destroy(gameObject);
    }
}
