// Stand-in for the game's random event system: holds the list of raid events the world can start.
using System.Collections.Generic;
using UnityEngine;

public class RandEventSystem : MonoBehaviour
{
    private static RandEventSystem s_instance;

    public List<RandomEvent> m_events = new List<RandomEvent>();

    public static RandEventSystem instance => s_instance;

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    /// <summary>The game picks an event here and announces it to every peer; the stand-in has
    /// no network to start it on. It exists so it can be patched.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void StartRandomEvent()
    {
    }
}
