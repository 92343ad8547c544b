/*
 * Loads environment rows from the Master/EnvironmentMaster CSV resource and serves them through a
 * scene-persistent manager created on first access to Instance. Creating it runs Awake, which
 * builds and fills the table. GetAll hands back that list itself, and Get scans it for a matching
 * environment_id.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvironmentMaster : MasterBase
{
    public int environment_id
    {
        get;
        private set;
    }

    public string name_key
    {
        get;
        private set;
    }

    public string prefab
    {
        get;
        private set;
    }
}

public class EnvironmentMasterTable : MasterTableBase<EnvironmentMaster>
{
    private static readonly string FilePath = "Master/EnvironmentMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// EnvironmentマスタデータManagerクラス
/// 
/// 更新履歴
/// ・2018.5.12 新・改良
/// </summary>
public class EnvironmentMasterManager : MonoBehaviour
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static EnvironmentMasterManager _instance;

    public static EnvironmentMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Because AddComponent triggers Awake immediately, the table is loaded before the
                // new manager is returned.
                _instance = new GameObject("EnvironmentMasterManager").AddComponent<EnvironmentMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    EnvironmentMasterTable table;

    void Awake()
    {
        table = new EnvironmentMasterTable ();
        table.Load ();
    }

    /// <summary>
    /// EnvironmentData一覧を返す 
    /// </summary>
    /// <returns></returns>
    public List<EnvironmentMaster> GetAll()
    {
        return table.All;
    }

    /// <summary>
    /// EnvironmentDataを1つ返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public EnvironmentMaster Get(int id)
    {
        // This is a linear scan in file order, so if two rows share an id, the first one wins.
        foreach (EnvironmentMaster master in table.All) {
            if (id == master.environment_id) {
                return master;
            }
        }
        Debug.Log ("environmentId " + id + " is not found!!!");

        // A miss logs the id and returns the first row, so a bad id yields a real but unrelated
        // environment.
        return table.All [0];
    }

}//end class
