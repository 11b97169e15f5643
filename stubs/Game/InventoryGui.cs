// Stand-in for the game's inventory window: the container the player has open beside the
// player's own inventory (drawing the window is not modelled).
using UnityEngine;

public class InventoryGui : MonoBehaviour
{
    public static InventoryGui instance { get; private set; }

    public Container m_currentContainer;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void Show(Container container) => m_currentContainer = container;

    public void Hide() => m_currentContainer = null;

    /// <summary>The open container, while it still exists.</summary>
    public Container GetOpenContainer() => m_currentContainer != null ? m_currentContainer : null;
}
