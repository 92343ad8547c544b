/*
 * Draws a column of IMGUI debug buttons at the top left of the screen when Define.DEBUG_MODE is
 * on, and destroys itself when it is off. The buttons hide the menu, wipe all saved data and
 * reload the default scene, open player selection, add 100000 money, or clear the login bonus
 * date.
 */
using UnityEngine;
using DG.Tweening;
using InControl;

public class StageDebugManager : MonoBehaviour {

	bool DebugMode = Define.DEBUG_MODE;

	int startX;
	int startY;
	int height;
	int marginHeight;
	int width;
	int page;

	void Start () {
		if (DebugMode == false) {
			Destroy (this.gameObject);
			return;
		}
		this.startX = 0;
		this.startY = 0;
		// Each button is a thirtieth of the screen height tall and a quarter of its width. Rows
		// are spaced by the button height, so they touch.
		this.height = Screen.height / 30;
		this.marginHeight = this.height;
		this.width = Screen.width / 4;
		this.page = 0;
	}

	public void OnGUI () {
		if (DebugMode) {
			int count = 0;
			// count++ moves each button to the next row. Hiding lasts only for this instance,
			// since the flag is not saved.
			if (GUI.Button (new Rect (startX, startY + (count++ * marginHeight), width, height), "Hide Debug Menu")) {
				DebugMode = false;
			}
			if (GUI.Button (new Rect (startX,  startY + (count++ * marginHeight), width, height), "All Reset")) {
				SaveWrapper.DeleteAll ();
				// タイトル画面に戻る
				Application.LoadLevel ("default");
			}
			if (GUI.Button (new Rect (startX, startY + (count++ * marginHeight), width, height), "Add Player")) {
				PlayerManager.Instance.ShowPlayerSelectPanel ();
			}
			if (GUI.Button (new Rect (startX, startY + (count++ * marginHeight), width, height), "Add Point")) {
				GameMoney.Add (100000);
			}
			if (GUI.Button (new Rect (startX, startY + (count++ * marginHeight), width, height), "Reset Login Bonus")) {
				LoginBonusManager.Instance.DebugClearLastLoginBonusGetDate();
			}
		}
	}
}
