// A plain stand-in for Mirror as host: server and only client are this one process.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Mirror
{
    // On a host, commands and RPCs run as direct calls.
    public class CommandAttribute : Attribute { }
    public class ClientRpcAttribute : Attribute { }

    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer;
        Dictionary<FieldInfo, object> synced = new();

        // A changed SyncVar calls its hook, as when the server's new value reaches the client.
        protected void LateUpdate()
        {
            foreach (var f in GetType().GetFields(All))
            {
                var sync = f.GetCustomAttribute<SyncVarAttribute>();
                var old = synced.GetValueOrDefault(f);
                var value = f.GetValue(this);
                if (sync == null || Equals(old, value))
                    continue;
                synced[f] = value;
                Call(sync.hook, old, value);
            }
        }
    }
}
