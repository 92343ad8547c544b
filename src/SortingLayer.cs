/*
 * Applies a chosen sorting layer name and order in layer to every Renderer on this GameObject when
 * the object wakes and whenever the values change in the inspector, in edit mode too. The two
 * properties write the backing field before pushing it to the renderers, so code that sets them
 * keeps the serialized values in step.
 */
using UnityEngine;

// 表示レイヤーを変更するクラス
[RequireComponent(typeof(Renderer))]
// ExecuteInEditModeを記載することによってプレイ中以外でも処理をすることができる
// 上部に"[ExecuteInEditMode]"と記載する
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour {
    // 並び順のレイヤー名
    [SerializeField, SortingLayerAttribute]
    private string layerName = "Default";

    // インスペクター上に並び順を表示させるための設定
    // インスペクターから数値を調整できるように変数宣言
    [SerializeField]
    private int orderInLayer;

    // Start関数宣言前に実行される関数
    private void Awake() {
        // レイヤー名からRendererを表示
        this.LayerName = this.layerName;
        // 並び順調整
        this.OrderInLayer = this.orderInLayer;
    }

    // インスペクター上で変更があった場合に実行する
    private void OnValidate() {
        // インスペクター上のレイヤー名を変更
        this.LayerName = this.layerName;
        // 並び順更新
        this.OrderInLayer = this.orderInLayer;
    }

    private Renderer _renderer;

    /// <summary>表示レイヤー名</summary>
    public string LayerName {
        // GetComponents returns every Renderer on the object, so all of them end up on one layer.
        set {
            // 指定したレイヤー名を更新
            this.layerName = value;
            // foreach文は、指定したComponent内の対象をすべて取得
            foreach (var r in GetComponents<Renderer> ()) {
                // sortingLayerNameから指定したレイヤー名の順に特定のゲームオブジェクト表示
                r.sortingLayerName = this.layerName;
            }
        }
        get { return this.layerName; }
    }

    /// <summary>順</summary>
    public int OrderInLayer {
        set {
            // 数値を更新
            this.orderInLayer = value;
            // foreach文により、指定したコンポーネント内の対象をすべて取得
            foreach (var r in GetComponents<Renderer> ()) {
                // 並び順変更
                r.sortingOrder = this.orderInLayer;
            }
        }
        get {
            return this.orderInLayer;
        }
    }
}
