using System.Globalization;
using System.Numerics;
using UnityEngine;

public class BigIntegerHelper : MonoBehaviour
{
    /// <summary>
    /// BigInteger用Powメソッド
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <returns>x ^ y</returns>
	public static BigInteger Pow(BigInteger x, int y) {
		// Starting at 1 means a y of zero or less returns 1, with one multiply for each step of y.
		BigInteger ret = 1;
		for(int i = 0; i < y; ++i) {
			ret *= x;
		}

		return ret;
	}

    /// <summary>
    /// Float対応Pow
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <returns>x ^ y</returns>
	public static BigInteger PowFloat(float x, int y) {
		int n = GetSmallNumScale(x);
		// The code shifts x to a whole number by its decimal digits, raises it, then divides the
		// shift back out. For example, 1.5 gives n 1, 15^2 is 225, and 225/100 is 2 with the
		// remainder dropped.
		float value = x * Mathf.Pow(10.0f, n);
		BigInteger bValue = (int)value;
		BigInteger retValue = Pow(bValue,y);
		retValue /= Pow(10, n * y);

		return retValue;
	}

    /// <summary>
    /// 指数がFloatのバージョン
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <returns>結果</returns>
	public static BigInteger PowFloatFloat(float x, float y) {
		int n = Mathf.FloorToInt(y);
		// A y of 2.5 splits into n 2 and afterPoint 0.5.
		float afterPoint = y % 1.0f;
		BigInteger rslt = PowFloat(x, n);
		return MultipleFloat(rslt, Mathf.Pow(x, afterPoint));
	}

    /// <summary>
    /// BigIntegerに、Floatをかける
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <returns>結果</returns>
	public static BigInteger MultipleFloat(BigInteger x, float y) {
		int n = GetSmallNumScale(y);
		float value = y * Mathf.Pow(10, n);
		BigInteger y2 = (int)value;
		BigInteger result = x * y2 / Pow(10, n);
		return result;
	}

    /// <summary>
    /// 小数の桁数を調べる
    /// </summary>
    /// <param name="value">Float値</param>
    /// <returns>桁数</returns>
	public static int GetSmallNumScale(float value) {
		string input = value.ToString(CultureInfo.InvariantCulture).TrimEnd('0');
		int pointIndex = input.IndexOf('.');
		if (pointIndex == -1) {
			return 0;
		}
		return input.Substring(pointIndex + 1).Length;
	}
}
