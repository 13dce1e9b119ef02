// Stand-ins for the Google Play Games and Amazon GameCircle plugins: sign-in platforms with no
// network, keeping what is reported to them as the engine's Local platform does.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }
    }
}

public class GameCircleSocial : Local
{
    public static GameCircleSocial Instance { get; } = new GameCircleSocial();

    public void Authenticate(ILocalUser user, Action<bool> callback) => user.Authenticate(callback);
}
