// Stand-in for the game's environment manager: the time of day (and the weather, not modelled
// here).
using UnityEngine;

public class EnvMan : MonoBehaviour
{
    private const float DayLengthSeconds = 1200f;
    private static EnvMan s_instance;

    public static EnvMan instance => s_instance;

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

    /// <summary>Night is the first and last quarter of each day, counted on the game
    /// clock.</summary>
    public bool CalculateNight()
    {
        float dayFraction = Mathf.Repeat(Time.time, DayLengthSeconds) / DayLengthSeconds;
        return dayFraction < 0.25f || dayFraction > 0.75f;
    }
}
