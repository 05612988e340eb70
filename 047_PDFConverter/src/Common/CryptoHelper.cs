using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// AES encryption (Base64 result) and MD5 hashing (lower-case hex) of text, as the machine code uses them.
    /// </summary>
    public class CryptoHelper
    {
        private static readonly byte[] AesKey = Encoding.UTF8.GetBytes("EIOPDFQuavalior!");
        private static readonly byte[] AesIv = Encoding.UTF8.GetBytes("QuavaliorEIOPDF!");

        public string EncryptAes(string text)
        {
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(AesKey, AesIv))
            {
                byte[] data = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string MD5Encrypt(string text)
        {
            return PdfConverter.CSharpEncrypt.Md5Data(text, false);
        }
    }
}
