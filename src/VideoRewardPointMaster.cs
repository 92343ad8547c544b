using System.Collections.Generic;
using UnityEngine;

public class VideoRewardPointMaster : MasterBase
{
    /// <summary>
    /// Ids run from 1; above 3 the roulette plays the bigger sound.
    /// </summary>
    public int id
    {
        get;
        private set;
    }

    public int reward
    {
        get;
        private set;
    }

    /// <summary>
    /// The chance of the row, shown as a percentage on the roulette.
    /// </summary>
    public int weight
    {
        get;
        private set;
    }
}

public class VideoRewardPointMasterTable : MasterTableBase<VideoRewardPointMaster>
{
    private static readonly string FilePath = "Master/VideoRewardPointMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// 動画報酬ポイントマスタデータ管理クラス
/// </summary>
public class VideoRewardPointMasterManager : MonoBehaviour
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static VideoRewardPointMasterManager _instance;

    /// <summary>
    /// Created on first access and kept across scene loads, like BgmMasterManager.
    /// </summary>
    public static VideoRewardPointMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("VideoRewardPointMasterManager").AddComponent<VideoRewardPointMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    VideoRewardPointMasterTable table;

    void Awake()
    {
        table = new VideoRewardPointMasterTable();
        table.Load();
    }

    /// <summary>
    /// VideoRewardPointMaster一覧を返す 
    /// </summary>
    public List<VideoRewardPointMaster> GetAll()
    {
        return table.All;
    }

    /// <summary>
    /// 重みに従って抽選した1行を返す。count is the number of videos watched so far, this one
    /// included; every showing draws with the same weights.
    /// </summary>
    public VideoRewardPointMaster GetRandomResult(int count)
    {
        int totalWeight = 0;
        foreach (VideoRewardPointMaster master in table.All)
        {
            totalWeight += master.weight;
        }

        int value = Random.Range(0, totalWeight);
        foreach (VideoRewardPointMaster master in table.All)
        {
            if (value < master.weight)
            {
                return master;
            }
            value -= master.weight;
        }
        return table.All[table.All.Count - 1];
    }
}//end class
