/*
 * Shows a titled message whose close buttons can be hidden. On close it reports to an optional
 * callback and removes itself from GameManager's message list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessagePopup : MonoBehaviour
{
    protected Action<bool> _onCloseCallback;
    public Canvas Canvas;
    public Text Title;
    public Text Message;
    public Button CloseButton;
    public Button XCloseButton;

    /// <summary>
    /// When false, ClosePopup refuses to close unless forced; AllowToClose sets it back but does
    /// not show the hidden buttons again.
    /// </summary>
    bool _allow_to_close = true;

    public void ShowMessage(string title, string message, bool allow_to_close = true, Action<bool> onCloseCallback = null)
    {
        _allow_to_close = allow_to_close;
        _onCloseCallback = onCloseCallback;
		
        // Lifts the sorting order by 10 per message in the list, this one included, so the newest
        // is on top.
        Canvas.sortingOrder += GameManager.Instance.Messages.Count * 10;
        Title.text = title;
        Message.text = message;
        if (!allow_to_close)
        {
            CloseButton.gameObject.SetActive(false);
            XCloseButton.gameObject.SetActive(false);
        }
        else
        {
            CloseButton.gameObject.SetActive(true);
            XCloseButton.gameObject.SetActive(true);
        }
    }

    public void AllowToClose()
    {
        _allow_to_close = true;
    }

    public void ClosePopup(bool force = false)
    {
        // The callback runs on every call, before the close check, so it also fires when closing
        // is refused.
        if (_onCloseCallback != null)
        {
            _onCloseCallback(force);
        }

        if (!_allow_to_close && !force)
        {
            return;
        }
		
        // A forced close destroys the popup without removing it from
        // GameManager.Instance.Messages.
        if (!force)
        {
            GameManager.Instance.Messages.Remove(this);
        }

        Destroy(gameObject);
    }
}
