// Stand-in for the Google Play services bindings (Com.Google.Android.Gms) that the game's Play
// Games files name: there is no Play Games here, so these types only exist; nothing is signed in.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
