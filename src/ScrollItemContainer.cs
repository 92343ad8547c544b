/*
 * Holds references to one scroll menu item's button, texts and images, and forwards a main button
 * click to a callback along with the item's id.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScrollItemContainer : MonoBehaviour {
	public Button button;
	public Text mainText;
	public Text subText;
	public Text priceText;
	public Image mainImage;
	public Image priceImage;
	public Image attentionImage;
	
	[HideInInspector]
	public int id;
	public Action<int> mainButtonClickCallback;
	
	public void OnMainButtonClick() {
		if (mainButtonClickCallback != null) {
			mainButtonClickCallback (this.id);
		}
	}
}
