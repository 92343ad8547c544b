using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ごはん管理。満腹度は食べた直後が100で、時間とともに下がり、0で死んでしまう。
/// </summary>
public class FoodManager : SingletonMonoBehaviour<FoodManager>
{
	const string LAST_EAT_DATE_SAVE_KEY = "LAST_EAT_DATE_SAVE_KEY";

	/// Fullness falls linearly from 100 to 0 in 2 days after the last meal.
	const double FULLNESS_DOWN_PER_SEC = 100.0 / (2 * 24 * 60 * 60);

	/// Fullness one food gives.
	const double EAT_FULLNESS = 20;

	/// Foods in the tank at once.
	const int MAX_FOOD_COUNT = 5;

	/// Height the food drops from, a little above the eels' mouths.
	const float FOOD_START_POS_Y = 0.5f;

	/// 落とすエサ(Food)。
	public GameObject foodPrefab;

	/// 満腹度テキスト。
	public Text foodText;

	List<GameObject> currentFoodList = new List<GameObject>();

	/// <summary>
	/// 水槽のチンアナゴのどれかにエサを落とす。
	/// </summary>
	public void PostFood()
	{
		UnityEngine.Object[] players = FindObjectsOfType(typeof(Player));
		if (players.Length == 0 || currentFoodList.Count >= MAX_FOOD_COUNT) {
			return;
		}
		Player player = (Player)players[UnityEngine.Random.Range(0, players.Length)];
		GameObject food = Instantiate(foodPrefab);
		food.transform.position = new Vector3(player.transform.position.x, FOOD_START_POS_Y, 0f);
		food.GetComponent<Food>().SetTargetPlayer(player);
		currentFoodList.Add(food);
	}

	public void MinusCurrentFood(GameObject food)
	{
		currentFoodList.Remove(food);
	}

	/// <summary>
	/// 満腹度を上げる(最後に食べた日時を進める)。
	/// </summary>
	public void EatFood()
	{
		double fullness = Math.Min(100, _getFullness() + EAT_FULLNESS);
		SaveWrapper.SetDate(LAST_EAT_DATE_SAVE_KEY, DateTime.Now.AddSeconds(-(100 - fullness) / FULLNESS_DOWN_PER_SEC));
		updateFoodText();
	}

	/// <summary>
	/// 満腹にする。
	/// </summary>
	public void SetInitFullness()
	{
		SaveWrapper.SetDateNow(LAST_EAT_DATE_SAVE_KEY);
		updateFoodText();
	}

	public bool isAlive()
	{
		return _getFullness() > 0;
	}

	public void updateFoodText()
	{
		foodText.text = StringMasterManager.Instance.Get("UI_FOOD", Math.Ceiling(_getFullness()));
	}

	/// <summary>
	/// 満腹度が per になるまでの秒数。過ぎていれば0以下。
	/// </summary>
	public double getHungryNoticeSeconds(int per)
	{
		return (100 - per) / FULLNESS_DOWN_PER_SEC - SaveWrapper.GetPassedSec(LAST_EAT_DATE_SAVE_KEY, true);
	}

	double _getFullness()
	{
		double fullness = 100 - SaveWrapper.GetPassedSec(LAST_EAT_DATE_SAVE_KEY, true) * FULLNESS_DOWN_PER_SEC;
		return Math.Max(0, Math.Min(100, fullness));
	}
}
