/*
 * Moves a food sprite down the screen each frame and, once a target player is set, checks its
 * vertical gap to that player. Inside the eat band it makes the player eat, removes itself from
 * FoodManager's current count, and is destroyed after a short delay that then reports the eat.
 * Food that falls below the bottom edge is removed from the count and destroyed at once.
 * isStartDestroy keeps either path from running twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Food : MonoBehaviour
{
    // 移動速度
    private const float FOOD_MOVE_SPEED = (4.0f / 10f / 1f);

    // 食べ判定距離
    private const float FOOD_EAT_DISTANCE_MIN = 2.2f; // プレイヤー位置との誤差
    private const float FOOD_EAT_DISTANCE_MAX = 2.35f;

    // マウス位置オブジェクト
    private GameObject mousePosObj;

    // 消去開始フラグ(メッシュが消えるまでのラグを稼ぐ為のフラグ)
    private bool isStartDestroy;

    // 対象プレイヤー
    private Player targetPlayer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Falling happens before the early returns, so the food keeps moving during the delayed
        // destroy.
        transform.position = new Vector3(transform.position.x, transform.position.y - (FOOD_MOVE_SPEED) * Time.deltaTime, transform.position.z);

        // 消去開始済だったら処理終了
        if (isStartDestroy)
        {
            return;
        }

        // 対象プレイヤーがいない場合は処理終了
        if (targetPlayer == null)
        {
            return;
        }

        // 判定範囲内
        float len = Mathf.Abs(transform.position.y - targetPlayer.gameObject.transform.position.y);
        // The band is only 0.15 units wide; at 0.4 units per second and 60 frames a second each
        // frame moves about 0.0067, so the band spans many frames and only isStartDestroy stops
        // repeat eats.
        if (len <= FOOD_EAT_DISTANCE_MAX && len >= FOOD_EAT_DISTANCE_MIN)
        {
            targetPlayer.ExecFoodEat();
            FoodManager.Instance.MinusCurrentFood(gameObject);
            StartCoroutine(DelayDestroy(() =>
            {
                FoodManager.Instance.EatFood();
            }));
        }

        // 下端に到達
        else if (transform.position.y < -4.25f)
        {
            // Reached only outside the eat band, so food still within range of the player is never
            // counted as dropped.
            FoodManager.Instance.MinusCurrentFood(gameObject);
            isStartDestroy = true;
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 対象プレイヤーセット処理
    /// </summary>
    public void SetTargetPlayer(Player player)
    {
        targetPlayer = player;
        // Draws the food in the same sorting order as its player.
        GetComponent<SpriteRenderer>().sortingOrder = player.GetOrderInLayer();
    }

    /// <summary>
    /// 遅延消去
    /// </summary>
    IEnumerator DelayDestroy(System.Action callback)
    {
        // Set before the wait so the following Update calls return early instead of eating again.
        isStartDestroy = true;
        // Waits 0.4 seconds, in which the food falls about 0.16 more units.
        yield return new WaitForSeconds(FOOD_MOVE_SPEED);
        callback();
        Destroy(gameObject);
        yield return null;
    }
}
