/*
 * Loads BGM rows from a CSV resource into a table and serves them through a lazily created manager
 * object that survives scene changes. Reading Instance creates the object, whose Awake fills the
 * table before any lookup runs. Get and IsExist then scan the rows in file order.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgmMaster : MasterBase
{
    public int bgm_id
    {
        get;
        private set;
    }

    public string file
    {
        get;
        private set;
    }

    public string name_key
    {
        get;
        private set;
    }

    /// <summary>
    /// Filled from the column of the same name: an empty cell becomes false, and any text other
    /// than "0" becomes true.
    /// </summary>
    public bool is_default_open
    {
        get;
        private set;
    }
}

public class BgmMasterTable : MasterTableBase<BgmMaster>
{
    private static readonly string FilePath = "Master/BgmMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// BGMマスタデータ管理クラス
/// 
/// 更新履歴
/// ・2018.6.19 新・改良
/// </summary>
public class BgmMasterManager : MonoBehaviour
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static BgmMasterManager _instance;

    public static BgmMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent runs Awake at once, so the table is already loaded when Instance
                // returns.
                _instance = new GameObject("BgmMasterManager").AddComponent<BgmMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    BgmMasterTable table;

    void Awake()
    {
        table = new BgmMasterTable();
        table.Load();
    }

    /// <summary>
    /// BgmMaster一覧を返す 
    /// </summary>
    /// <returns></returns>
    public List<BgmMaster> GetAll()
    {
        return table.All;
    }

    /// <summary>
    /// BgmMasterを1つ返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public BgmMaster Get(int id)
    {
        foreach (BgmMaster master in table.All)
        {
            if (id == master.bgm_id)
            {
                return master;
            }
        }
        Debug.Log("bgmId " + id + " is not found!!!");

        // An unmatched id falls back to the first row in file order after logging. Callers that
        // need to tell a miss apart can check IsExist first.
        return table.All[0];
    }

    public bool IsExist(int id)
    {
        foreach (BgmMaster master in table.All)
        {
            if (id == master.bgm_id)
            {
                return true;
            }
        }
        return false;
    }
}//end class
