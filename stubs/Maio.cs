// Stand-in for the maio rewarded-video ad SDK: an ad service is not rebuilt here. No ad is in stock
// unless a test's own call stocks one, so CanShow() answers false and Start reports a stock-out.
using System;

public static class Maio
{
    public enum FailReason
    {
        AdStockOut
    }

    private const string ZoneId = "stand-in";

    private static int _adsInStock;

    public static event Action<string, int, bool, string> OnFinishedAd;

    public static event Action<string, FailReason> OnFailed;

    /// <summary>Not the SDK's: puts one ad in stock. Only a test calls it.</summary>
    public static void StockAd()
    {
        _adsInStock++;
    }

    public static void Start(string mediaId)
    {
        if (_adsInStock == 0)
        {
            OnFailed?.Invoke(ZoneId, FailReason.AdStockOut);
        }
    }

    public static bool CanShow()
    {
        return _adsInStock > 0;
    }

    /// <summary>Plays a stocked ad to its end at once.</summary>
    public static void Show()
    {
        if (_adsInStock > 0)
        {
            _adsInStock--;
            OnFinishedAd?.Invoke(ZoneId, 30, false, "");
        }
    }
}
