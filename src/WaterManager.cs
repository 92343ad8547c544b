using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 水質管理。水質は水かえ直後が100で、時間とともに下がり、0で死んでしまう。
/// </summary>
public class WaterManager : SingletonMonoBehaviour<WaterManager>
{
	const string WATER_CHANGE_DATE_SAVE_KEY = "WATER_CHANGE_DATE_SAVE_KEY";

	/// Quality falls linearly from 100 to 0 in 3 days after a change.
	const double WATER_QUALITY_DOWN_PER_SEC = 100.0 / (3 * 24 * 60 * 60);

	/// Quality at which the eels are near death (the second water notification).
	const double NEAR_DEATH_WATER_QUALITY = 10;

	/// 水槽の水。汚れるほど透明から濁った色になる。
	public Image waterImage;

	/// <summary>
	/// 水かえした状態にする。
	/// </summary>
	public void SetInitWaterQuality()
	{
		SaveWrapper.SetDateNow(WATER_CHANGE_DATE_SAVE_KEY);
	}

	public void ChangeWater()
	{
		SetInitWaterQuality();
		updateWaterColor();
	}

	/// <summary>
	/// 水質(0-100)。100は少しでも汚れるまで続く。
	/// </summary>
	public int GetWaterQuality()
	{
		return (int)Math.Ceiling(_getWaterQuality());
	}

	public bool isAlive()
	{
		return GetWaterQuality() > 0;
	}

	/// <summary>
	/// 水の色を水質に合わせ、汚れていれば水かえのチュートリアルを出す。
	/// </summary>
	public void updateWaterColor()
	{
		float dirt = 1f - (float)(_getWaterQuality() / 100);
		waterImage.color = new Color(0.45f, 0.4f, 0.2f, 0.8f * dirt);
		AppManager.Instance.ShowWaterTuto();
	}

	public double getHalfWaterQualitySeconds()
	{
		return _getSecondsUntil(50);
	}

	public double getNearDeathWaterQualitySeconds()
	{
		return _getSecondsUntil(NEAR_DEATH_WATER_QUALITY);
	}

	double _getWaterQuality()
	{
		double quality = 100 - SaveWrapper.GetPassedSec(WATER_CHANGE_DATE_SAVE_KEY, true) * WATER_QUALITY_DOWN_PER_SEC;
		return Math.Max(0, Math.Min(100, quality));
	}

	/// Seconds until the quality falls to the given level, 0 or less when it is past.
	double _getSecondsUntil(double quality)
	{
		return (100 - quality) / WATER_QUALITY_DOWN_PER_SEC - SaveWrapper.GetPassedSec(WATER_CHANGE_DATE_SAVE_KEY, true);
	}
}
