using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) encryption of texts with the framework's key; cipher texts are Base64
    /// with the 16-byte IV in front. Encrypt and AES256_Decrypt are each other's inverse.
    /// </summary>
    public static class CLS_Encryption
    {
        #region "Variables"
        /// <summary>
        /// The 256-bit key: SHA-256 of the framework's name.
        /// </summary>
        static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("LORVAVEX.PROCNASA"));
        #endregion

        #region "Metodos"
        public static string Encrypt(string PlainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(PlainText ?? string.Empty);
                        cs.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text made by Encrypt. A text that is not Base64 at all holds no cipher text and
        /// gives the empty text; a cipher text that does not decrypt with the key throws.
        /// </summary>
        public static string AES256_Decrypt(string CipherText)
        {
            byte[] all;
            try
            {
                all = Convert.FromBase64String(CipherText ?? string.Empty);
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(all, 16, all.Length - 16);
                    }
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }
        #endregion
    }
}
