/*
 * Loads shop entries from the Master/ShopMaster CSV resource and serves them through a manager
 * created on first use of Instance and kept across scene loads. Its Awake builds the table during
 * that creation, so GetAll and Get see loaded rows. Lookups are linear scans over the list in file
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopMaster : MasterBase
{
    public int shop_id
    {
        get;
        private set;
    }

    public string image
    {
        get;
        private set;
    }

    public string category_key
    {
        get;
        private set;
    }

    public string name_key
    {
        get;
        private set;
    }

    public string type
    {
        get;
        private set;
    }

    public int type_id
    {
        get;
        private set;
    }

    /// <summary>
    /// This is an int column: an empty cell becomes 0, and a decimal value such as 1.5 fails the
    /// table load.
    /// </summary>
    public int price
    {
        get;
        private set;
    }

}

public class ShopMasterTable : MasterTableBase<ShopMaster>
{
    private static readonly string FilePath = "Master/ShopMaster";

    public void Load()
    {
        base.Load (FilePath);
    }
}

/// <summary>
/// ShopマスタデータManagerクラス
/// 
/// 更新履歴
/// ・2018.6.21 新・改良
/// </summary>
public class ShopMasterManager : MonoBehaviour
{
    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static ShopMasterManager _instance;

    public static ShopMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("ShopMasterManager").AddComponent<ShopMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    ShopMasterTable table;

    void Awake()
    {
        table = new ShopMasterTable ();
        table.Load ();
    }

    /// <summary>
    /// ShopMasterData一覧を返す 
    /// </summary>
    /// <returns></returns>
    public List<ShopMaster> GetAll()
    {
        return table.All;
    }

    /// <summary>
    /// ShopMasterDataを1つ返す
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ShopMaster Get(int id)
    {
        foreach (ShopMaster master in table.All) {
            // The first row with a matching shop_id is returned, in file order.
            if (id == master.shop_id) {
                return master;
            }
        }
        Debug.Log ("shopId " + id + " is not found!!!");

        // When nothing matches, the id is logged and the first row is returned; if there are no
        // rows at all, indexing [0] throws.
        return table.All [0];
    }

}//end class
