/*
 * Fetches an encrypted configuration from a server and exposes it as a decrypting stream. The
 * constructor only validates the setup. GetConfig, run as a Unity coroutine, posts the device
 * identifier, bundle identifier, version and a verification code, then waits for the reply. It
 * then derives a key from the hex MD5 of the password plus that same verification code and wraps
 * the base64 reply in a Rijndael decryptor. Callers poll isDone, then read config.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class InternetConfig{

	bool 					_isDone 					= false;
	Stream 					_config						= null;
	/// <summary>
	/// Missing setup values are only logged, never thrown; isSetupOk records the result, but
	/// GetConfig runs either way.
	/// </summary>
	public InternetConfig(InternetConfigSetup iData){
		iConfigSetup = iData;
		CheckSetup ();
	}

	public bool isDone{
		get { return _isDone;}
	}

	public Stream config{
		get { return _config;}
	}

	void CheckSetup(){

		if(string.IsNullOrEmpty (iConfigSetup.bundleIdentifier) ||
		   string.IsNullOrEmpty (iConfigSetup.bundleVersion) ||
		   string.IsNullOrEmpty (iConfigSetup.password) ||
		   string.IsNullOrEmpty (iConfigSetup.URL))
			Debug.LogError("ERROR: " +
			               "InternetConfigSetup data NULL or Empty value");
		else
			isSetupOk = true;

		Debug.Log (CalculateMD5Hash ("www.studio.example"));
	}

	public IEnumerator GetConfig(){
		WWWForm form = new WWWForm();
		form.AddField( "macAddress", GetMACAddress());
		form.AddField( "bundleIdentifier", iConfigSetup.bundleIdentifier);
		form.AddField( "bundleVersion", iConfigSetup.bundleVersion);
		// The verification code depends only on the device identifier and bundle identifier, so
		// the server and the key derivation below see the same value on every call from a device.
		form.AddField( "verificationCode", GetVerificationCode());

		WWW www = new WWW(iConfigSetup.URL, form);
		string encText = string.Empty;
		
		// Yielding the WWW hands control back to Unity until the request finishes.
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.error == null) {
			Debug.Log (www.text);
			encText = www.text.Trim ();
			hasError = false;
		}else {
			Debug.LogError("POST: ERROR: " + www.error);
			hasError = true;
		}
		
		// No yield separates this from the assignment of _config below, so any frame that sees
		// isDone true also sees config set.
		_isDone = true;
		
		
		// The MD5 hex string has 32 ASCII characters, so it becomes 32 bytes, which is a 256-bit
		// key.
		System.Text.Encoding byteEncoder = System.Text.Encoding.Default;
		string fullPassword = CalculateMD5Hash (iConfigSetup.password + GetVerificationCode());
		byte[] rijnKey = byteEncoder.GetBytes (fullPassword);
		_config = DecryptStringFromBase64 (encText, rijnKey);
	}

	#region helpers
	string GetVerificationCode(){
		return CalculateMD5Hash (GetMACAddress () + iConfigSetup.bundleIdentifier + "YOUR_VERIFICATION_SALT");
	}
		
	/// <summary>
	/// Returns 32 lowercase hex characters. The "x2" format pads each byte, so 0x0a becomes "0a".
	/// Non-ASCII input characters are encoded as '?' before hashing.
	/// </summary>
	string CalculateMD5Hash(string input) {
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes (input);
		byte[] hash = md5.ComputeHash (inputBytes);
		
		StringBuilder sb = new StringBuilder ();
		
		for (int i = 0; i < hash.Length; i++) {
			sb.Append (hash [i].ToString ("x2"));
		}
		
		return sb.ToString ();
	}

	/// <summary>
	/// This value is sent as macAddress and is also mixed into the verification code.
	/// </summary>
	public string GetMACAddress(){
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// Uses a 32-byte block. In ECB mode the zero IV plays no part. Nothing is decrypted until the
	/// caller reads the returned stream. Invalid base64 makes FromBase64String throw.
	/// </summary>
	Stream DecryptStringFromBase64 (string cipherText, byte[] key)
	{
		if (key == null || key.Length <= 0)       
			throw new System.ArgumentNullException("key");
		Stream decrypted;
		using (RijndaelManaged rijAlg = new RijndaelManaged())
		{
			rijAlg.BlockSize = 256;
			rijAlg.Key = key;
			rijAlg.Mode = CipherMode.ECB;
			rijAlg.Padding = PaddingMode.Zeros;
			rijAlg.IV = new byte[32];
			
			ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);
			MemoryStream msDecrypt = new MemoryStream (System.Convert.FromBase64String (cipherText));
			CryptoStream csDecrypt = new CryptoStream (msDecrypt, decryptor, CryptoStreamMode.Read);
				
			decrypted = csDecrypt;
		}
		
		return decrypted;
	}
	
	string 		strConfig = string.Empty;
	bool 		hasError = false;
	bool 		isSetupOk = false;
	InternetConfigSetup iConfigSetup;
	#endregion
}
