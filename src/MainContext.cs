using Assets.External_Assets.Utils.components;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.model;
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

        ScreenHolder.Instance.ShowScreen(ScreenIds.StartScreen);
    }

    public void LogEvent(string category, string action, string label = "", long value = 0)
    {
        Debug.Log("[event] " + category + " | " + action + " | " + label + " | " + value);
    }
}
