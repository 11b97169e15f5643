// Stand-in for the game's on-screen message display: a message to the player is written to
// standard output (or wherever the host points Sink), with where it would show.
using System;
using UnityEngine;

public class MessageHud : MonoBehaviour
{
    public enum MessageType
    {
        Center = 2,
    }

    public static MessageHud instance { get; private set; }

    public static Action<string> Sink = line => Console.WriteLine(line);

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void ShowMessage(MessageType type, string text, int amount = 0, Sprite icon = null)
    {
        string shown = Localization.instance != null ? Localization.instance.Localize(text) : text;
        Sink("[Message " + type + "] " + shown + (amount > 0 ? " x" + amount : ""));
    }
}
