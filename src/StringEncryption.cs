/*
 * Static string helpers: DES encryption to Base64 and back, using Keys as the IV, plus MD5 hex
 * digests in 32- and 16-character forms. Both DES methods catch every exception and return their
 * input unchanged.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class StringEncryption  
{
	/// <summary>
	/// Both directions use this IV, so changing it stops existing ciphertext from decrypting.
	/// </summary>
	private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; 
	
    public static string EncryptDES(string encryptString, string encryptKey)
	{ 
	    try
	    {
			// Only the first 8 characters of the key are used; a shorter key makes Substring
			// throw, so the plaintext comes back.
			byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
			byte[] rgbIV = Keys;
			
			byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString); 
			
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider(); 
			
			MemoryStream mStream = new MemoryStream(); 
			CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write); 
			cStream.Write(inputByteArray, 0, inputByteArray.Length); 
			cStream.FlushFinalBlock(); 
			cStream.Close(); 
			
			return Convert.ToBase64String(mStream.ToArray()); 
		}
		catch
		{ 
			return encryptString;
		} 
	} 
	
	/// <summary> 
	/// DES解密字符串 
	/// </summary> 
	/// <param name="decryptString">待解密的字符串</param> 
	/// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param> 
	/// <returns>解密成功返回解密后的字符串，失败返源串</returns> 
	public static string DecryptDES(string decryptString, string decryptKey)
	{ 
		try
		{
			// The whole key is converted here, so it must already be exactly the 8 characters used
			// for encryption. Input that is not valid Base64 also returns unchanged.
			byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
			byte[] rgbIV = Keys;
			byte[] inputByteArray = Convert.FromBase64String(decryptString);
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider(); 
			
			MemoryStream mStream = new MemoryStream(); 
			CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write); 
			cStream.Write(inputByteArray, 0, inputByteArray.Length); 
			cStream.FlushFinalBlock(); 
			cStream.Close(); 
			return Encoding.UTF8.GetString(mStream.ToArray()); 
		} catch {
			return decryptString; 
		} 
	}
    #region 32位的MD5加密算法，第二个参数是编码方式
    /// <summary>
    /// 32位的MD5加密算法，第二个参数是编码方式
    /// </summary>
    public static string GetMD5_32(string s, string _input_charset)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
        StringBuilder sb = new StringBuilder(32);
        for (int i = 0; i < t.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, so 10 becomes 0a.
            sb.Append(t[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }
	
	public static string GetMd5_16(string ConvertString)
	{
	    MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		// Keeps hash bytes 4 to 11 as uppercase hex, from the platform default encoding, and
		// strips the dashes.
		string t = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)),4,8);
		t = t.Replace("-",string.Empty);
		return t;
	}
    #endregion
}
