using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds UI objects in code the way the editor lays them out: nodes, canvases, texts, images,
/// and buttons whose onClick is wired, as serialised, to a script's method.
/// </summary>
public static class Ui
{
    public static GameObject Node(string name, Transform parent)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
        {
            node.transform.SetParent(parent, false);
        }
        return node;
    }

    public static Canvas Canvas(string name, Transform parent = null)
    {
        return Node(name, parent).AddComponent<Canvas>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Image(string name, Transform parent)
    {
        return Node(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// A button named for what a player taps, with the click sound; with a target, its click calls
    /// that method by name, with the argument when one is given.
    /// </summary>
    public static Button Button(string name, Transform parent, Object target = null, string method = null, object argument = null)
    {
        Button button = Node(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<ButtonSound>();
        if (target != null)
        {
            EngineHost.Wire(button.onClick, target, method, argument);
        }
        return button;
    }
}
