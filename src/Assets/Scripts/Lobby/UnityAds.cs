// The game's wrapper around the ad service (MainGame's component). The ad service behind it is a plain
// stand-in (no ad SDK here): a rewarded ad plays for _ad_play_time seconds and always ends watched to the end.
using UnityEngine;
using System.Collections;

public class UnityAds : MonoBehaviour
{
    public float _ad_play_time = 1.0f;

    bool _is_showing;

    public void ShowRewardedAd(string reward, int slot = -1)
    {
        if (_is_showing)
            return;

        StartCoroutine(Coroutine_PlayAd(reward, slot));
    }

    IEnumerator Coroutine_PlayAd(string reward, int slot)
    {
        _is_showing = true;

        // 일시정지 중(timeScale 0)에도 광고는 흘러간다
        float time_accum = 0.0f;
        while (time_accum < _ad_play_time)
        {
            time_accum += Time.unscaledDeltaTime;
            yield return null;
        }

        _is_showing = false;
        HandleShowResult(reward, slot);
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
