// Stand-in for the Android Native Functions asset: there is no Android here, so no other app is
// ever installed.
public static class AndroidNativeFunctions
{
    public static bool isInstalledApp(string packageName) => false;
}
