/*
 * Provides a static helper that returns the MD5 hash of a string's UTF-8 bytes as hexadecimal
 * text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[Serializable]
public class MD5 : MonoBehaviour
{
	public MD5 ()
	{
	}

	public void Main ()
	{
	}

	public static string MD5Sum (string strToEncrypt)
	{
		UTF8Encoding utf8Encoding = new UTF8Encoding ();
		byte[] bytes = utf8Encoding.GetBytes (strToEncrypt);
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
		byte[] hash = md5.ComputeHash (bytes);
		string hashText = "";

		for (int index = 0; index < hash.Length; index++) {
			// Each byte becomes two lowercase hex digits, so 0x0A becomes "0a", and a 16-byte hash
			// gives 32 characters.
			hashText += Convert.ToString (hash [index], 16).PadLeft (2, '0');
		}
		
		return hashText.PadLeft (32, '0');
	}
}
