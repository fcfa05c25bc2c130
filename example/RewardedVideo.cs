// Stand-in for the rewarded-video ad service, not an ad SDK: no video is shown or fetched. It
// counts the video as watched at once and does what the ad's reward callback would do.
using UnityEngine;

public static class RewardedVideo
{
    /// <summary>
    /// ViewAds: GM gets Config.REWARD_VIDEO_GEM more stars, then the menu shows the reward.
    /// </summary>
    public static void Show()
    {
        GM.instance.SetGem(GM.instance.GetGem() + Config.REWARD_VIDEO_GEM);
        MainMenuController.instance.ShowNotifi();
    }
}
