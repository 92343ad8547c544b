/*
 * Fills a row object's properties by reflection from a dictionary of header name to cell text,
 * converting each text to the property's type. Load walks every key, and SetField looks up a
 * public property with exactly that name. Columns with no matching property are ignored, and this
 * is how the row classes' private setters get their values.
 */
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// Dictionaryからフィールドを設定するクラス
/// </summary>
public class MasterBase
{
    /// <summary>
    /// パラメータから直接フィールドに設定する
    /// </summary>
    /// <param name="param">Dictionaryで受け取ったパラメータ</param>
	public void Load(Dictionary<string, string> param)
    {
        foreach (var key in param.Keys)
        {
            SetField(key, param[key]);
        }
    }

    /// <summary>
    /// publicフィールド値の設定
    /// </summary>
    /// <param name="key">変数名</param>
    /// <param name="value">値</param>
    void SetField(string key, string value)
    {
        var property = GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        if (property == null)
        {
            return;
        }

        // Empty cells for non-string properties become "0", which gives 0 for numbers and false
        // for bools; string properties keep the empty string.
        if (value == string.Empty && property.PropertyType != typeof(string))
        {
            value = "0";
        }

        if (property.PropertyType == typeof(int))
        {
            // The double, float and decimal branches parse with the invariant culture, so "1.5"
            // reads the same on every device. int.Parse here uses the current culture, and text
            // that does not parse throws out of the whole table load.
            property.SetValue(this, int.Parse(value), null);
        }
        else if (property.PropertyType == typeof(string))
        {
            property.SetValue(this, value, null);
        }
        else if (property.PropertyType == typeof(double))
        {
            property.SetValue(this, double.Parse(value, CultureInfo.InvariantCulture), null);
        }
        else if (property.PropertyType == typeof(float))
        {
            property.SetValue(this, float.Parse(value, CultureInfo.InvariantCulture), null);
        }
        else if (property.PropertyType == typeof(decimal))
        {
            property.SetValue(this, decimal.Parse(value, CultureInfo.InvariantCulture), null);
        }
        else if (property.PropertyType == typeof(bool))
        {
            // Any text except "0" is true, so "1" and "false" both give true.
            property.SetValue(this, value != "0", null);
        }
    }
}
