// Stand-in for the game's start-up (main menu) scene controller.
using UnityEngine;

public class FejdStartup : MonoBehaviour
{
    /// <summary>Builds the main menu. The menu itself is not modelled here.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetupGui()
    {
    }
}
