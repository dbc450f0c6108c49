/*
 * Acts as a static event hub: each Send method checks its event for null, so raising an event with
 * no subscribers does nothing. In this code, Level and Star raise LevelComplete and ObjectCreation
 * raises LineFinished. LevelManager, HintLine and TargetCup subscribe in Awake or Init and
 * unsubscribe in OnDestroy. Because the events are static, every handler stays referenced across
 * scene loads until it is removed.
 */
using UnityEngine;
using Core.Utils;
using Core.Audio;

public class GameEvents : MonoBehaviour
{
    public delegate void BasicDelegate();
    public delegate void IntDelegate(int value);
    public delegate void FloatDelegate(float value);
    public static event BasicDelegate ExtraBallsOffered;
    public static event BasicDelegate ExtraBalls;
    public static event BasicDelegate ShowHintLine;

    public static event BasicDelegate RestartLevel;
    public static void SendRestartLevelEvent()
    {
        if (RestartLevel != null)
        {
            // The game-over sound plays only when at least one handler is attached. It plays
            // before the handlers run, so it starts before LevelManager reloads the level.
            MonoSingleton<AudioManager>.Instance.Play(AudioClips.GAME_OVER); RestartLevel(); 
        }
    }

    public static event BasicDelegate LevelComplete;
    public static void SendLevelCompleteEvent()
    {
        if (LevelComplete != null)
        { LevelComplete(); }
    }

    public static event BasicDelegate GameOver;
    public static void SendGameOverEvent()
    {
        if (GameOver != null)
        { GameOver(); }
    }

    public static event BasicDelegate LineFinished;
    public static void SendLineFinished()
    {
        if (LineFinished != null)
        { LineFinished(); }
    }

    /// <summary>
    /// Level raises this just before LevelComplete, so TargetCupFull handlers run first.
    /// </summary>
    public static event BasicDelegate TargetCupFull;
    public static void SendTargetCupFull()
    {
        if (TargetCupFull != null)
        { TargetCupFull(); }
    }

    public static void SendShowHintLineEvent()
    {
        if (ShowHintLine != null)
        { ShowHintLine(); }
    }

    internal static void SendExtraBallsEvent()
    {
        if (ExtraBalls != null)
        { ExtraBalls(); }
    }

    internal static void SendExtraBallsOfferedEvent()
    {
        if (ExtraBallsOffered != null)
        { ExtraBallsOffered(); }
    }
}
