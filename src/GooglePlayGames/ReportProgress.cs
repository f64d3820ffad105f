using System;

/// <summary>
/// Reports the progress of an achievement.
/// </summary>
namespace GooglePlayGames
{
    /// <summary>
    /// Asynchronous: the outcome arrives through the bool callback, not as a return value.
    /// </summary>
    delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
