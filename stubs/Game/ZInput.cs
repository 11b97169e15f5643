// Stand-in for the game's input layer: whether a gamepad is in use and which control scheme is chosen.
public static class ZInput
{
    /// <summary>Whether a gamepad is the active controller; set by the host (keyboard by default).</summary>
    public static bool m_gamepadActive;

    /// <summary>Whether the non-classic control scheme is chosen; set by the host.</summary>
    public static bool m_nonClassicFunctionality;

    public static bool IsGamepadActive()
    {
        return m_gamepadActive;
    }

    public static bool IsNonClassicFunctionality()
    {
        return m_nonClassicFunctionality;
    }
}
