// Small working replacement for the framework's boot sequence (Core.Bootstrap) and game settings
// holder (Core.GameSettingsManager).
using System;
using System.Collections.Generic;
using Core.Utils;
using Kanga;
using KangaObjects;
using KangaRequests;
using UnityEngine;

namespace Core
{
    public class Bootstrap : BaseBehaviour
    {
        protected List<Action> m_initList;

        protected override void Awake()
        {
            base.Awake();
            Init();
        }

        /// <summary>Counts the launch, then runs each service's Init step in order.</summary>
        protected virtual void Init()
        {
            PlayerPrefs.SetInt(UseStatsManager.NUM_BOOTS, PlayerPrefs.GetInt(UseStatsManager.NUM_BOOTS) + 1);
            m_initList = new List<Action>
            {
                InitDebugger, InitServer, InitGameSettings, InitSaveDataManager,
                InitCrossPromotionInterstitialsAndBanners, InitAdsCanShowInterstitial, InitProductManager,
            };
            CheckProjectEnableSlowDeviceCheck();
            AmmendInitList();
            foreach (Action step in m_initList)
            {
                step();
            }
        }

        protected virtual void InitDebugger() { }
        protected virtual void InitServer() { }
        protected virtual void InitGameSettings() { }
        protected virtual void InitSaveDataManager() { }
        protected virtual void InitCrossPromotionInterstitialsAndBanners() { }
        protected virtual void InitAdsCanShowInterstitial() { }
        protected virtual void InitProductManager() { }
        protected virtual void CheckProjectEnableSlowDeviceCheck() { }
        protected virtual void AmmendInitList() { }
    }

    public class GameSettingsManager : MonoSingleton<GameSettingsManager>
    {
        protected GameSettings m_gameSettings;

        /// <summary>Creates the settings object, then fills it from the server's game settings.</summary>
        protected override void Init()
        {
            Initialize();
            Request request = new Request { method = "GET", endpoint = "/gamesettings" };
            MonoSingleton<KangaServer>.Instance.QueueRequest(request, null, null, response => m_gameSettings.Fill(response.m_response), null, 0);
        }

        protected virtual void Initialize()
        {
            m_gameSettings = new GameSettings();
        }

        public GameSettings GetGameSettings()
        {
            return m_gameSettings;
        }
    }
}
