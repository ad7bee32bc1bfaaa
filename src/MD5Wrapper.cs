/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as a lowercase hex string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

[NotConvertedAttribute]
[NotRenamedAttribute]
public static class MD5Wrapper
{

	[NotRenamedAttribute]
	public static string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		 
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two hex digits, e.g. 10 becomes 0a, so the 16-byte digest yields
			// 32 characters.
			hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}
}
