/*
 * The result of a rewarded video ad, sent by AdController.onRewardedVideoAd.
 */
public enum AdStatus
{
    Completed
}
