/*
 * Returns the MD5 hash of a string's UTF-8 bytes as 32 lowercase hex characters, with
 * BitConverter's dashes removed.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class MD5Test : MonoBehaviour
{
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
       
        return System.BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", string.Empty).ToLower();
    }
}
