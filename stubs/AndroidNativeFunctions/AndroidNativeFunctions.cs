// Stand-in for the Android Native Functions asset: there is no Android here, so the apps installed
// are the package names that $GAME_INSTALLED_APPS lists (comma-separated; none when unset).
using System;
using System.Linq;

public static class AndroidNativeFunctions
{
    public static bool isInstalledApp(string packageName) =>
        (Environment.GetEnvironmentVariable("GAME_INSTALLED_APPS") ?? "").Split(',').Select(p => p.Trim()).Contains(packageName);
}
