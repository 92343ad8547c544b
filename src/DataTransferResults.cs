/*
 * Plain field holders that LitJson fills by matching JSON keys to field names; type stays empty
 * when its key is absent.
 */
using UnityEngine;
using System;


[Serializable]
public class DataTransferAddResult {
	public string title;
	public string text;
	public string code;
}

[Serializable]
public class DataTransferGetResult {
	public string type = string.Empty;
	public string date_text;
	public string name;
}
