/*
 * Sends named events with up to four name/value parameters to GoogleAnalytics, Unity Analytics or
 * both. Each public overload refills one shared dictionary and passes it to the private SendEvent.
 * That method sends Google a slash-joined string and Unity the dictionary itself, and a failure in
 * one target is logged without stopping the other. The component is a lazily created singleton
 * kept across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    /// <summary>
    /// ALL sends to both targets, UNITY only to Analytics.CustomEvent, GOOGLE only to
    /// GoogleAnalytics.Send.
    /// </summary>
    public enum SEND_TYPE
    {
        ALL,
        UNITY,
        GOOGLE
    }

    static AnalyticsManager _instance;
    public static AnalyticsManager Instance
    {
        get
        {
            // AddComponent runs Awake at once, which already sets _instance, so the assignment
            // below stores the same component.
            if (_instance == null)
            {
                var obj = new GameObject("AnalyticsManager");
                _instance = obj.AddComponent<AnalyticsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    /// <summary>
    /// Reused by every overload, so its contents hold only until the next SendEvent call.
    /// </summary>
    Dictionary<string, object> tempDic = new Dictionary<string, object>();


    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // A later manager, such as one placed in a loaded scene, destroys its own GameObject
            // so the first one stays.
            Destroy(gameObject);
        }
    }

    public void SendEvent(string eventName, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        tempDic.Clear();
        SendEvent(eventName, tempDic, sendType);
    }

    public void SendEvent(string eventName, string paramName, object param, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        tempDic.Clear();
        // Dictionary.Add throws on a repeated parameter name; these overloads do not catch it, so
        // nothing is sent.
        tempDic.Add(paramName, param);
        SendEvent(eventName, tempDic, sendType);
    }

    public void SendEvent(string eventName, string paramName1, object param1, string paramName2, object param2, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        tempDic.Clear();
        tempDic.Add(paramName1, param1);
        tempDic.Add(paramName2, param2);
        SendEvent(eventName, tempDic, sendType);
    }
    public void SendEvent(string eventName, string paramName1, object param1, string paramName2, object param2, string paramName3, object param3, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        tempDic.Clear();
        tempDic.Add(paramName1, param1);
        tempDic.Add(paramName2, param2);
        tempDic.Add(paramName3, param3);
        SendEvent(eventName, tempDic, sendType);
    }

    public void SendEvent(string eventName, string paramName1, object param1, string paramName2, object param2, string paramName3, object param3, string paramName4, object param4, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        tempDic.Clear();
        tempDic.Add(paramName1, param1);
        tempDic.Add(paramName2, param2);
        tempDic.Add(paramName3, param3);
        tempDic.Add(paramName4, param4);
        SendEvent(eventName, tempDic, sendType);
    }


    void SendEvent(string eventName, Dictionary<string, object> eventData, SEND_TYPE sendType = SEND_TYPE.ALL)
    {
        if (sendType == SEND_TYPE.ALL || sendType == SEND_TYPE.GOOGLE)
        {
            try
            {
                // A null parameter value makes ToString throw inside the title builder; the catch
                // logs it and the Unity send still runs.
                GoogleAnalytics.Send(GetGoogleAnalyticsScreenTitle(eventName, eventData));

            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        if (sendType == SEND_TYPE.ALL || sendType == SEND_TYPE.UNITY)
        {
            try
            {
                Analytics.CustomEvent(eventName, eventData);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }


    public void SendIAPTransaction(string productId, decimal price, string currency, string receipt = null, string signature = null)
    {
        // Goes straight to Unity Analytics with no SEND_TYPE choice and no catch, so exceptions
        // reach the caller.
        Analytics.Transaction(productId, price, currency, receipt, signature);
    }


    string GetGoogleAnalyticsScreenTitle(string eventName, Dictionary<string, object> eventData)
    {
        var screenTitle = eventName;

        foreach (var data in eventData)
        {
            // Appends each pair as /key/value in the dictionary's enumeration order; event Clear
            // with level=3 gives Clear/level/3.
            screenTitle += "/" + data.Key + "/" + data.Value.ToString();
        }

        return screenTitle;
    }
}
