/// <summary>
/// Debug output of several values in one line.
/// </summary>
public static class Log
{
    public static void Debug(params object[] parts)
    {
        UnityEngine.Debug.Log(string.Join(" ", parts));
    }
}
