// Stand-in for the game's text entry dialog: it records a request for a line of text for an object that receives it.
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

    /// <summary>Records the request: the receiver, its topic and the length limit. There is no
    /// dialog to type into, so no text goes back.</summary>
    public void RequestText(TextReceiver sign, string topic, int charLimit)
    {
        m_queuedSign = sign;
        m_topic = topic ?? "";
        m_charLimit = charLimit;
    }
}
