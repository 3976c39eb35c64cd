// Stand-in for the Tapsell ad SDK: every request is answered with an available ad, and showing one prints it.
using System;

namespace TapsellSDK
{
    public class TapsellAd
    {
        public string zoneId;
    }

    public class TapsellNativeBannerAd { }

    public class TapsellError
    {
        public string error;
    }

    public class TapsellShowOptions
    {
        public const int ROTATION_UNLOCKED = 0;
        public bool backDisabled, immersiveMode, showDialog;
        public int rotationMode;
    }

    public static class Tapsell
    {
        public static void initialize(string appKey) { }

        /// <summary>
        /// Answers inside the call itself; the real SDK calls back later, after a network request.
        /// </summary>
        public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable, Action<string> onNoAdAvailable,
            Action<TapsellError> onError, Action<string> onNoNetwork, Action<TapsellAd> onExpiring) =>
            onAdAvailable(new TapsellAd { zoneId = zoneId });

        public static void showAd(TapsellAd ad, TapsellShowOptions options) => Console.WriteLine("ad shown in zone " + ad.zoneId);
    }
}
