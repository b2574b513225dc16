// Stand-in for the socket.io plug-in's SocketIOComponent and SocketIOEvent, handing on to the
// SocketIOClient package (socket.io protocol 5, engine.io 4, over websocket). The url keeps the
// plug-in's `ws://host:port/socket.io/?EIO=4&transport=websocket` form and honours STUB_HOSTS.
// Received events, and the local `open` and `close` events, are raised on the main thread from the
// component's Update; with autoConnect the socket connects when enabled and reconnects after a drop,
// but not after Close, until Connect is called again.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using Client = SocketIOClient.SocketIO;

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
        public float reconnectDelay = 5f;

        static readonly HashSet<SocketIOComponent> open = new HashSet<SocketIOComponent>();
        internal readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly ConcurrentQueue<SocketIOEvent> inbox = new ConcurrentQueue<SocketIOEvent>();
        Client client;
        volatile bool connected;
        float retryAt;
        bool closed; // Close was called: no reconnecting until Connect
        Task sending = Task.CompletedTask; // emits go out one after another, in order

        public bool IsConnected => connected;

        public void OnEnable()
        {
            retryAt = 0;
        }

        void Update()
        {
            while (inbox.TryDequeue(out SocketIOEvent e))
            {
                if (e.name == "close") Drop();
                if (!handlers.TryGetValue(e.name, out List<Action<SocketIOEvent>> list)) continue;
                foreach (Action<SocketIOEvent> h in list.ToArray())
                {
                    try { h(e); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
            }
            if (autoConnect && !closed && client == null && Time.time >= retryAt)
            {
                Connect();
            }
        }

        void OnDestroy()
        {
            Close();
        }

        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list))
            {
                handlers[ev] = list = new List<Action<SocketIOEvent>>();
                if (client != null) Listen(client, ev);
            }
            list.Add(callback);
        }

        public void Off(string ev, Action<SocketIOEvent> callback)
        {
            if (handlers.TryGetValue(ev, out List<Action<SocketIOEvent>> list)) list.Remove(callback);
        }

        // The package runs OnAny and Action handlers on pool threads, out of order; a Func handler runs
        // on its receive loop, so events reach the inbox in the order they came.
        void Listen(Client c, string ev)
        {
            c.On(ev, response =>
            {
                if (client != c) return Task.CompletedTask;
                JSONObject data;
                try { data = JSONObject.Parse(response.GetValue<JsonElement>(0).GetRawText()); }
                catch (Exception) { data = new JSONObject(JSONObject.Type.OBJECT); }
                inbox.Enqueue(new SocketIOEvent(ev, data));
                return Task.CompletedTask;
            });
        }

        public void Connect()
        {
            Drop();
            closed = false;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(StandIn.StubHosts.Map(url), UriKind.Absolute, out Uri target))
            {
                Debug.LogWarning("SocketIOComponent: no url to connect to");
                retryAt = Time.time + reconnectDelay;
                return;
            }
            string scheme = target.Scheme == "wss" || target.Scheme == "https" ? "https" : "http";
            var c = new Client(scheme + "://" + target.Authority, new SocketIOClient.SocketIOOptions
            {
                EIO = global::SocketIO.Core.EngineIO.V4,
                Transport = SocketIOClient.Transport.TransportProtocol.WebSocket,
                Path = target.AbsolutePath.TrimEnd('/'),
                Reconnection = false,
                ConnectionTimeout = TimeSpan.FromSeconds(5),
            });
            client = c;
            lock (open) open.Add(this);
            c.OnConnected += (s, e) => { if (client == c) { connected = true; inbox.Enqueue(new SocketIOEvent("open", new JSONObject(JSONObject.Type.OBJECT))); } };
            c.OnDisconnected += (s, reason) => { if (client == c) inbox.Enqueue(new SocketIOEvent("close", new JSONObject(JSONObject.Type.OBJECT))); };
            foreach (string ev in handlers.Keys) Listen(c, ev);
            Task.Run(async () =>
            {
                try { await c.ConnectAsync(); }
                catch (Exception ex) { Debug.LogWarning("SocketIOComponent: can't connect to " + target + ": " + ex.Message); }
                if (!c.Connected && client == c) inbox.Enqueue(new SocketIOEvent("close", new JSONObject(JSONObject.Type.OBJECT)));
            });
        }

        public void Close()
        {
            closed = true;
            Drop();
        }

        // Ends the connection; with autoConnect and unless closed, Update connects again after the delay.
        void Drop()
        {
            Client c = client;
            if (c == null) return;
            client = null;
            connected = false;
            lock (open) open.Remove(this);
            retryAt = Time.time + reconnectDelay;
            Task.Run(async () =>
            {
                try { await c.DisconnectAsync(); } catch (Exception) { }
                c.Dispose();
            });
        }

        // Closes every socket still open, as the player's end would (the engine's reset).
        internal static void CloseAll()
        {
            SocketIOComponent[] all;
            lock (open) all = new List<SocketIOComponent>(open).ToArray();
            foreach (SocketIOComponent s in all) s.Close();
        }

        public void Emit(string ev)
        {
            Send(ev, null);
        }

        public void Emit(string ev, JSONObject data)
        {
            Send(ev, data);
        }

        void Send(string ev, JSONObject data)
        {
            Client c = client;
            if (c == null || !connected) return;
            object[] args = data == null ? new object[0] : new object[] { JsonDocument.Parse(data.ToString()).RootElement.Clone() };
            lock (handlers) sending = sending.ContinueWith(async _ =>
            {
                try { await c.EmitAsync(ev, args); } catch (Exception) { }
            }).Unwrap();
        }
    }
}
