// Stand-in for Photon PUN's PhotonView: id, owner, instantiation data, and RPCs delivered to this one client (their sender is this client).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    private static readonly Dictionary<Type, List<MethodInfo>> rpcMethods = new Dictionary<Type, List<MethodInfo>>();

    public int viewID { get; set; }
    public PhotonPlayer owner { get; internal set; }
    public object[] instantiationData { get; set; }

    // Owned by the local player, or a scene object while the local player is master, or offline.
    public bool isMine
    {
        get { return PhotonNetwork.offlineMode || (owner != null ? owner.isLocal : PhotonNetwork.isMasterClient); }
    }

    public void RequestOwnership()
    {
        if (PhotonNetwork.room == null && !PhotonNetwork.offlineMode) return;
        // Ownership is granted on a later frame whatever the view's ownership option; in PUN a
        // view with fixed ownership ignores this request.
        PhotonServer.Later(() => owner = PhotonNetwork.player, this);
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!CanSend(methodName)) return;
        bool reachesThisClient = target == PhotonTargets.All || target == PhotonTargets.AllBuffered
            || target == PhotonTargets.AllViaServer || target == PhotonTargets.AllBufferedViaServer
            || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        // AllViaServer and AllBufferedViaServer run at once here, but PUN runs them locally only
        // when the server sends them back. Buffered targets are not kept for players who join
        // later, unlike PUN, whose server keeps them.
        if (reachesThisClient) Execute(methodName, parameters ?? new object[0]);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (!CanSend(methodName)) return;
        if (targetPlayer != null && targetPlayer.isLocal) Execute(methodName, parameters ?? new object[0]);
    }

    private static bool CanSend(string methodName)
    {
        if (PhotonNetwork.room != null || PhotonNetwork.offlineMode) return true;
        Debug.LogWarning("RPC \"" + methodName + "\" not sent: the client is not in a room.");
        return false;
    }

    // Invokes every [PunRPC] method of that name whose parameters fit, on every MonoBehaviour of this GameObject.
    private void Execute(string methodName, object[] args)
    {
        int receivers = 0;
        foreach (UnityEngine.MonoBehaviour behaviour in GetComponents<UnityEngine.MonoBehaviour>())
        {
            foreach (MethodInfo method in RpcMethodsOf(behaviour.GetType()))
            {
                if (method.Name != methodName) continue;
                ParameterInfo[] ps = method.GetParameters();
                object[] call = null;
                if (ps.Length == args.Length && Fits(ps, args))
                {
                    call = args;
                }
                else if (ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(PhotonMessageInfo) && Fits(ps, args))
                {
                    call = new object[ps.Length];
                    args.CopyTo(call, 0);
                    // Only sender is set; PUN's PhotonMessageInfo also gives the view and the send
                    // time.
                    call[args.Length] = new PhotonMessageInfo { sender = PhotonNetwork.player };
                }
                if (call == null) continue;
                receivers++;
                try
                {
                    method.Invoke(behaviour, call);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
        if (receivers == 0)
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with [PunRPC] that takes " + args.Length + " argument(s).");
    }

    private static bool Fits(ParameterInfo[] ps, object[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            Type type = ps[i].ParameterType;
            if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i]))
                return false;
        }
        return true;
    }

    // [PunRPC] methods of any visibility, base classes' included; an override counts once.
    private static List<MethodInfo> RpcMethodsOf(Type type)
    {
        List<MethodInfo> list;
        if (rpcMethods.TryGetValue(type, out list)) return list;
        list = new List<MethodInfo>();
        HashSet<RuntimeMethodHandle> seen = new HashSet<RuntimeMethodHandle>();
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo method in t.GetMethods(flags))
            {
                if (Attribute.IsDefined(method, typeof(PunRPC), true) && seen.Add(method.GetBaseDefinition().MethodHandle))
                    list.Add(method);
            }
        }
        rpcMethods[type] = list;
        return list;
    }
}
