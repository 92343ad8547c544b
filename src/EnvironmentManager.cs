/*
 * Puts bought tank creatures into the scene and remembers them. Start re-creates each saved id in
 * saved order. AddNewEnvironment creates one and appends its id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 水槽の生き物（環境オブジェクト）を管理する。
/// </summary>
public class EnvironmentManager : SingletonMonoBehaviour<EnvironmentManager> {

	private const string ENVIRONMENT_ID_LIST_SAVE_KEY = "ENVIRONMENT_ID_LIST_SAVE_KEY";

	void Start () {
		foreach (int environmentId in SaveWrapper.GetIntList (ENVIRONMENT_ID_LIST_SAVE_KEY)) {
			this.CreateEnvironmentObj (environmentId);
		}
	}

	/// <summary>
	/// 購入した生き物を水槽に出して保存する。
	/// </summary>
	public void AddNewEnvironment (int environmentId) {
		this.CreateEnvironmentObj (environmentId);
		List<int> environmentIdList = SaveWrapper.GetIntList (ENVIRONMENT_ID_LIST_SAVE_KEY);
		// Ids are appended without a duplicate check, so buying one creature twice saves and shows
		// two.
		environmentIdList.Add (environmentId);
		SaveWrapper.SetIntList (ENVIRONMENT_ID_LIST_SAVE_KEY, environmentIdList);
	}

	private void CreateEnvironmentObj (int environmentId) {
		EnvironmentMaster master = EnvironmentMasterManager.Instance.Get (environmentId);
		// The master's prefab is a Resources path, such as the Prefab/Environment paths ShopViews
		// registers.
		Instantiate (Resources.Load<GameObject> (master.prefab));
	}
}
