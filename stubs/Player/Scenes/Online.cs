// The online parts the scenes share: the other players' prefab that game2's Network instantiates, and
// the server ping list scene (`serverlist`) with the multiplayer menu it loads (`mpmenu`, and `Menu`
// after a server is picked by hand).
using SocketIO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Another player: NetworkPlayer with its collider, MpGroundCheck and its Animator; the model with the cape and
        /// the player effects (one child per effect after "None"); the canvas above with nick and rank.
        /// </summary>
        static GameObject NetworkPlayerPrefab()
        {
            var p = Go("NetworkPlayer");
            p.Add<CapsuleCollider>();
            var anim = p.Add<Animator>();
            var model = Go("playerModel", p);
            model.Add<SkinnedMeshRenderer>();
            var effects = Go("PlayerEffect", model);
            foreach (var n in new[] { "Sparks", "Smoke", "Fire" }) Go(n, effects);
            var canvas = UiGo("playerCanvas", p).Add<Canvas>().gameObject;
            canvas.Add<Billboard>();
            p.Add<MpGroundCheck>(m => m.anim = anim);
            p.Add<NetworkPlayer>(n =>
            {
                n.playerModel = model;
                n.playerCanvas = canvas;
                n.goCape = Part("cape", model);
                n.goPlayerEffect = effects;
                n.goNickbg = Picture("nickbg", canvas).gameObject;
                n.txtNick = Label("txtNick", canvas);
                n.imgRank = Picture("imgRank", canvas);
                n.itemBilgiCapeMats = p.Add<ItemBilgiCapeMaterials>().Data("capes");
            });
            return Engine.Prefab(p);
        }

        /// <summary>The server ping list: ServerListManager makes a BtnServerList (with its own socket) per server.</summary>
        static void ServerList()
        {
            MainCamera();
            var ui = UiGo("Canvas").Add<Canvas>().gameObject;
            var btn = UiGo("BtnServerList").Add<BtnServerList>(b =>
            {
                b.socket = b.gameObject.Add<SocketIOComponent>();
                b.txt_name = Label("txt_name", b.gameObject);
                b.txt_players = Label("txt_players", b.gameObject);
                b.txt_ping = Label("txt_ping", b.gameObject);
                b.txt_pingavg = Label("txt_pingavg", b.gameObject);
            });
            UiGo("ServerList", ui).Add<ServerListManager>(m =>
            {
                m.txt_bestserver = Label("txt_bestserver", ui);
                m.serverListButton = Engine.Prefab(btn.gameObject);
            });
        }

        /// <summary>The multiplayer menu: one socket with its ping text, the server it talks to, and BtnServer.</summary>
        static void MpMenu()
        {
            MainCamera();
            var ui = UiGo("Canvas").Add<Canvas>().gameObject;
            Label("txt_server", ui);
            var sock = Go("Socket");
            sock.Add<SocketIOComponent>(s => { s.autoConnect = false; s.url = ""; });
            sock.Add<PingTxt>(p => p.txt_ping = Label("txt_ping", ui));
            Picture("btnServer", ui).gameObject.Add<BtnServer>();
        }
    }
}
