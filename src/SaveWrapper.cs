/*
 * Wraps ES2 storage with typed getters and setters for bools, ints, floats, strings, BigIntegers,
 * dates, lists and binary-serialized objects, storing each key as its own entry under FOLDER_PATH.
 * Most getters check an in-memory dictionary for their type first, load from ES2 on a miss and
 * cache the result, while most setters update that cache along with the write. A load that throws
 * deletes the entry, reports it through SendBrokenDataLog and returns a default. SetInt and
 * SetClass can defer their write by LAZY_SECOND through a coroutine on the singleton instance, and
 * lazyActionDict keeps at most one pending write per path.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Numerics;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


public class SaveWrapper : SingletonMonoBehaviour<SaveWrapper> {
	/// <summary>
	/// Per-type caches keyed by the caller's key without FOLDER_PATH; DeleteKey and DeleteAll empty
	/// all of them at once.
	/// </summary>
	private static Dictionary<string, bool> boolDic = new Dictionary<string, bool>();
	private static Dictionary<string, int> intDic = new Dictionary<string, int>();
	private static Dictionary<string, float> floatDic = new Dictionary<string, float>();
	private static Dictionary<string, string> stringDic = new Dictionary<string, string>();
	private static Dictionary<string, BigInteger> bigIntDic = new Dictionary<string, BigInteger>();
	private static Dictionary<string, System.DateTime> dateTimeDic = new Dictionary<string, System.DateTime>();
	private static Dictionary<string, List<string>> stringListDic = new Dictionary<string, List<string>>();
	private static Dictionary<string, List<int>> intListDic = new Dictionary<string, List<int>>();
	/// <summary>
	/// Holds objects set through SetClass or deserialized by GetClass; unlike the typed caches,
	/// DeleteKey removes only the matching key from it.
	/// </summary>
	private static Dictionary<string, object> classHash = new Dictionary<string, object>();
	public const string FOLDER_PATH = "es2/";

	/// <summary>
	/// Delay in seconds before a lazy SetInt or SetClass write reaches ES2.
	/// </summary>
	private const float LAZY_SECOND = 3f;
	private static System.TimeSpan passedTime = new TimeSpan();

	/// <summary>
	/// Checks only storage, not the caches, so a value so far held only in intDic or classHash with
	/// its lazy write still pending reports false. Example: key "coins" is checked as "es2/coins".
	/// </summary>
	public static bool HasKey(string key) {
        return ES2.Exists(FOLDER_PATH + key);
    }

	/// <summary>
	/// A missing key returns false without caching, so each later call checks storage again; a
	/// found value is cached and later reads skip ES2.
	/// </summary>
	public static bool GetBool(string key)   {
		bool val = false;
		if (boolDic.TryGetValue(key, out val))		{
			return val;
		}
		if (HasKey(key))		{
			try {
				val = ES2.Load<bool>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return false;
			}
			boolDic.Add(key, val);
			return val;
		}
		return false;
	}

	public static void SetBool(string key, bool value)  {
		ES2.Save(value, FOLDER_PATH + key);
       boolDic[key] = value;
	}

	/// <summary>
	/// Reads through the cache, so a toggle costs one ES2 write; a missing key becomes true.
	/// </summary>
	public static void ToggleBool(string key)  {
		bool val = !GetBool(key);
		SetBool(key, val);
	}

	public static int GetInt(string key, int defaultValue = 0)  {
		int val = defaultValue;
		// TryGetValue overwrites val with 0 on a miss, which is why the fallbacks return
		// defaultValue rather than val.
		if (intDic.TryGetValue(key, out val))  {
			return val;
		}
		if (HasKey(key))   {
			try  {
				val = ES2.Load<int>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return defaultValue;
			}
			intDic.Add(key, val);
			return val;
		}
		return defaultValue;
	}

	public static void SetInt(string key, int value, bool lazy = false)  {
		// The cache is updated before any write so reads see the new value at once, even when the
		// storage write is deferred.
		intDic[key] = value;
		var prefKey = FOLDER_PATH + key;
		if (lazy) {
			// While a deferred write is pending for this path, further lazy calls only update the
			// cache; the coroutine reads the value back with GetInt when it fires, so the last
			// value set within the window is saved. Example: lazy sets of 1, 2 and 3 within three
			// seconds save 3 once.
			if (lazyActionDict.ContainsKey(prefKey)) {
				return;
			}
			lazyActionDict[prefKey] = Instance.StartCoroutine(Instance.lazyAction(LAZY_SECOND, ()=>{
				ES2.Save(SaveWrapper.GetInt(key), prefKey);
				lazyActionDict.Remove(prefKey);
			}));

			return;
		}

		ES2.Save<int>(value, prefKey);
		// Clearing the entry lets the next lazy call schedule a new coroutine.
		if (lazyActionDict.ContainsKey(prefKey)) {
			lazyActionDict.Remove(prefKey);
		}
	}

	public static void IncrementInt(string key)  {
		AttachInt(key, 1);
	}

	public static void DecrementInt(string key)  {
		DetachInt(key, 1);
	}

	/// <summary>
	/// Uses the non-lazy SetInt, so each call writes to storage immediately. Example: with 5
	/// stored, AttachInt(key, 3) caches and saves 8; a missing key counts as 0.
	/// </summary>
	public static void AttachInt(string key, int value)  {
		int tempInt = GetInt(key) + value;
		SetInt(key, tempInt);
	}

	public static void DetachInt(string key, int value)  {
		int tempInt = GetInt(key) - value;
		SetInt(key, tempInt);
	}
	
	/// <summary>
	/// Stored as a decimal string through GetString and SetString, so the same key also lands in
	/// stringDic; a missing key parses the default "0" and caches zero.
	/// </summary>
	public static BigInteger GetBigInteger(string key) {
		BigInteger bigint = 0;
		if (bigIntDic.TryGetValue(key, out bigint)) {
			return bigint;
		}

		try {
			// Example: stored text "12345" parses to 12345; non-numeric text makes Parse throw and
			// the entry is deleted.
			bigint = BigInteger.Parse(GetString(key, "0"));
		} catch(Exception e) {
			// Delete broken save data.
			DeleteKey(key);
			SendBrokenDataLog(key);
			return 0;
		}
		bigIntDic.Add(key, bigint);
		return bigint;
	}

	public static void SetBigInteger(string key, BigInteger value) {
		SetString(key, value.ToString());
		bigIntDic[key] = value;
	}

	public static float GetFloat(string key, float defaultValue = 0f) {
		float val = defaultValue;
		if (floatDic.TryGetValue(key, out val)) {
			return val;
		}
		if (HasKey(key))   {
			try {
				val = ES2.Load<float>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return defaultValue;
			}
			floatDic.Add(key, val);
			return val;
		}
		return defaultValue;
	}

	public static void SetFloat(string key, float value)   {
		ES2.Save(value, FOLDER_PATH + key);
		floatDic[key] = value;
	}

	public static string GetString(string key, string defaultValue = "")   {
		string val = defaultValue;
		if (stringDic.TryGetValue(key, out val))  {
			return val;
		}
		if (HasKey(key))   {
			try  {
				// Logs only on a storage load, not on cache hits.
				Debug.Log("[SaveWrapper]getString key:"+key);
				val = ES2.Load<string>(FOLDER_PATH + key);
			} catch (Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return defaultValue;
			}
			stringDic.Add(key, val);
			return val;
		}
		return defaultValue;
	}

	public static void SetString(string key, string value)  {
		ES2.Save(value, FOLDER_PATH + key);
		stringDic[key] = value;
	}

	/// <summary>
	/// Never returns without storing a value: a missing key is first written as DateTime.Now when
	/// isDefaultNow is true, otherwise as DateTime.MinValue, and the final call then returns it.
	/// </summary>
	public static System.DateTime GetDate(string key, bool isDefaultNow = false)  {
		System.DateTime time = new System.DateTime();
		if (dateTimeDic.TryGetValue(key, out time)) {
            return time;
		}

		if (HasKey(key))  {
			try {
				time = ES2.Load<System.DateTime>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				// After DeleteKey the key no longer exists, so this retry takes the missing-key
				// branch and writes a fresh default instead of loading again.
				return GetDate(key, isDefaultNow);
			}
			dateTimeDic.Add(key, time);
			return time;
		}
		if (isDefaultNow) {
			SetDateNow(key);
		} else {
			ResetDate(key);
		}
		// SetDate has just filled dateTimeDic, so this call returns from the cache.
		return GetDate(key);
	}

	public static void SetDate(string key, System.DateTime value)	{
		ES2.Save(value, FOLDER_PATH + key);
		dateTimeDic[key] = value;
	}

	public static void ResetDate(string key) {
		SetDate(key, System.DateTime.MinValue);
	}

	public static void SetDateNow(string key) {
		SetDate(key, System.DateTime.Now);
	}

	public static double GetPassedSec(string key, bool isDefaultNow = false) {
		// Example: a date stored 90 seconds ago gives 90.0; a missing key with isDefaultNow false
		// is stored as MinValue, giving a very large count.
		passedTime = System.DateTime.Now - GetDate(key, isDefaultNow);
		return passedTime.TotalSeconds;
	}

	/// <summary>
	/// Generic lists are not cached: GetList loads from ES2 on every call and returns a new list
	/// each time.
	/// </summary>
	public static void SetList<T>(List<T> list, string key)	{
		ES2.Save(list, FOLDER_PATH + key);
	}

	public static List<T> GetList<T>(string key)	{
		if (HasKey(key))
		{
			List<T> tempList = new List<T>();
			try {
				tempList = ES2.LoadList<T>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return new List<T>();
			}
			return tempList;
		}
		return new List<T>();
	}

    public static List<string> GetStringList(string key) {
		List<string> val;
		// The cached list is the same instance callers receive, so changing it changes what later
		// reads return without saving it.
		if (stringListDic.TryGetValue(key, out val)) {
			return val;
		}
		
		if (HasKey(key)) {
			try {
				val = ES2.LoadList<string>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return new List<string>();
			}
			stringListDic.Add(key, val);
			return val;
		}
		return new List<string>();
	}

	public static void SetStringList(string key, List<string> list) {
		ES2.Save(list, FOLDER_PATH + key);
		// Caches the caller's list object itself, not a copy.
		stringListDic[key] = list;
	}

	public static List<int> GetIntList(string key) {
		List<int> val;
		if (intListDic.TryGetValue(key, out val)) {
			return val;
		}

		if (HasKey(key)) {
			try {
				val = ES2.LoadList<int>(FOLDER_PATH + key);
			} catch(Exception e) {
				DeleteKey(key);
				SendBrokenDataLog(key);
				return new List<int>();
			}
			intListDic.Add(key, val);
			return val;
		}
		return new List<int>();
	}

	public static void SetIntList(string key, List<int> list) {
		ES2.Save(list, FOLDER_PATH + key);
		intListDic[key] = list;
	}

	/// <summary>
	/// Maps each path to its pending deferred-write coroutine; SetInt keys it by FOLDER_PATH plus
	/// key, SetClass by the bare key.
	/// </summary>
	static Dictionary<string, Coroutine> lazyActionDict = new Dictionary<string, Coroutine>();

	/// <summary>
	/// Runs on the singleton Instance, so a deferred write needs that object to stay alive and
	/// active until the delay ends.
	/// </summary>
	IEnumerator lazyAction(float waitTime, System.Action action) {
		yield return new WaitForSeconds(waitTime);
		action();
	}

	public static void SetClass<T>(string prefKey, T serializableObject, bool lazy = false) {
		// The object goes into classHash first, so GetClass returns it at once even before any
		// write; a lazy call only schedules SetClassToES2, which serializes whatever classHash
		// holds when it fires.
		classHash[prefKey] = serializableObject;

		if (lazy) {
			if (lazyActionDict.ContainsKey(prefKey)) {
				return;
			}
			lazyActionDict[prefKey] = Instance.StartCoroutine(Instance.lazyAction(LAZY_SECOND, ()=>{
				SetClassToES2<T>(prefKey);
				lazyActionDict.Remove(prefKey);
			}));

			return;
		}

		SetClassToES2<T>(prefKey);
		if (lazyActionDict.ContainsKey(prefKey)) {
			lazyActionDict.Remove(prefKey);
		}
	}

	/// <summary>
	/// Serializes the cached object with BinaryFormatter, encodes the bytes as Base64 and stores
	/// that text through SetString, so T must be marked serializable for Serialize to succeed.
	/// </summary>
	static void SetClassToES2<T>(string prefKey) {
		Debug.Log("[SaveWrapper]SetClassToES2 preKey:"+prefKey+" called");
		var obj = GetClass<T>(prefKey);
		Debug.Log(obj);

		MemoryStream ms = new MemoryStream(); 
		BinaryFormatter bf = new BinaryFormatter(); 
		bf.Serialize(ms, obj); 
		string data = Convert.ToBase64String(ms.ToArray());
		SaveWrapper.SetString(prefKey, data); 
	}

	/// <summary>
	/// Reads the Base64 text, decodes it, deserializes it to T and caches the object; bad Base64 or
	/// a payload that is not a T deletes the key and returns default(T).
	/// </summary>
	public static T GetClass<T>(string prefKey)	{
		object val;
		if (classHash.TryGetValue(prefKey, out val)) {
			return (T)val;
		}

		if (!HasKey(prefKey)) {
			Debug.Log("[SaveWrapper]prefKey:"+prefKey+": not has key, return default");
			return default(T);
		}

		BinaryFormatter bf = new BinaryFormatter(); 
		var data = GetString (prefKey, string.Empty); 
		try {
			MemoryStream ms = new MemoryStream (Convert.FromBase64String (data)); 
			var obj = (T)bf.Deserialize (ms);
			classHash.Add (prefKey, obj);
			return obj;
		} catch(Exception e) {
			DeleteKey(prefKey);
			SendBrokenDataLog(prefKey);
			return default(T);
		}
	}

	public static void DeleteKey(string key)
	{
		ES2.Delete(FOLDER_PATH + key);
		// Clears every typed cache, not only this key's, so other keys reload from storage on
		// their next read; only this key leaves classHash.
		ClearAllDic();
		if (classHash.ContainsKey(key))
		{
			classHash.Remove(key);
		}
	}

	public static void DeleteAll()
	{
		// Deletes each file ES2 lists under FOLDER_PATH, then empties every cache including
		// classHash.
		string[] files = ES2.GetFiles(FOLDER_PATH);
		foreach (string file in files) {
			ES2.Delete(FOLDER_PATH + file);
		}
		ClearAllDic();
		classHash.Clear();
	}

	static void ClearAllDic() {
		boolDic.Clear();
		intDic.Clear();
		floatDic.Clear();
		bigIntDic.Clear();
		stringDic.Clear();
		dateTimeDic.Clear();
		stringListDic.Clear();
		intListDic.Clear();
	}

	public static void Save()	{
	}

	static void SendBrokenDataLog(string key) {
		// Reports a corrupt entry as a "DataBroken" analytics event carrying the key and the user
		// id.
		AnalyticsManager.Instance.SendEvent("DataBroken", "key", key, "user_id", GlobalSaveDataManager.GetUserId(), AnalyticsManager.SEND_TYPE.GOOGLE);
	}
}
