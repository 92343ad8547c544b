/*
 * Runs a reward roulette: each start raises a saved show count, picks a reward for that count from
 * VideoRewardPointMasterManager, and shows a roulette canvas made from the prefab. When the canvas
 * animation ends, the reward goes to the caller and the count is sent to GoogleAnalytics.
 */
using System;
using UnityEngine;

public class VideoRouletteManager : MonoBehaviour
{
    const string VIDEO_ROULETTE_SHOW_COUNT_SAVE_KEY = "VIDEO_ROULETTE_SHOW_COUNT_SAVE_KEY";
    const string STAGE_STATE_FLAG_NAME = "VIDEO_ROULETTE_MENU";

    static VideoRouletteManager _instance;
    public static VideoRouletteManager Instance
    {
        get
        {
            // Unlike the other managers, the created object is not kept across scene loads, and
            // Awake keeps the first instance without destroying later ones.
            if (_instance == null)
            {
                var obj = new GameObject("VideoRouletteManager");
                _instance = obj.AddComponent<VideoRouletteManager>();
            }

            return _instance;
        }
    }

    public GameObject videoRewardRouletteCanvasPrefab;


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void StartRoulette(Action<VideoRewardPointMaster> callback)
    {
        // The count is raised before it is read, so the first roulette ever run uses count 1.
        IncrementShowCount();
        var count = GetShowCount();

        var rewardMaster = VideoRewardPointMasterManager.Instance.GetRandomResult(count);
        var videoRewardRouletteCanvas = Instantiate(videoRewardRouletteCanvasPrefab).GetComponent<VideoRewardRouletteCanvas>();

        videoRewardRouletteCanvas.SetData(VideoRewardPointMasterManager.Instance.GetAll());
        videoRewardRouletteCanvas.StartAnimation(rewardMaster.id, () =>
        {
            // The callback runs before the analytics send, so an exception in it skips that send.
            callback.Invoke(rewardMaster);
            GoogleAnalytics.Send("/Shop/PointVideoAd/count/" + count);
        });
    }

    int GetShowCount()
    {
        return SaveWrapper.GetInt(GetVideoShowCountSaveKey(), 0);
    }

    void IncrementShowCount()
    {
        SaveWrapper.AttachInt(GetVideoShowCountSaveKey(), 1);
    }

    string GetVideoShowCountSaveKey()
    {
        return VIDEO_ROULETTE_SHOW_COUNT_SAVE_KEY;
    }
}
