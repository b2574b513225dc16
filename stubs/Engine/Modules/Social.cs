// Stand-in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the local
// user is never signed in; Authenticate answers false after a second, as a sign-in that fails does.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    internal class LocalUser : ILocalUser
    {
        public string id => "0";
        public bool authenticated => false;

        public void Authenticate(Action<bool> callback)
        {
            StandIn.Engine.Post(() => callback(false), 1f);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly SocialPlatforms.ILocalUser user = new SocialPlatforms.LocalUser();

        public static SocialPlatforms.ILocalUser localUser => user;
    }
}
