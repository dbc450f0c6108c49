// Plain stand-ins for the framework's market and player services (Kanga, Kanga.Market,
// Kanga.Utils): billing (never paid), special offers and cross promotion (none), rate-app,
// menu triggers, quests and sign-in. Each prints one line per thing it is asked to do.
using System;
using Core.Utils;
using UnityEngine;

namespace Kanga
{
    /// <summary>Sign-in stand-in: no player ever signs in.</summary>
    public class Player { }

    public static class KangaEvents
    {
        public static Action<Player> NewPlayer;
    }

    public static class QuestSystemKanga
    {
        public static void Initialize() { Console.WriteLine("[quests] initialised"); }
    }

    public class MenuObserver : MonoSingleton<MenuObserver>
    {
        public enum Triggers { COMPLETED_CHALLENGE }

        public void FireTrigger(Triggers trigger, int value)
        {
            Console.WriteLine($"[menu] {trigger} {value}");
        }
    }
}

namespace Kanga.Utils
{
    public class KangaSaveDataManager : SaveDataManager { }
}

namespace Kanga.Market
{
    public abstract class Products
    {
        public abstract string GetNoAdsProduct();
    }

    /// <summary>Billing stand-in: asks the registered Products for the no-ads id; nothing is ever paid.</summary>
    public class ProductManager : MonoSingleton<ProductManager>
    {
        Products m_products;

        public void RegisterProducts(Products products)
        {
            m_products = products;
        }

        public bool IsNoAdsOwned()
        {
            string productId = m_products?.GetNoAdsProduct();
            Console.WriteLine($"[billing] {productId} not owned");
            return false;
        }
    }

    public class SpecialOfferManager : MonoSingleton<SpecialOfferManager>
    {
        public bool TryShowSpecialOfferAtLocation(string location)
        {
            Console.WriteLine($"[offers] no offer at {location}");
            return false;
        }
    }

    public class RateAppManager : MonoSingleton<RateAppManager>
    {
        public void SetPopupScreen(Enum screen)
        {
            Console.WriteLine($"[rate] popup on {screen}");
        }
    }

    public class CrossPromotionManager : MonoSingleton<CrossPromotionManager>
    {
        public bool CanShowCrossPromotionAtLocation(string location)
        {
            Console.WriteLine($"[crosspromo] nothing to show at {location}");
            return false;
        }
    }

    public class CrossPromotionAmbient : BaseBehaviour
    {
        public void Init(string location, string screen, Action onClicked)
        {
            Console.WriteLine($"[crosspromo] ambient at {location} on {screen}");
        }
    }

    public static class CrossPromotionInterstitialPopup
    {
        public static void ConfigureCrossPromotionAds(string location, string bootLocation)
        {
            Console.WriteLine($"[crosspromo] interstitials at {location}, {bootLocation}");
        }

        public static void TryShowBootPromotionInterstitial()
        {
            Console.WriteLine("[crosspromo] no boot promotion");
        }
    }

    public static class CrossPromotionBanner
    {
        public static void ConfigureCrossPromotionBannerAds(string location)
        {
            Console.WriteLine($"[crosspromo] banner at {location}");
        }
    }
}
