/*
 * Stores Vector3 values and bool, int, float and string arrays in PlayerPrefs by joining the
 * elements into one string under a key and splitting it again on read. Numbers and bools use a
 * pipe between elements, strings use a caller-chosen separator or a newline, and Vector3 goes
 * through the float array pair. The setters return false for an empty array or when PlayerPrefs
 * throws. Each getter has an overload that builds a default array when the key is missing.
 */
using System;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	#region Vector3

	public static bool SetVector3(string key, Vector3 vector)
	{
		return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
	}

	public static Vector3 GetVector3(string key)
	{
		var floatArray = GetFloatArray(key);
		// A stored array shorter than three, or a missing key giving an empty array, yields
		// Vector3.zero; elements beyond the third are ignored.
		if (floatArray.Length < 3) return Vector3.zero;
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	#endregion

	#region bool []

	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		// Do not store empty array
		if (boolArray.Length == 0) return false;

		var boolString = new StringBuilder();
		int i;
		// The loop stops one short so the last element is appended without a trailing pipe; for
		// {true, false} the stored text is "True|False".
		for (i = 0; i < boolArray.Length - 1; ++i)
		{
			boolString.Append(boolArray[i]).Append("|");
		}

		boolString.Append(boolArray[i]);

		try
		{
			PlayerPrefs.SetString(key, boolString.ToString());
		}
		catch (Exception e)
		{
			Debug.Log(e);
			return false;
		}

		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var splittedStringArray = PlayerPrefs.GetString(key).Split(char.Parse("|"));
			var boolArray = new bool[splittedStringArray.Length];
			for (int i = 0; i < splittedStringArray.Length; ++i)
			{
				boolArray[i] = System.Convert.ToBoolean(splittedStringArray[i]);
			}
			return boolArray;
		}
		// A missing key gives an empty array, not null.
		return new bool[0];
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// When the key exists, its stored array comes back at its own length; defaultValue and
			// defaultSize apply only to a missing key.
			return GetBoolArray(key);
		}
		var boolArray = new bool[defaultSize];
		for (int i = 0; i < defaultSize; ++i)
		{
			boolArray[i] = defaultValue;
		}
		return boolArray;
	}

	#endregion

	#region int []

	public static bool SetIntArray(string key, params int[] intArray)
	{
		// Do not store empty array
		if (intArray.Length == 0) return false;

		var intString = new StringBuilder();
		int i;
		for (i = 0; i < intArray.Length - 1; ++i)
		{
			// For {3, 5, 7} this builds "3|5|7", which GetIntArray splits back into three ints.
			intString.Append(intArray[i]).Append("|");
		}

		intString.Append(intArray[i]);

		try
		{
			PlayerPrefs.SetString(key, intString.ToString());
		}
		catch (Exception e)
		{
			Debug.Log(e);
			return false;
		}

		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var splittedStringArray = PlayerPrefs.GetString(key).Split(char.Parse("|"));
			var intArray = new int[splittedStringArray.Length];
			for (int i = 0; i < splittedStringArray.Length; ++i)
			{
				intArray[i] = System.Convert.ToInt32(splittedStringArray[i]);
			}
			return intArray;
		}
		// Unlike the bool and float getters, a missing key yields null here, so callers must check
		// before using Length.
		return null;
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		var intArray = new int[defaultSize];
		for (int i = 0; i < defaultSize; ++i)
		{
			intArray[i] = defaultValue;
		}
		return intArray;
	}

	#endregion

	#region float []

	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		// Do not store empty array
		if (floatArray.Length == 0) return false;

		var floatString = new StringBuilder();
		int i;
		for (i = 0; i < floatArray.Length - 1; ++i)
		{
			floatString.Append(floatArray[i]).Append("|");
		}

		floatString.Append(floatArray[i]);

		try
		{
			PlayerPrefs.SetString(key, floatString.ToString());
		}
		catch (Exception e)
		{
			Debug.Log(e);
			return false;
		}

		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var splittedStringArray = PlayerPrefs.GetString(key).Split(char.Parse("|"));
			var floatArray = new float[splittedStringArray.Length];
			for (int i = 0; i < splittedStringArray.Length; ++i)
			{
				// Append and Convert.ToSingle both go through the current culture's number format,
				// so stored text reads back as written while that culture stays the same.
				floatArray[i] = System.Convert.ToSingle(splittedStringArray[i]);
			}
			return floatArray;
		}
		return new float[0];
	}

	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetFloatArray(key);
		}
		var floatArray = new float[defaultSize];
		for (int i = 0; i < defaultSize; ++i)
		{
			floatArray[i] = defaultValue;
		}
		return floatArray;
	}

	#endregion

	#region string []

	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		// Do not store empty array
		if (stringArray.Length == 0) return false;

		try
		{
			// An element that contains the separator is split into several elements when read
			// back, and string.Join writes null elements as empty text.
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (Exception e)
		{
			Debug.Log(e);
			return false;
		}

		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray)
	{
		if (!SetStringArray(key, char.Parse("\n"), stringArray)) return false;
		return true;
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// A missing key gives null here, while the overloads with a default build an array of
			// defaultSize copies of defaultValue.
			return PlayerPrefs.GetString(key).Split(separator);
		}

		return null;
	}

	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(char.Parse("\n"));
		}

		return null;
	}

	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}

		var stringArray = new string[defaultSize];
		for (int i = 0; i < defaultSize; ++i)
		{
			stringArray[i] = defaultValue;
		}
		return stringArray;
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, char.Parse("\n"), defaultValue, defaultSize);
	}

	#endregion
}
