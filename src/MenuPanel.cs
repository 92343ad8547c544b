using UnityEngine;

/// <summary>
/// メニューパネルの親。シーンには表示状態で置き、Awakeで隠す。
/// </summary>
public class MenuPanel : MonoBehaviour {

	public GameObject contentNodeObj;

	/// <summary>
	/// 初回の表示が済んだかどうか。
	/// </summary>
	public bool isInitialized;

	protected void Awake () {
		// Hidden until Show, as ButtonManager does with its menu panel.
		this.gameObject.SetActive (false);
	}

	public void Show () {
		this.gameObject.SetActive (true);
	}

	public void Hide () {
		this.gameObject.SetActive (false);
	}
}
