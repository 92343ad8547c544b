/*
 * Describes purchasable items loaded from the Master/IAPMaster CSV resource, each carrying
 * product_id_ios and product_id_an columns. They are exposed through a manager that persists
 * across scenes. Reading Instance creates the manager, whose Awake loads the table before Get or
 * GetAll can run.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPMaster : MasterBase
{
    public int iap_id
    {
        get;
        private set;
    }

    public string title_key
    {
        get;
        private set;
    }

    public string iap_type
    {
        get;
        private set;
    }

    /// <summary>
    /// This is an integer column, so an empty cell in the CSV is stored as 0.
    /// </summary>
    public int iap_type_arg
    {
        get;
        private set;
    }

    public string pop_text_key
    {
        get;
        private set;
    }

    public string product_id_ios
    {
        get;
        private set;
    }

    public string product_id_an
    {
        get;
        private set;
    }
}

public class IAPMasterTable : MasterTableBase<IAPMaster>
{
    private static readonly string FilePath = "Master/IAPMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// 更新履歴
/// ・2018.8.3 新・改良
/// </summary>
public class IAPMasterManager : MasterManager
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static IAPMasterManager _instance;

    public static IAPMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent invokes Awake synchronously, so the table exists by the time
                // Instance returns.
                _instance = new GameObject("IAPMasterManager").AddComponent<IAPMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    IAPMasterTable table;

    void Awake()
    {
        table = new IAPMasterTable ();
        table.Load ();
    }

    /// <summary>
    /// IAPDataを1つ返す
    /// </summary>
    /// <param name="iapId"></param>
    /// <returns></returns>
	public IAPMaster Get(int iapId)
    {
		// The first row whose iap_id matches is returned, in file order.
		foreach (IAPMaster master in table.All) {
			if (iapId == master.iap_id) {
                return master;
            }
        }

        // Unlike the BGM, environment and shop managers, a miss is not logged here; the first row
        // is returned silently.
        return table.All [0];
    }

    /// <summary>
    /// IAPData一覧を返す 
    /// </summary>
    /// <returns></returns>
    public List<IAPMaster> GetAll()
    {
        return table.All;
    }

}//end class
