using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class MD5Test : MonoBehaviour
{
    public static string Md5Sum(string strToEncrypt)
    {
        // UTF8Encoding built this way writes no byte order mark.
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        byte[] hashBytes = MD5.Create().ComputeHash(bytes);
        StringBuilder hash = new StringBuilder();
        foreach (byte b in hashBytes)
        {
            hash.Append(b.ToString("x2"));
        }
        return hash.ToString();
    }
}
