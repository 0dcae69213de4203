/*
 * Derives a fixed AES key and IV from two constant phrases in the constructor. EncryptString turns
 * UTF-8 text into Base64 ciphertext, and DecryptString reverses it. DecryptString logs and returns
 * an empty string when the input cannot be decoded or decrypted.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace IxnoRia.Common
{
    /// <summary>
    /// 패스워드 암호화 / 복호화 (AES-256-CBC, 고정 키/IV, Base64).
    /// 같은 평문은 항상 같은 암호문이 되므로 users.password 와 문자열로 비교할 수 있다.
    /// </summary>
    public class EncryptDecrypt
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string KEY_PHRASE = "IxnoRia.PackingMonitor.Key";
        private const string IV_PHRASE = "IxnoRia.PackingMonitor.IV";

        private readonly byte[] key;
        private readonly byte[] iv;

        public EncryptDecrypt()
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // The 32-byte SHA-256 digest is used directly as a 256-bit AES key.
                key = sha256.ComputeHash(Encoding.UTF8.GetBytes(KEY_PHRASE));
                byte[] ivHash = sha256.ComputeHash(Encoding.UTF8.GetBytes(IV_PHRASE));
                // AES needs a 16-byte IV, so only the first 16 bytes of the 32-byte digest are
                // kept.
                iv = new byte[16];
                Array.Copy(ivHash, iv, iv.Length);
            }
        }

        public string EncryptString(string plainText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                // Null is encrypted like the empty string; with the default PKCS7 padding even
                // empty input gives one 16-byte block, which is 24 Base64 characters.
                byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(cipher);
            }
        }

        /// <summary>복호화. 복호화할 수 없는 값이면 로그를 남기고 빈 문자열을 돌려준다.</summary>
        public string DecryptString(string cipherText)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                {
                    // Malformed Base64, or ciphertext whose length or padding does not check out,
                    // throws and ends in the catch below.
                    byte[] cipher = Convert.FromBase64String(cipherText ?? "");
                    byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("복호화 에러 : {0}", ex.Message));
                return "";
            }
        }
    }
}
