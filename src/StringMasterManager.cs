using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文言マスタデータ管理クラス
/// </summary>
public class StringMasterManager : MonoBehaviour
{
    private const string LANG_SAVE_KEY = "LANG_SAVE_KEY";

    //解放時にインスタンスをnullにしたいため、別でメンバ変数持つ
    private static StringMasterManager _instance;

    /// <summary>
    /// Created on first access and kept across scene loads, like BgmMasterManager.
    /// </summary>
    public static StringMasterManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("StringMasterManager").AddComponent<StringMasterManager>();
                //シーンを変えても残す
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    StringMasterTable table;

    void Awake()
    {
        table = new StringMasterTable();
        table.Load();
    }

    /// <summary>
    /// The key's text in the current language, with {0}, {1} ... filled from args. An unknown key
    /// gives the key itself.
    /// </summary>
    public string Get(string key, params object[] args)
    {
        foreach (StringMaster master in table.All)
        {
            if (key == master.key)
            {
                string text = GetText(master, GetCurrentLangName());
                // TextStringReplacer passes its replaceArgs, which may be null.
                if (args == null || args.Length == 0)
                {
                    return text;
                }
                return string.Format(text, args);
            }
        }
        Debug.Log("stringKey " + key + " is not found!!!");
        return key;
    }

    /// <summary>
    /// The language the player chose, else ja on a Japanese device, else en.
    /// </summary>
    public string GetCurrentLangName()
    {
        string langName = SaveWrapper.GetString(LANG_SAVE_KEY, string.Empty);
        if (langName != string.Empty)
        {
            return langName;
        }
        return Application.systemLanguage == SystemLanguage.Japanese ? "ja" : "en";
    }

    public void SetCurrentLangName(string langName)
    {
        SaveWrapper.SetString(LANG_SAVE_KEY, langName);
    }

    /// <summary>
    /// The languages whose column the master holds (ja, en, tc, sc, ko in that order), read from
    /// the first row.
    /// </summary>
    public List<string> GetLangNameList()
    {
        List<string> langNameList = new List<string>();
        foreach (string langName in new string[] { "ja", "en", "tc", "sc", "ko" })
        {
            if (!string.IsNullOrEmpty(GetText(table.All[0], langName)))
            {
                langNameList.Add(langName);
            }
        }
        return langNameList;
    }

    private string GetText(StringMaster master, string langName)
    {
        return (string)typeof(StringMaster).GetProperty(langName).GetValue(master);
    }
}//end class
