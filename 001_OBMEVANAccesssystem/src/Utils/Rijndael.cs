/*
 * Encrypts a UTF-8 string with AES under a fixed key and a fresh IV for each call, and writes the
 * IV before the cipher text so Decrypt can split it off again. Both methods go through the one
 * shared instance.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// AES encryption of short strings such as the remembered password, with the program's own key.
    /// The text is Base64 of a random IV followed by the cipher text.
    /// </summary>
    public class Rijndael
    {
        private static readonly Rijndael instance = new Rijndael();
        /// <summary>
        /// This string is 32 UTF-8 bytes, which makes the cipher AES-256. A key of any length other
        /// than 16, 24 or 32 bytes makes the Key setter throw.
        /// </summary>
        private readonly byte[] key = Encoding.UTF8.GetBytes("OBMEVAN.Access.system.Login.Key!");

        public static Rijndael Instatnce
        {
            get { return instance; }
        }

        public string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (MemoryStream ms = new MemoryStream())
            {
                aes.Key = key;
                // Aes.Create has already generated a random IV, so the first 16 bytes of the
                // output are that IV.
                ms.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block, so ms.ToArray must run
                // after this block ends. For example, 5 bytes of text pad to 16, giving 16 + 16 =
                // 32 bytes, which is 44 Base64 characters.
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // BlockSize is 128 bits, so the IV is the first 16 bytes of the data.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // A wrong key or altered text usually fails the padding check and throws
                    // CryptographicException. Input shorter than 16 bytes fails earlier, at
                    // Array.Copy.
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
