using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZenraNor
{
    /// <summary>
    /// Encrypts the values kept in the registry (AES-256, key derived with PBKDF2 from the given key,
    /// and for the dated form the yyyyMMdd date too; a random IV leads the Base64 text).
    /// The one-argument forms use the framework's own key.
    /// </summary>
    internal static class Encryption
    {
        private const string DefaultKey = "Evlavel.KHFramework";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("Evlavel.KHFramework.Salt");

        public static string Encrypt(string sPlain)
        {
            return EncryptWith(sPlain, DefaultKey);
        }

        public static string Encrypt(string sPlain, string sKey, string sDate)
        {
            return EncryptWith(sPlain, sKey + "|" + sDate);
        }

        public static string Decrypt(string sEncrypted)
        {
            return DecryptWith(sEncrypted, DefaultKey);
        }

        private static string EncryptWith(string sPlain, string sPassword)
        {
            using (Aes oAes = CreateAes(sPassword))
            {
                oAes.GenerateIV();
                using (var oOut = new MemoryStream())
                {
                    oOut.Write(oAes.IV, 0, oAes.IV.Length);
                    using (var oCrypto = new CryptoStream(oOut, oAes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] aPlain = Encoding.UTF8.GetBytes(sPlain ?? string.Empty);
                        oCrypto.Write(aPlain, 0, aPlain.Length);
                    }
                    return Convert.ToBase64String(oOut.ToArray());
                }
            }
        }

        private static string DecryptWith(string sEncrypted, string sPassword)
        {
            byte[] aAll = Convert.FromBase64String(sEncrypted);
            using (Aes oAes = CreateAes(sPassword))
            {
                byte[] aIV = new byte[16];
                Array.Copy(aAll, aIV, 16);
                oAes.IV = aIV;
                using (var oIn = new MemoryStream(aAll, 16, aAll.Length - 16))
                using (var oCrypto = new CryptoStream(oIn, oAes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var oReader = new StreamReader(oCrypto, Encoding.UTF8))
                    return oReader.ReadToEnd();
            }
        }

        private static Aes CreateAes(string sPassword)
        {
            Aes oAes = Aes.Create();
            using (var oDerive = new Rfc2898DeriveBytes(sPassword, Salt, 10000))
                oAes.Key = oDerive.GetBytes(32);
            return oAes;
        }
    }
}
