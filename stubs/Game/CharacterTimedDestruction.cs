// Stand-in for the game's timed destruction of a character (a summon's lifetime): once triggered
// it removes its creature after a time between m_timeoutMin and m_timeoutMax.
using UnityEngine;

public class CharacterTimedDestruction : MonoBehaviour
{
    public float m_timeoutMin = 1f;
    public float m_timeoutMax = 1f;
    public bool m_triggerOnAwake;

    private float m_destroyAt = -1f;

    private void Awake()
    {
        if (m_triggerOnAwake) Trigger(UnityEngine.Random.Range(m_timeoutMin, m_timeoutMax));
    }

    public void Trigger(float timeout) => m_destroyAt = Time.time + timeout;

    /// <summary>Seconds left until the creature is removed; 0 when not triggered.</summary>
    public float GetRemainingTime() => m_destroyAt < 0f ? 0f : Mathf.Max(0f, m_destroyAt - Time.time);

    private void Update()
    {
        if (m_destroyAt < 0f || Time.time < m_destroyAt) return;
        m_destroyAt = -1f;
        ZNetView view = GetComponent<ZNetView>();
        if (view != null && view.IsOwner()) view.Destroy();
    }
}
