/*
 * Stores and checks a per-device marker in PlayerPrefs, where the value is the MD5 hex of the key
 * joined with the device's unique identifier. A value copied from another device fails the check.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class HashToPlayerPrefs {
	
	public static bool isUniqueHashOnPlayerPrefs(string key) {
		
		if(PlayerPrefs.HasKey(key)) {
			return PlayerPrefs.GetString(key, "000") == hashString(key + SystemInfo.deviceUniqueIdentifier);
		}
		return false;
	}
	public static void saveUniqueHashOnPlayerPrefs(string key) {
		PlayerPrefs.SetString(key, hashString(key + SystemInfo.deviceUniqueIdentifier));
	}
	
	public static string hashString(string str){
		
		ASCIIEncoding encoder = new ASCIIEncoding();
		MD5CryptoServiceProvider encrypt = new MD5CryptoServiceProvider();
		byte[] buffer = encrypt.ComputeHash(encoder.GetBytes(str));
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < buffer.Length; i++)
			sb.Append(buffer[i].ToString("x2"));
		return sb.ToString();
	}
	
}
