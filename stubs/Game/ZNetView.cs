// Stand-in for the game's network view: it gives an object its ZDO when it awakens and
// delivers RPCs to the handlers registered on it, in-process (the host owns everything).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class ZNetView : MonoBehaviour
{
    public bool m_persistent;
    public bool m_distant;
    public ZDO.ObjectType m_type;
    public bool m_syncInitialScale;

    private ZDO m_zdo;
    private readonly Dictionary<int, Delegate> m_functions = new Dictionary<int, Delegate>();

    private void Awake()
    {
        if (ZDOMan.instance == null) return;
        m_zdo = ZDOMan.instance.CreateNewZDO(transform.position, Utils.GetPrefabName(gameObject).GetStableHashCode());
        m_zdo.Persistent = m_persistent;
        m_zdo.Distant = m_distant;
        m_zdo.Type = m_type;
        m_zdo.SetRotation(transform.rotation);
        if (ZNetScene.instance != null) ZNetScene.instance.AddInstance(m_zdo, this);
    }

    private void OnDestroy()
    {
        if (m_zdo != null && ZNetScene.instance != null) ZNetScene.instance.RemoveInstance(m_zdo);
    }

    public bool IsValid() => m_zdo != null && m_zdo.IsValid();

    public bool IsOwner() => IsValid() && m_zdo.IsOwner();

    public ZDO GetZDO() => m_zdo;

    public void Destroy()
    {
        if (ZNetScene.instance != null) ZNetScene.instance.Destroy(gameObject);
        else UnityEngine.Object.Destroy(gameObject);
    }

    public void Register(string name, Action<long> f) => m_functions[name.GetStableHashCode()] = f;

    public void Register<T>(string name, Action<long, T> f) => m_functions[name.GetStableHashCode()] = f;

    public void Register<T, U>(string name, Action<long, T, U> f) => m_functions[name.GetStableHashCode()] = f;

    /// <summary>Sends to the object's owner, which is this process.</summary>
    public void InvokeRPC(string method, params object[] parameters) => InvokeRPC(ZDOMan.GetSessionID(), method, parameters);

    /// <summary>Every peer runs in this process, so the call is delivered here, with this
    /// session as the sender.</summary>
    public void InvokeRPC(long target, string method, params object[] parameters)
    {
        if (!IsValid() || !m_functions.TryGetValue(method.GetStableHashCode(), out Delegate f)) return;
        var args = new object[] { ZDOMan.GetSessionID() }.Concat(parameters ?? Array.Empty<object>()).ToArray();
        try
        {
            f.DynamicInvoke(args);
        }
        catch (TargetInvocationException ex)
        {
            Debug.LogError("RPC " + method + " failed: " + (ex.InnerException ?? ex));
        }
    }
}
