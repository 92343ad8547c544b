/*
 * Shows the money amount in a UI Text and animates it toward the new value over duration seconds
 * whenever GameMoney's last change date differs from the one last seen. Start must run first to
 * find the Text and show the starting amount.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameMoneyText : MonoBehaviour
{
    public string textBefore = string.Empty;
    public string textAfter = string.Empty;
    public float duration = 0.5f;

    private Text selfText;
    /// <summary>
    /// Starts true, so nothing animates until a change is detected.
    /// </summary>
    private bool isEnd = true;
    private int from;
    private int to;

    private int currentNum;
    private float timer;


    /// <summary>
    /// Start leaves this at MinValue, so the first Update may start an animation whose target
    /// equals the shown value, which ends at once.
    /// </summary>
    DateTime lastChangeDate = DateTime.MinValue;

    // Use this for initialization
    void Start()
    {
        selfText = GetComponent<Text>();

        currentNum = GameMoney.Get();
        to = currentNum;
        UpdateText();
    }

    // Update is called once per frame
    void Update()
    {
        if (lastChangeDate != GameMoney.GetLastChangeDate())
        {
            to = GameMoney.Get();

            from = currentNum;
            timer = 0;
            isEnd = false;

            lastChangeDate = GameMoney.GetLastChangeDate();
        }

        ExecTextChange();
    }

    private void ExecTextChange()
    {
        // 動きが終了している場合は処理をしない
        if (isEnd)
        {
            return;
        }

        timer += Time.deltaTime;
        if (timer >= duration)
        {
            currentNum = to;
        }
        else
        {
            int befCurrent = currentNum;
            // Linear step: from 100 to 200 with duration 0.5 and timer 0.1 gives 100 + 20 = 120.
            currentNum = (int)Mathf.Floor(from + (int)(((to - from) * (timer / duration))));

            // 増えたとき、前回よりも増えてなかったら+1
            if (to > currentNum && befCurrent >= currentNum)
            {
                currentNum = befCurrent + 1;
            }

            // 減ったとき、前回よりも減ってなかったら-1
            if (to < currentNum && befCurrent <= currentNum)
            {
                currentNum = befCurrent - 1;
            }
        }

        // Stops the animation as soon as the target is shown, even early.
        if (currentNum == to)
        {
            timer = duration;
            isEnd = true;
        }

        UpdateText();
    }

    private void UpdateText()
    {
        selfText.text = textBefore + currentNum.ToString() + textAfter;
    }
}
