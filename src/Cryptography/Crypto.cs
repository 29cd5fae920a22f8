using System;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Cryptography
{
    public enum CryptMode
    {
        Encrypt,
        Decrypt
    }

    /// <summary>
    /// The .sav format: Base64 text of the save JSON, encrypted with AES-256 in CBC mode.
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// Salts the key derivation and is also the IV.
        /// </summary>
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("tu89geji340t89u2");

        public static string Crypt(CryptMode mode, string text, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = new Rfc2898DeriveBytes(key, Salt, 1000).GetBytes(32);
                aes.IV = Salt;

                if (mode == CryptMode.Encrypt)
                {
                    var plain = Encoding.UTF8.GetBytes(text);
                    using (var encryptor = aes.CreateEncryptor())
                        return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }

                var cipher = Convert.FromBase64String(text);
                using (var decryptor = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
