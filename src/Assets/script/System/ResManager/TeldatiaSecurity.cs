/*
 * Encrypts strings with DES into uppercase hex text and decrypts that text back, using a key and
 * IV held by a single shared instance. DataManager passes every stored value through Encrypt and
 * Decrypt. The Key and IV setters accept only 8-character values and otherwise restore the
 * built-in defaults.
 */
using System;

using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;


/// <summary>
/// 加密和解密的类
/// </summary>
public class TeldatiaSecurity
{
	#region Fields

    /// <summary> 密钥 </summary>
    private string _Key;

    /// <summary> 初始量 </summary>
    private string _IV;

    #endregion

    #region Constructed method

	private TeldatiaSecurity()
    {
        _Key = "KEY_HERE";
        _IV = "IV_HERE_";
    }

    private static TeldatiaSecurity _instance = new TeldatiaSecurity();
    public static TeldatiaSecurity Instance
    {
        get { return _instance; }
    }

	#endregion

    #region Properties

    /// <summary>
    /// 密钥
    /// </summary>
    public string Key
    {
        set
        {
            // ASCII gives one byte per character, and DES needs an 8-byte key and IV, so any other
            // length falls back to the default.
            _Key = value.Length == 8 ? value : "KEY_HERE";
        }
    }

    /// <summary>
    /// 初始量
    /// </summary>
    public string IV
    {
        set
        {
            _IV = value.Length == 8 ? value : "IV_HERE_";
        }
    }

    #endregion
	
	

    #region Encryption & Decryption

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="value">需要加密的信息</param>
    /// <returns></returns>
    public string Encrypt(string value)
    {
        return Encrypt(value, _Key, _IV);
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="value">需要解密的信息</param>
    /// <returns></returns>
    public string Decrypt(string value)
    {
        return Decrypt(value, _Key, _IV);
    }

    /// <summary>
    /// DES加密
    /// </summary>
    /// <param name="pToEncrypt">需要加密的信息</param>
    /// <param name="sKey">密钥</param>
    /// <param name="sIV">初始量</param>
    /// <returns></returns>
    private string Encrypt(string pToEncrypt, string sKey, string sIV)
    {
        StringBuilder ret = new StringBuilder();

        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            // Encrypt and Decrypt both use Encoding.Default, so text round-trips correctly only
            // where that default encoding is the same.
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sIV);

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock adds padding so the output fills whole 8-byte blocks. A
                    // one-character input such as "5" becomes 8 bytes, which is 16 hex characters.
                    cs.FlushFinalBlock();
                }

                foreach (byte item in ms.ToArray())
                {
                    // Each byte becomes two uppercase hex digits; for example, 10 becomes "0A".
                    ret.AppendFormat("{0:X2}", item);
                }
            }
        }

        return ret.ToString();
    }

    /// <summary>
    /// DES解密
    /// </summary>
    /// <param name="pToDecrypt">需要解密的信息</param>
    /// <param name="sKey">密钥</param>
    /// <param name="sIV">初始量</param>
    /// <returns></returns>
    private string Decrypt(string pToDecrypt, string sKey, string sIV)
    {
        using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
        {
            // Every two hex characters are parsed back into one byte, and an odd trailing
            // character is dropped. Non-hex text throws a FormatException here, outside the try
            // block below.
            byte[] inputByteArray = new byte[pToDecrypt.Length / 2];

            for (int x = 0; x < pToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }

            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sIV);

            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    try
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        cs.FlushFinalBlock();
                        return Encoding.Default.GetString(ms.ToArray());
                    }
                    catch (CryptographicException ce)
                    {
                        // A wrong key or corrupt data returns "N/A" instead of throwing.
                        return "N/A";
                    }
                }
            }
        }
    }

	/// <summary>
	/// 验证字符串是否与加密后的字符串相符
	/// </summary>
	/// <param name="EnString">加密字符串</param>
	/// <param name="FoString">原始字符串</param>
	/// <returns></returns>
	public bool ValidateString(string EnString,string FoString)
	{
		// The check decrypts EnString and compares the result with FoString, so a failed
		// decryption matches only the text "N/A".
		string newStr=Decrypt(EnString,_Key,_IV);
		if (newStr==FoString.ToString())
		{
			return true;	
		}
		else
		{
			return false ;	
		}	
	}

    #endregion
}
