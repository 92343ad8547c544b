/*
 * Holds animation settings keyed by trigger name, loaded from the Master/MotionMaster CSV
 * resource. The rows live in a table owned by a manager that is created on first access and kept
 * across scenes. Awake fills the table during that creation, and Get looks up a row by exact
 * trigger text.
 */
using System.Collections.Generic;
using UnityEngine;

public class MotionMaster : MasterBase
{
    /// <summary>
    /// TriggerID
    /// </summary>
    public string trigger
    {
        get;
        private set;
    }

    /// <summary>
    /// レイヤーのID
    /// </summary>
    public int layer
    {
        get;
        private set;
    }
    
    /// <summary>
    /// アニメーションのクリップ名
    /// </summary>
    public string motion
    {
        get;
        private set;
    }

    /// <summary>
    /// アニメーションをループさせるか
    /// </summary>
    public bool is_loop
    {
        get;
        private set;
    }

    /// <summary>
    /// アニメーションの再生時間
    /// </summary>
    public float duration
    {
        // Parsed with the invariant culture, so the CSV must write decimals with a period, as in
        // 0.5.
        get;
        private set;
    }

    /// <summary>
    /// アニメーションの再生後に設定するアニメーション(空文字は設定しない)
    /// </summary>
    public string next_trigger
    {
        get;
        private set;
    }
}

public class MotionMasterTable : MasterTableBase<MotionMaster>
{
    private static readonly string FilePath = "Master/MotionMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// Motionマスタデータ管理クラス
/// 
/// 更新履歴
/// ・2018.8.15 新・改良
/// </summary>
public class MotionMasterManager : MasterManager
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static MotionMasterManager _instance;

    public static MotionMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent runs Awake before returning, so the table is loaded by the time
                // Instance is read.
                _instance = new GameObject("MotionMasterManager").AddComponent<MotionMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    MotionMasterTable table;

    void Awake()
    {
        table = new MotionMasterTable();
        table.Load();
    }

	/// <summary>
	/// MotionMasterを1つ返す 
	/// </summary>
	/// <returns></returns>
	public MotionMaster Get(string trigger)
	{
		foreach (MotionMaster master in table.All)
		{
            // String equality here is ordinal and case-sensitive, and the first matching row in
            // file order is returned.
            if (master.trigger == trigger)
			{
				return master;
			}
		}
		// A miss returns a fresh row with defaults: trigger, motion and next_trigger are null,
		// layer is 0, is_loop is false and duration is 0.
		return new MotionMaster();
	}

    /// <summary>
    /// MotionMaster一覧を返す 
    /// </summary>
    /// <returns></returns>
    public List<MotionMaster> GetAll()
	{
		return table.All;
	}

}//end class
