using System;
using System.Security.Cryptography;
using System.Text;

namespace Updater
{
    public static class Crypto
    {
        private const int Iterations = 10000;

        // Format openssl enc -aes-256-cbc -pbkdf2 -md sha1 -iter 10000 -a -A:
        // base64 z "Salted__", 8 bajtów soli i danych zaszyfrowanych; klucz i IV z PBKDF2-HMAC-SHA1.
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[8];
            Array.Copy(data, 8, salt, 0, 8);

            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(sharedSecret, salt, Iterations))
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(derive.GetBytes(32), derive.GetBytes(16)))
            {
                byte[] plain = decryptor.TransformFinalBlock(data, 16, data.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
