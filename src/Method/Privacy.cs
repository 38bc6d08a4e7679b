/*
 * DES-encrypts UTF-8 text to base64 and back. The first eight UTF-8 bytes of the key serve as both
 * the key and the IV. Transform builds the encryptor or decryptor and processes the whole buffer
 * as one final block.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RennoNo.Method
{
    /// <summary>
    /// DES加解密，密钥取key的前8个字节，密文为base64
    /// </summary>
    public class Privacy
    {
        public static string DESEncrypt(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            // Unlike decryption, nothing is caught here, so a bad key raises an exception to the
            // caller.
            return Convert.ToBase64String(Transform(data, key, true));
        }

        /// <summary>
        /// 不是该密钥的密文时返回""
        /// </summary>
        public static string DESDecrypt(string text, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(Transform(data, key, false));
            }
            catch
            {
                // Invalid base64, a key too short to copy, or a failed decryption all come back as
                // "" instead of an exception.
                return "";
            }
        }

        private static byte[] Transform(byte[] data, string key, bool encrypt)
        {
            byte[] keyBytes = new byte[8];
            // A key shorter than eight UTF-8 bytes makes this copy throw. Bytes past the eighth
            // are ignored.
            Array.Copy(Encoding.UTF8.GetBytes(key), keyBytes, 8);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform transform = encrypt ? des.CreateEncryptor(keyBytes, keyBytes) : des.CreateDecryptor(keyBytes, keyBytes))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
