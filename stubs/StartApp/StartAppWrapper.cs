// Stand-in for the StartApp ad SDK: no ad service is reached; each call prints what it would show.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { AUTOMATIC }

        public enum BannerPosition { BOTTOM }

        public static void init() => Console.WriteLine("StartApp ads ready");
        public static void loadAd() => Console.WriteLine("StartApp ad loaded");
        public static void showAd() => Console.WriteLine("StartApp interstitial ad shown");
        public static void addBanner(BannerType type, BannerPosition position) => Console.WriteLine("StartApp banner ad shown: " + type + " " + position);

        // Shows no exit ad, so the app's own back handling runs.
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
