/*
 * Shows one server notice in a dialog loaded from Resources. It picks an image layout or a
 * text-only layout depending on whether the notice has an image URL. The static Show loads and
 * instantiates the prefab, fills it through SetData and plays the opening scale tween. A button
 * click may open the notice link, then runs the close callback and destroys the dialog.
 */
using System.Collections;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ServerNoticeDialog : MonoBehaviour {
	public RawImage rawImage;
	public Text bodyTextWithImage;
	public Text bodyTextOnly;
	public uTools.uTweenScale utScale;
	
	private serverNoticeData data;
	private Action closeCallback;

	public static void Show(serverNoticeData _data, Action callback) {
		GameObject prefab = (GameObject)Resources.Load ("Prefab/ServerNoticeDialog");
		GameObject dialogObj = Instantiate (prefab);
		ServerNoticeDialog dialog = dialogObj.GetComponent<ServerNoticeDialog> ();
		dialog.SetData (_data);
		dialog.Show (callback);
	}
	
	public void SetData (serverNoticeData _data) {
		this.data = _data;
		
		// A null image_url also takes this branch. SetImage then loads nothing, and the RawImage
		// keeps its prefab state.
		if(this.data.image_url != string.Empty) {
			this.bodyTextWithImage.text = this.data.text;
			this.bodyTextWithImage.gameObject.SetActive (true);
			this.bodyTextOnly.gameObject.SetActive (false);
			StartCoroutine (SetImage(this.data.image_url));
		} else {
			this.bodyTextOnly.text = this.data.text;
			this.bodyTextOnly.gameObject.SetActive (true);
			this.bodyTextWithImage.gameObject.SetActive (false);
			this.rawImage.gameObject.SetActive (false);
		}
	}
	
	public void Show (Action callback){
		this.closeCallback = callback;
		utScale.Play (uTools.PlayDirection.Forward);
	}
	
	public void OnButtonClick (string buttonName) {
		if (buttonName == "ok") {
			// Only the button named ok opens the link; every button closes the dialog.
			Application.OpenURL (this.data.link_url);
		}
		if (closeCallback != null) {
			closeCallback ();
		}
		Destroy (this.gameObject);
	}

	IEnumerator SetImage(string imageUrl) {
		if (imageUrl != null) {
			WWW www = new WWW (imageUrl);
			yield return www;
			// On a download error no texture is assigned, so the RawImage keeps whatever it
			// already shows.
			Texture2D texture = www.error == null ? www.textureNonReadable : null;
			if (texture != null) {
				this.rawImage.texture =  texture;
			}
		}
	}
}
