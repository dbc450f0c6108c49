/*
 * Maps screen IDs to prefab paths and forwards push, replace and replace-all calls to the shared
 * ScreenManager. Each ID's integer value indexes both name arrays, so the gaps at 3 and 5 hold
 * null entries and both arrays have eight slots.
 */
using Core.Utils;
using UI;

public enum ScreenID
{
    NONE = 0,
    START_SCREEN = 1,
    GAMEPLAY_SCREEN = 2,
    LEVEL_SELECT_SCREEN = 4,
    CHALLENGES_MAP_SCREEN = 6,
    CHALLENGE_SCREEN = 7
}

public static class SpillzDropScreenManager
{
    /// <summary>
    /// CHALLENGE_SCREEN (7) has a null entry here, so it resolves to the fallback name unless a
    /// seasonal entry is set.
    /// </summary>
    public static string[] ScreenNames = new string[]
    {
        "NONE", //NONE,
        "Screens/SplashScreen", //START_SCREEN,
        "Screens/GameplayScreen", //GAMEPLAY_SCREEN,
        null,
        "Screens/LevelSelectScreen", //LEVEL_SELECT_SCREEN,
        null,
        "Screens/LevelMapScreen", //CHALLENGES_MAP_SCREEN,
        null,
    };

    /// <summary>
    /// Public and writable: a non-null entry takes priority over ScreenNames at the same index.
    /// </summary>
    public static string[] SeasonalScreenNames = new string[8]
    {
            null,
            null,
            null,
            null,
            null,
            null,
            null,
            null
    };

    public static Screen PushScreen(ScreenID screen, bool pushBehind = false)
    {
        string prefabName = GetScreenName(screen);
        return MonoSingleton<ScreenManager>.Instance.PushScreen(prefabName, pushBehind);
    }

    public static Screen ReplaceScreen(ScreenID screen, bool pushBehind = false)
    {
        string prefabName = GetScreenName(screen);
        return MonoSingleton<ScreenManager>.Instance.ReplaceScreen(prefabName, pushBehind);
    }

    public static void ReplaceAllScreens(ScreenID screen)
    {
        string prefabName = GetScreenName(screen);
        MonoSingleton<ScreenManager>.Instance.ReplaceAllScreens(prefabName);
    }

    private static string GetScreenName(ScreenID screen)
    {
        // An ID outside 0 to 7 would throw IndexOutOfRangeException here.
        int screenIndex = (int)screen;
        // First try the seasonal override.
        if (SeasonalScreenNames[screenIndex] != null)
        {
            return SeasonalScreenNames[screenIndex];
        }
        // Then try the base one.
        return ScreenNames[screenIndex] ?? "non-registered-screen";
    }
}
