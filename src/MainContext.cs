using Assets.External_Assets.Utils.components;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.checkUpdate;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.screens;
using Assets.Main.src.app.specialOffer;
using UnityEngine;

/// <summary>
/// The main scene's context: boots the game once the scene's singletons are awake, and logs the
/// analytics events.
/// </summary>
public class MainContext : MonoBehaviour
{
    public static MainContext Instance;

    public CanvasScalerAdvanced CanvasScalerAdvanced;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameModel.Instance._GameState.SessionCounter++;
        GameModel.Instance.Save();

        TimeManager.Instance.Init(GameModel.Instance._TimeManagerState, GameModel.Instance.SaveTimeManazer);
        SpecialOfferManager.Init(GameModel.Instance._SpecialOfferState);
        CheckUpdateMediator.Init(GameModel.Instance._CheckUpdateState);

        ScreenHolder.Instance.ShowScreen(ScreenIds.StartScreen);

        // An update installed since the prompt is rewarded; a config (built-in now, or the
        // server's when it arrives) that requires a newer version prompts for the update.
        CheckUpdateMediator.Instance.TryToShoRewardFromUpdate();
        ServerModel.Instance.CurrentServerConfigChanged.AddListener(CheckUpdate);
        CheckUpdate();
    }

    private void CheckUpdate()
    {
        CheckUpdateMediator.Instance.TryToShowUpdateUpdateVersionWindow(ServerModel.Instance.CurrentServerConfig.AppVersionRequired);
    }

    public void LogEvent(string category, string action, string label = "", long value = 0)
    {
        Debug.Log("[event] " + category + " | " + action + " | " + label + " | " + value);
    }
}
