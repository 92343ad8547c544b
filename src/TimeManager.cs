/*
 * Tracks the first and most recent save times through SaveWrapper date keys and reports the
 * seconds elapsed since each. Start makes sure the first date exists, storing the current time on
 * a first run; reset stamps both dates with now.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

    private string lastSaveDateSaveKey = "lastSaveDate";
    private string firstSaveDateSaveKey = "firstSaveDate";
    void Start () {
        _getFirstSaveDate();
	}
    public void updateLastSaveDateString() {
        var dt = System.DateTime.Now;
        SaveWrapper.SetDate(lastSaveDateSaveKey, dt);
    }
    private void _updateFirstSaveDateString() {
        var dt = System.DateTime.Now;
        SaveWrapper.SetDate(firstSaveDateSaveKey, dt);
    }
    /// <summary>
    /// Example: a last date 120 seconds before now returns 120.0.
    /// </summary>
    public double getPassedSecFromLastSaveDate() {
        var dtNow = System.DateTime.Now;
        var dtLast = _getLastSaveDate();
        System.TimeSpan ts = dtNow - dtLast;

        return ts.TotalSeconds;
    }
    public double getPassedSecFromFirstSaveDate() {
        var dtNow = System.DateTime.Now;
        var dtFirst = _getFirstSaveDate();
        System.TimeSpan ts = dtNow - dtFirst;
        return ts.TotalSeconds;
    }

    /// <summary>
    /// A missing key is stamped with now and the recursive call then finds it, so the first call on
    /// a fresh install returns the current time.
    /// </summary>
    System.DateTime _getLastSaveDate() {
        if (SaveWrapper.HasKey(lastSaveDateSaveKey)) {
            return SaveWrapper.GetDate(lastSaveDateSaveKey, true);
        } else {
            SaveWrapper.SetDateNow(lastSaveDateSaveKey);
            return _getLastSaveDate();
        }
    }
    System.DateTime _getFirstSaveDate() {
        if (SaveWrapper.HasKey(firstSaveDateSaveKey)) {
            return SaveWrapper.GetDate(firstSaveDateSaveKey, true);
        } else {
            SaveWrapper.SetDateNow(firstSaveDateSaveKey);
            return _getFirstSaveDate();
        }
    }
    public void reset() {
        _updateFirstSaveDateString();
        updateLastSaveDateString();
    }
    public System.DateTime getFirstSaveDate() {
        return _getFirstSaveDate();
    }
}
