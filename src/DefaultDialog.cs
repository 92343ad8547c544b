/*
 * Builds and shows a dialog from a prefab loaded from Resources: a title, a body and a row of
 * buttons made from a list of titles. Callers create an instance, fill it through one of the
 * SetData forms, then call Show with a callback that gets the number of the pressed button; by
 * default the dialog destroys itself after the callback runs. Each new dialog sorts above those
 * made before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class DefaultDialog : MonoBehaviour
{
    /// <summary>
    /// Button numbers as SetData names them: Middle is the first title of the list (OK).
    /// </summary>
    public enum ButtonType
    {
        Middle = 1,
    }

    public GameObject buttonPrefab = null;
    public GameObject buttonParentObj = null;
    public Text titleText = null;
    public Text bodyText = null;
    public GameObject titleBaseImageObj = null;
    public uTweenScale utScale = null;

    /// <summary>
    /// Raised for each dialog created and never lowered, so sorting orders keep climbing: the first
    /// dialog gets 101, the second 102.
    /// </summary>
    private static int dialogCount = 0;
    private List<GameObject> buttonObjList = new List<GameObject>();
    private System.Action<int> buttonClickCallback;

    public bool isAutoHide = true;

    private static string prefabPath = "Prefab/DefaultDialog";

    public static DefaultDialog CreateInstance()
    {
        GameObject prefabObj = (GameObject)Resources.Load(prefabPath);
        GameObject instanceObj = GameObject.Instantiate(prefabObj);
        return instanceObj.GetComponent<DefaultDialog>();
    }

    public static void SimpleShow(string title, string body, System.Action callback = null)
    {
        DefaultDialog defaultDialog = CreateInstance();
        defaultDialog.SetData(title, body);
        // The button number is dropped; any button just runs the callback.
        defaultDialog.Show(delegate(int buttonIndex)
        {
            if (callback != null)
            {
                callback();
            }
        });

    }

    public static void SimpleShow(string body, System.Action callback = null)
    {
        DefaultDialog defaultDialog = CreateInstance();
        defaultDialog.SetData(body);
        defaultDialog.Show(delegate(int buttonIndex)
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    void Awake()
    {
        var canvas = GetComponent<Canvas>();
        // Each dialog's canvas renders through the main camera and sits above earlier dialogs.
        canvas.worldCamera = Camera.main;
        dialogCount++;
        canvas.sortingOrder = 100 + dialogCount;
    }

    public void SetData(string title, string body, List<string> buttonTitleList)
    {
        titleText.text = title;

        // An empty title hides the title text and its base image; an empty body hides the body
        // text.
        if (title == string.Empty)
        {
            titleText.gameObject.SetActive(false);
            titleBaseImageObj.SetActive(false);
        }
        bodyText.text = body;

        if (body == string.Empty)
        {
            bodyText.gameObject.SetActive(false);
        }

        // Buttons are made from the last title to the first, and each button's name holds its
        // number, list index + 1. For [Cancel, OK], OK is made first as button 2, then Cancel as
        // button 1, and the click handler parses the name back to that number.
        for (int i = 0; i < buttonTitleList.Count; i++)
        {
            var listIndex = buttonTitleList.Count - i - 1;
            var buttonNo = buttonTitleList.Count - i;

            var button = Instantiate(buttonPrefab);
            button.transform.SetParent(buttonParentObj.transform, false);
            button.GetComponentInChildren<Text>().text = buttonTitleList[listIndex];
            button.name = buttonNo.ToString();
            button.GetComponent<Button>().onClick.AddListener(() => OnButtonClick(int.Parse(button.name)));
            // buttonObjList keeps creation order, the reverse of the title list.
            buttonObjList.Add(button);
        }
    }

    public void SetData(string title, string body)
    {
        List<string> buttonTitleList = new List<string>();
        buttonTitleList.Add(StringMasterManager.Instance.Get("BUTTON_OK"));
        SetData(title, body, buttonTitleList);
    }

    public void SetData(string body)
    {
        SetData(string.Empty, body);
    }

    public void SetDataOkCancelDialog(string title, string body)
    {
        List<string> buttonTitleList = new List<string>();
        // Cancel reports button 1 and OK button 2.
        buttonTitleList.Add(StringMasterManager.Instance.Get("BUTTON_CANCEL"));
        buttonTitleList.Add(StringMasterManager.Instance.Get("BUTTON_OK"));
        SetData(title, body, buttonTitleList);
    }

    public void SetDataSingleButtonDialog(string title, string body, string singleButtonText)
    {
        List<string> buttonTitleList = new List<string>();
        buttonTitleList.Add(singleButtonText);
        SetData(title, body, buttonTitleList);
    }

    public void Show(System.Action<int> callback)
    {
        utScale.Play();

        // A click before Show finds no callback and only hides the dialog.
        buttonClickCallback = callback;
    }

    /// <summary>
    /// The stored callback gets the button number, then the dialog is destroyed unless isAutoHide
    /// was turned off.
    /// </summary>
    public void OnButtonClick(int buttonNo = 0)
    {
        if (buttonClickCallback != null)
        {
            buttonClickCallback(buttonNo);
        }
        if (isAutoHide)
        {
            Hide();
        }
    }

    public void Hide()
    {
        Destroy(gameObject);
    }

    private IEnumerator Delay(float sec, System.Action callback) {
        yield return new WaitForSeconds(sec);
        callback();
    }

    /// <summary>
    /// Index 0 is the last title passed to SetData; the added tween ping-pongs the button's scale
    /// between 1.02 and 1 over 0.5 seconds.
    /// </summary>
    public void SetButtonTween(int buttonIndex) {
        // Returns when the index is out of range; the tween is added to the button at the index.
        if(buttonIndex >= buttonObjList.Count) {
            return;
        }

        var button = buttonObjList[buttonIndex];

        var ut = button.AddComponent<uTweenScale>();
        ut.duration = 0.5f;
        ut.from = new Vector3(1.02f, 1.02f, 1f);
        ut.to = new Vector3(1f, 1f, 1f);
        ut.easeType = EaseType.easeInQuad;
        ut.loopStyle = LoopStyle.PingPong;

    }
}
