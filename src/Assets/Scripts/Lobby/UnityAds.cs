// The game's wrapper around the ad service (MainGame's component), over the UnityEngine.Advertisements stand-in.
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public void ShowRewardedAd(string reward, int slot = -1)
    {
        Advertisement.Show(() => HandleShowResult(reward, slot));
    }

    // 끝까지 본 광고: 보상은 MainGame 의 reward_queue 로 넘긴다 (MainGame.UpdateRewardQueue -> Reward)
    void HandleShowResult(string reward, int slot)
    {
        if (reward.Equals("empty"))
            return;

        MainGame._reward = reward;
        MainGame.reward_queue.Enqueue(slot);
        MainGame.Inst.Is_Wait = false;
    }
}
