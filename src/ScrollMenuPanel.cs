/*
 * Builds and clears the item objects inside a MenuPanel's content node, and keeps its own ordered
 * list of them so callers can fill each item in by index. Awake sizes the grid cells from the item
 * prefab and sets vertical scrolling from isCanScroll. CreateMenuItems and CreateOtherMenuItems
 * append instances in creation order. DestroyMenuItems removes from the front, and
 * DeleteAllMenuItemObjs empties the list. SetButtonTween adds a looping pulse to one item.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using InControl;

/// <summary>
/// メニュー用スクロールパネル。
/// </summary>
public class ScrollMenuPanel : MenuPanel {
	
	public GameObject scrollItemContainerPrefab;
	public ScrollRect scrollRect;
	public GridLayoutGroup gridLayoutGroup;
	
	/// <summary>
	/// スクロールできるかどうか。
	/// </summary>
	public bool isCanScroll = true;
	
	private List<GameObject> menuItemObjList = new List<GameObject>();
	
	private void Awake() {
		base.Awake ();
		scrollRect.vertical = this.isCanScroll;
		if (scrollItemContainerPrefab != null) {
			// Cells take the prefab's own RectTransform size, so the grid lays items out at their
			// designed size.
			gridLayoutGroup.cellSize = scrollItemContainerPrefab.GetComponent<RectTransform>().sizeDelta;
		}
	}
	
	/// <summary>
	/// ボタン作成
	/// </summary>
	public void CreateMenuItems (int createNum) {
		for (int i = 0; i < createNum; i++) {
			GameObject menuItemObj = Instantiate (scrollItemContainerPrefab);
			menuItemObj.transform.SetParent (contentNodeObj.transform, false);
			this.menuItemObjList.Add (menuItemObj);
		}
	}
	
	/// <summary>
	/// ボタン作成
	/// </summary>
	public void CreateOtherMenuItems (GameObject prefab, int createNum = 1) {
		for (int i = 0; i < createNum; i++) {
			GameObject menuItemObj = Instantiate (prefab);
			menuItemObj.transform.SetParent (contentNodeObj.transform, false);
			this.menuItemObjList.Add (menuItemObj);
		}
	}
	
	/// <summary>
	/// ボタン削除
	/// </summary>
	/// <param name="destroyNum">Destroy number.</param>
	public void DestroyMenuItems (int destroyNum) {
		// Stops early when the list runs out, so asking for more than exist removes them all
		// without error. Removal starts from the oldest item.
		while (destroyNum > 0 && this.menuItemObjList.Count > 0) {
			Destroy (this.menuItemObjList[0].gameObject);
			this.menuItemObjList.RemoveAt (0);
			destroyNum--;
		}
	}
	
	/// <summary>
	/// ボタンオブジェクトリストを取得。
	/// </summary>
	/// <returns>The menu item obj list.</returns>
	public List<GameObject> GetMenuItemObjList () {
		// Returns the field itself, so indices match creation order and later changes show
		// through.
		return this.menuItemObjList;
	}
	
	/// <summary>
	/// ボタン削除
	/// </summary>
	public void DeleteAllMenuItemObjs () {
		foreach (GameObject menuItemObj in this.menuItemObjList) {
			Destroy (menuItemObj);
		}
		// The list is cleared after the loop because removing from it inside the foreach would
		// throw.
		this.menuItemObjList.Clear ();
	}
	
	public void SetButtonTween (int buttonIndex) {
		// An index past the end is ignored.
		if (buttonIndex >= this.menuItemObjList.Count) {
			return;
		}
		GameObject menuButtonObj = this.menuItemObjList [buttonIndex];
		// Each call adds another tween component. The pulse ping-pongs between 102% and 100% scale
		// over half a second.
		uTools.uTweenScale utScale = menuButtonObj.AddComponent<uTools.uTweenScale>();
		utScale.duration = 0.5f;
		utScale.from = new Vector3 (1.02f,1.02f,1.0f);
		utScale.to =  new Vector3 (1f,1f,1f);
		utScale.easeType = uTools.EaseType.easeInQuad;
		utScale.loopStyle = uTools.LoopStyle.PingPong;
	}
}
