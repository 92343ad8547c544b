using UnityEngine;

/// <summary>
/// Masterマネージャークラス
/// 
/// シーンにセット必須、MASTER_MANAGER_OBJ_TAGのタグを付けた対象に判別基準のset禁止文字を要素に入れる
/// 決められたシーン数分、File切り替え禁止文字を要素に入れる
/// </summary>
public class MasterManager : MonoBehaviour
{
    /// <summary>
    /// IAPMasterManager and MotionMasterManager derive from this, and PreLoad does nothing for
    /// them.
    /// </summary>
    public const string MASTER_MANAGER_OBJ_TAG = "master_manager";
    void Start()
    {
    }

    /// <summary>
    /// 前読み込み初期化の拡張用。他にも用途はあるかもしれないので空を用意しておく。
    /// </summary>
    public void PreLoad()
    {
    }
}
