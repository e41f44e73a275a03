/// <summary>
/// The kind of reward ad PangleSgltSc.ShowRewardAd is asked for; it is kept with the reward callback while the ad runs.
/// </summary>
public enum RewardAdType
{
}
