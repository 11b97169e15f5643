// Stand-in for the game's text entry dialog: asks the player for a line of text for an object that receives it.
using UnityEngine;

public class TextInput : MonoBehaviour
{
    public static TextInput instance;

    private TextReceiver m_queuedSign;

    private string m_topic = "";

    private int m_charLimit;

    public void Awake()
    {
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Opens the dialog for a receiver; the typed text goes back to it when entered.</summary>
    public void RequestText(TextReceiver sign, string topic, int charLimit)
    {
        m_queuedSign = sign;
        m_topic = topic ?? "";
        m_charLimit = charLimit;
    }
}
