// Stand-in for the socket.io plug-in's SocketIOComponent and SocketIOEvent. Plain for now: there is
// no network, the socket never connects, Connect only logs and Emit sends nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        internal SocketIOEvent(string name, JSONObject data)
        {
            this.name = name;
            this.data = data;
        }

        internal string name { get; }
        public JSONObject data { get; }
    }

    public class SocketIOComponent : MonoBehaviour
    {
        public string url = "ws://127.0.0.1:4567/socket.io/?EIO=4&transport=websocket";
        public bool autoConnect = true;

        internal readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();

        public bool IsConnected => false;

        public void OnEnable()
        {
            if (autoConnect)
            {
                Connect();
            }
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list))
            {
                handlers[ev] = list = new List<Action<SocketIOEvent>>();
            }
            list.Add(callback);
        }

        public void Connect()
        {
            Debug.Log("SocketIOComponent.Connect " + StandIn.StubHosts.Map(url) + " (no network in this stand-in)");
        }

        public void Close()
        {
        }

        // Not connected: what is emitted goes nowhere.
        public void Emit(string ev)
        {
        }

        public void Emit(string ev, JSONObject data)
        {
        }
    }
}
