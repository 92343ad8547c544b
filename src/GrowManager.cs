/*
 * Shows the in-game day number, derived from the seconds since the first save as reported by
 * TimeManager. Start looks up TimeManager and AppManager, and must run before updateDayText,
 * getDay or reset.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 成長管理。
/// </summary>
public class GrowManager : MonoBehaviour
{
	/// 日数テキスト。
	public Text dayText;

	AppManager appManager;
	TimeManager timeManager;

	void Start () 
	{
		this.timeManager = FindObjectOfType<TimeManager>();
		this.appManager = FindObjectOfType<AppManager>();
	}
	
	/// <summary>
	/// 日数テキスト更新処理
	/// </summary>
	public void updateDayText() 
	{
        dayText.text = StringMasterManager.Instance.Get("UI_DAY" , _getDay());
	}

	/// <summary>
	/// 日数取得処理。
	/// </summary>
	int _getDay()
	{
		double elapsedSec = this.timeManager.getPassedSecFromFirstSaveDate();

		// Day 1 starts at zero seconds; for example 90000 seconds gives 1 + 1 = day 2.
		return (int)(elapsedSec / 86400) + 1;
	}

	/// <summary>
	/// 日数取得。
	/// </summary>
	public int getDay()
	{
		return this._getDay();
	}

	/// <summary>
	/// 初期化処理。
	/// </summary>
	public void reset()
	{
		// Resetting delegates entirely to TimeManager, which restarts the day count.
		this.timeManager.reset();
	}
}
