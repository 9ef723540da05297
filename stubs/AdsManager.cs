// Stand-in for the ad service: it shows no video, and reports COMPLETED when one is loaded, else FAILED.
using UnityEngine;

public enum RewardType { Unlock }
public enum RewardVideoResults { COMPLETED, SKIPPED, FAILED }

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;
	public event System.Action<RewardVideoResults, RewardType, int> OnRewardedVideoCallBack;
	public bool videoLoaded = true;

	void Awake()
	{
		Instance = this;
	}

	public bool hasUnityAds_RewardedVideo()
	{
		return videoLoaded;
	}

	public void ShowUnityAds_RewardedVideo(RewardType rewardType, int valueOfReward)
	{
		OnRewardedVideoCallBack?.Invoke(videoLoaded ? RewardVideoResults.COMPLETED : RewardVideoResults.FAILED, rewardType, valueOfReward);
	}
}
