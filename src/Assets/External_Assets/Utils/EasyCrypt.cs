using System;
using System.Text;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// The config server's transport encoding: Base64 of the UTF-8 text, each byte XOR-ed with the
    /// key's bytes in turn (an empty key leaves the bytes as they are). Bad input throws.
    /// </summary>
    public static class EasyCrypt
    {
        public static string Decrypt(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText.Trim());
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            for (int i = 0; i < data.Length && keyBytes.Length > 0; i++)
            {
                data[i] ^= keyBytes[i % keyBytes.Length];
            }
            return Encoding.UTF8.GetString(data);
        }
    }
}
