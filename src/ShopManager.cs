/*
 * Runs the in-game shop. It fills a ScrollMenuPanel with a video-ad reward button followed by one
 * item per shop master record, handles purchases with game money, and lights a new-item indicator
 * while anything is affordable. UpdateMenuPanel rebuilds the whole list each time the panel is
 * shown or a purchase completes. It relies on the panel list keeping creation order, so index 0 is
 * the video button. Purchase flags are saved under one key per shop id. Player purchases are never
 * flagged, so they stay buyable at a price that grows with the player count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UserShopData {
	public ShopMaster master;
	public int haveNum;
	public bool isNew;
}

public class ShopManager : MonoBehaviour {
	
	/// <summary>
	/// ショップ購入状態保存キー
	/// </summary>
	private const string SHOP_PURCHASE_STATE_SAVE_KEY = "SHOP_PURCHASE_STATE_SAVE_KEY";
	
	/// <summary>
	/// 初動動画様保存キー
	/// </summary>
	private const string FIRST_VIDEO_DONE_SAVE_KEY = "FIRST_VIDEO_DONE_SAVE_KEY";

	public ScrollMenuPanel shopMenuPanel;
	public GameObject videoButtonPrefab;
	
	/// <summary>
	/// 新着アイテムを示すオブジェクト。
	/// </summary>
	public GameObject attentionImageObj;
	
	/// <summary>
	/// ゲーム内通過の最終変更日時。
	/// </summary>
	private DateTime gameMoneyLastChangeDate;
	
	/// <summary>
	/// アドマネージャ。
	/// </summary>
	private AdManager adManager;
	
	void Start () {
		adManager = FindObjectOfType<AdManager> ();
		this.UpdateAttentionImageObjState ();
		// This is set to the current time, not the saved change time, so the first Update
		// refreshes the indicator again unless the two values are equal.
		this.gameMoneyLastChangeDate = System.DateTime.Now;
	}
	
	void Update () {
		// Comparing against the last change time recomputes the indicator only after money has
		// changed, not on every frame.
		if (this.gameMoneyLastChangeDate != GameMoney.GetLastChangeDate ()) {
			this.UpdateAttentionImageObjState ();
			this.gameMoneyLastChangeDate = GameMoney.GetLastChangeDate ();
		}
	}

	public void ShowMenuPanel () {
		this.shopMenuPanel.Show ();
		this.UpdateMenuPanel ();
	}

	/// <summary>
	/// メニューパネルアップデート。
	/// </summary>
	private void UpdateMenuPanel () {
		if (! this.shopMenuPanel.isInitialized) {
			this.shopMenuPanel.isInitialized = true;
		}
		// Everything is rebuilt from scratch, which also drops the pulse tween on the old video
		// button.
		this.shopMenuPanel.DeleteAllMenuItemObjs ();
		
		bool isDoneFirstVideo = false;
		// The video button is created first and pulsed, so it sits at index 0, and the loop below
		// treats item 0 as the video button.
		this.shopMenuPanel.CreateOtherMenuItems (this.videoButtonPrefab, 1);
		this.shopMenuPanel.SetButtonTween (0);
		isDoneFirstVideo = true;

		List<ShopMaster> shopMasterList = ShopMasterManager.Instance.GetAll ();
		this.shopMenuPanel.CreateMenuItems (shopMasterList.Count);
		// menuIndex walks shopMasterList separately from i because the video button takes item 0.
		// For example, item 3 shows master 2.
		int menuIndex  =0 ;
		List<GameObject> menuItemObjList = this.shopMenuPanel.GetMenuItemObjList ();
		int gameMoney = GameMoney.Get ();
		for (int i = 0;i < menuItemObjList.Count;i++) {
			ScrollItemContainer itemContainer = menuItemObjList [i].GetComponent<ScrollItemContainer> ();
			if (i == 0 && isDoneFirstVideo) {
				itemContainer.subText.text = StringMasterManager.Instance.Get ("UI_SHOP_VIDEO_TITLE");
				itemContainer.mainText.text = StringMasterManager.Instance.Get ("UI_SHOP_VIDEO_BODY");
				itemContainer.priceText.text = StringMasterManager.Instance.Get ("UI_VIDEO_PLAY");
				// The video handler ignores the id it receives.
				itemContainer.mainButtonClickCallback = this.OnVideoAdButtonClick;
				itemContainer.priceImage.gameObject.SetActive (false);
				itemContainer.mainImage.sprite = Resources.Load<Sprite> ("Icon/video");
			} else {
				itemContainer.subText.text = StringMasterManager.Instance.Get (shopMasterList [menuIndex].category_key);
				itemContainer.mainImage.sprite = Resources.Load<Sprite> ("Icon/" + shopMasterList [menuIndex].image); // アイコンを設定
	
				if (shopMasterList [menuIndex].type == "player") {
					// The player item's label and price depend on the current player count. For
					// example, with 3 players the label gets order number 4 and the price is 200.
					int nextOrderNo = PlayerManager.Instance.GetPlayerCount () + 1;
					itemContainer.mainText.text = StringMasterManager.Instance.Get (shopMasterList [menuIndex].name_key, nextOrderNo);
					int price = this.GetPlayerAddPrice ();
					itemContainer.priceText.text = price.ToString ();
					// The item's attention mark is lit only when the player can afford it right
					// now.
					itemContainer.attentionImage.gameObject.SetActive (gameMoney >= price);
				} else {
					itemContainer.mainText.text = StringMasterManager.Instance.Get (shopMasterList [menuIndex].name_key);
	
					// 購入済みの場合
					if (this.GetShopPurchaseState(shopMasterList [menuIndex].shop_id) == true) {
						// 購入できない
						itemContainer.priceText.text = StringMasterManager.Instance.Get ("UI_SHOP_PURCHASED");
						// A purchased non-player item stays in the list but cannot be clicked.
						itemContainer.button.interactable = false;
						itemContainer.priceImage.gameObject.SetActive (false);
						itemContainer.attentionImage.gameObject.SetActive (false);
					} else {
						itemContainer.priceText.text = shopMasterList [menuIndex].price.ToString ();
						itemContainer.attentionImage.gameObject.SetActive (gameMoney >= shopMasterList [menuIndex].price);
					}
				}
				// The click handler receives shop_id, not the list index, and looks the record up
				// again.
				itemContainer.id = shopMasterList [menuIndex].shop_id;
				itemContainer.mainButtonClickCallback = this.OnMenuPanelItemClick;
				menuIndex++;
			}
		}
	}
	
	/// <summary>
	/// ビデオボタンタップ時の処理。
	/// </summary>
	private void OnVideoAdButtonClick (int dummyId) {
		// When no video ad is ready, the tap does nothing and shows no message.
		AdManager.Instance.IsVideoAdReady(delegate(bool isReady) {
			if (isReady) {
				adManager.ShowVideoAd (delegate (bool videoResult) {
					if (videoResult == false) {
						// 失敗した時の警告ダイアログの表示
						Dialog.ShowNormalDialog (string.Empty, StringMasterManager.Instance.Get ("DIALOG_VIDEO_FAILURE"));
						return;
					}
					// 広告視聴成功モーダル表示
					VideoRouletteManager.Instance.StartRoulette (delegate (VideoRewardPointMaster resultMaster) {
						RewardDialog dialog = RewardDialog.CreateInstance ();
						// Money is added only in this dialog's OK callback, after the roulette has
						// chosen the reward.
						dialog.Show(resultMaster.reward, StringMasterManager.Instance.Get("UI_DIALOG_REWARD_GET"), delegate() {
							// OK時の処理
							// ボーナスの付与
							GameMoney.Add (resultMaster.reward);
						});
					});
				});
			}
		});
	}

	/// <summary>
	/// メニューパネルの選択時の処理
	/// </summary>
	/// <param name="shopId">Shop identifier.</param>
	private void OnMenuPanelItemClick (int shopId) {
		
		ShopMaster shopMaster = ShopMasterManager.Instance.Get (shopId);
		
		// A player purchase ignores the master price and uses the count-based price instead.
		int price = shopMaster.price;
		if (shopMaster.type == "player") {
			price = this.GetPlayerAddPrice ();
		}
		
		// お金足りてるかのチェック
		if (GameMoney.Get () < price) {
			// お金足りてない
			Dialog.ShowNormalDialog (string.Empty, StringMasterManager.Instance.Get ("UI_SHOP_MONEY_NOT_ENOUGH"));
			return;
		}
		
		// 購入確定
		string message = StringMasterManager.Instance.Get ("UI_SHOP_PURCHACE_CONFIRM");
		Dialog.ShowSelectDialog (message, delegate (bool result) {
			if (result == true) {
				// OKの場合
				// 購入処理
				if (GameMoney.Use (price) == true) {
					string afterPurColomnMessage = StringMasterManager.Instance.Get ("UI_SHOP_PURCHACE_DONE");
					string afterPurchaseMessage = string.Empty;
					// 購入後の処理
					switch (shopMaster.type) {
					case "bgm":
						FindObjectOfType<BgmManager> ().SetBgmIdAvailable (shopMaster.type_id);
						afterPurchaseMessage = StringMasterManager.Instance.Get ("UI_SHOP_AFTER_PURCHACE_BGM");
						break;
					case "player":
						PlayerManager.Instance.ShowPlayerSelectPanel ();
						afterPurchaseMessage = StringMasterManager.Instance.Get ("UI_SHOP_AFTER_PURCHACE_PLAYER");
						// A player purchase closes the shop and opens the player select panel.
						this.shopMenuPanel.Hide ();
						break;
					case "environment":
						EnvironmentManager.Instance.AddNewEnvironment (shopMaster.type_id);
						afterPurchaseMessage = StringMasterManager.Instance.Get ("UI_SHOP_AFTER_PURCHACE_ENVIRONMENT");
						break;
					case "menu_watch":
						afterPurchaseMessage = StringMasterManager.Instance.Get ("UI_SHOP_AFTER_PURCHACE_WATCH_MODE");
						break;
					default:
						break;
					}
					// Player items are never flagged, so they can be bought again at the next,
					// higher price.
					if (shopMaster.type != "player") {
						SetShopPurchaseState (shopMaster.shop_id, true);
					}
					
					AudioManager.Instance.PlaySe ("buy");

					Dialog.ShowNormalDialog (afterPurColomnMessage, afterPurchaseMessage);
					GoogleAnalytics.Send ("/Shop/Purchase/" + shopMaster.shop_id);
					
					// Rebuilding refreshes prices, purchased states and attention marks after the
					// spend.
					this.UpdateMenuPanel ();
				}
			}
		});
	}
	
	/// <summary>
	/// ショップ購入状態を取得する。
	/// </summary>
	/// <returns><c>true</c>, if shop purchase state was gotten, <c>false</c> otherwise.</returns>
	/// <param name="shopId">Shop identifier.</param>
	public bool GetShopPurchaseState (int shopId) {
		// A flag of 1 means bought; a missing key reads as 0.
		int flag = SaveWrapper.GetInt (this.GetShopPurchaseStateSaveKey (shopId), 0); // 購入フラグ
		return (flag == 1);
	}
	
	/// <summary>
	/// ショップ状態を変更する。
	/// </summary>
	/// <param name="shopId">Shop identifier.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetShopPurchaseState (int shopId, bool flag) {
		int saveValue = (flag == false) ? 0 : 1;
		SaveWrapper.SetInt (this.GetShopPurchaseStateSaveKey (shopId), saveValue);
	}
	
	/// <summary>
	/// ショップ購入セーブキーを取得する。
	/// </summary>
	/// <returns>The shop purchase state save key.</returns>
	/// <param name="shopId">Shop identifier.</param>
	private string GetShopPurchaseStateSaveKey (int shopId) {
		// Example: shop id 7 is stored under SHOP_PURCHASE_STATE_SAVE_KEY_7.
		return "SHOP_PURCHASE_STATE_SAVE_KEY_" + shopId;
	}
	
	/// <summary>
	/// 初動動画を観たことがあるかどうか。
	/// </summary>
	/// <returns><c>true</c> if this instance is done first video; otherwise, <c>false</c>.</returns>
	private bool IsDoneFirstVideo () {
		return (SaveWrapper.GetInt (ShopManager.FIRST_VIDEO_DONE_SAVE_KEY, 0) == 1);
	}
	
	/// <summary>
	/// 初動動画をみた設定にする。
	/// </summary>
	private void SetFirstVideoDone () {
		SaveWrapper.SetInt (ShopManager.FIRST_VIDEO_DONE_SAVE_KEY, 1);
	}
	
	/// <summary>
	/// 新着インジゲータの状態を更新する。
	/// </summary>
	private void UpdateAttentionImageObjState () {
		// The indicator starts off and turns on at the first affordable item, so one match is
		// enough and the loop stops there.
		this.attentionImageObj.SetActive (false);
		int gameMoney = GameMoney.Get ();
		List<ShopMaster> shopMasterList = ShopMasterManager.Instance.GetAll ();
		foreach (ShopMaster shopMaster in shopMasterList) {
			if (shopMaster.type == "player") {
				// A player item counts as affordable at the count-based price, whatever its
				// purchase flag.
				if (gameMoney >= this.GetPlayerAddPrice ()) {
					this.attentionImageObj.SetActive (true);
					break;
				}
			} else {
				if (gameMoney >= shopMaster.price && this.GetShopPurchaseState (shopMaster.shop_id) == false) {
					this.attentionImageObj.SetActive (true);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// プレイヤー追加価格を取得する。
	/// </summary>
	/// <returns>The player add price.</returns>
	private int GetPlayerAddPrice () {
		int price = 0;
		int playerCount = PlayerManager.Instance.GetPlayerCount ();
		// Prices double from 50 up to 4 players, then rise by 200 per player from 5 to 11, and
		// stay at 2000 from 12. Examples: 1 player gives 50, 4 give 400, 5 give 600, 11 give 1800.
		// With 0 players the power is 0.5, which truncates to 0, so the price is 0.
		if (playerCount < 5) {
			// 1 - 4
			price = 50 * (int)Mathf.Pow (2, (playerCount - 1));
		} else if (playerCount < 12) {
			// 5 - 11
			price = 400 + (200 * (playerCount - 4));
		} else {
			// 12?
			price = 2000;
		}
		return price;
	}
}
