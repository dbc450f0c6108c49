/// <summary>
/// Names the cross-promotion placements. The fields are static but not readonly, so any code can
/// reassign them at runtime.
/// </summary>
public static class CrossPromotionLocations {

    public static string AMBIENT = "Ambient";
    public static string INTERSTITIAL = "Interstitial";
    public static string BANNER = "Banner";
    public static string BOOT_INTERS = "Boot";
    public static string FEATURED = "Feature";
    public static string SETTINGS = "Settings Popup";

}
