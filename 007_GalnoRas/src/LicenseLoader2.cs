/*
 * Decrypts a license embedded as a manifest resource and hands the resulting text to
 * LicenseRegistry. LoadLicense reads the resource twice. The first stream feeds key and seed
 * computations, and a freshly opened second stream is decrypted by DecryptLicenseStream with a key
 * derived from PayloadBuilder's payload. ValidateLicense and LoadLicenseFromSource both set the
 * current ProductInfo2 first, because LoadLicense reads it back.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Security.Cryptography;

#pragma warning disable 1591
sealed class LicenseLoader2
{
    private static readonly string pwd1 = "LICENSE_PASSWORD_PLACEHOLDER";
    private static readonly byte[] pwd2 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    internal void LoadLicense()
    {
        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        Stream licenseStream = executingAssembly.GetManifestResourceStream("GalnoRas.Foundation.Internal.License.Aspose.Total.lic.xml");
        using (StreamReaderWrapper fs = new StreamReaderWrapper(licenseStream))
        {
            string k2 = DecodeKey(fs);
            // The product version must have the form yyyy.MM.dd; otherwise ParseExact throws and
            // no license is registered.
            DateTime maxDate = DateTime.ParseExact(ProductInfo2.GetCurrent().ProductVersion(), "yyyy.MM.dd", System.Globalization.CultureInfo.InvariantCulture);
            bool limitFlag = (DateTime.Now.AddDays(30) > maxDate);
            byte[] data = FormatRegistry.ReadAllBytes(licenseStream);
            PayloadBuffer buffer = new PayloadBuffer(data, limitFlag);
            buffer.ResetBuffer(buffer.GetLength(), limitFlag);
            int key3 = buffer.ComputeChecksum(data);
            SeedBuilder seedBuilder = new SeedBuilder(buffer, k2);
            int[] pwd = new int[data.Length];
            if (key3 % 2 == 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    pwd[i] = data[i];
                }
            }
            else
            {
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    pwd[i] = data[i];
                }
            }
            pwd = seedBuilder.BuildSeed(key3, pwd);
            FormatRegistry.CloseQuietly(fs);
        }

        // The resource is opened again so that decryption starts from a fresh stream position.
        Stream lic1 = executingAssembly.GetManifestResourceStream("GalnoRas.Foundation.Internal.License.Aspose.Total.lic.xml");
        byte[] decryptedData = DecryptLicenseStream(new StreamReaderWrapper(lic1));
        string text = Encoding.UTF8.GetString(decryptedData);
        LicenseRegistry.Register(this.CreateStream(text));
    }

    internal void LoadLicenseFromSource(ProductInfo2 licenseSource)
    {
        ProductInfo2.SetCurrent(licenseSource);
        this.LoadLicense();
    }

    public static byte[] DecryptStream(StreamReaderWrapper sm)
    {
        var text = FormatRegistry.ReadAllBytes(sm);
        using (Rijndael decryptor = Rijndael.Create())  
        { 
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(pwd1, pwd2);
            decryptor.Key = pdb.GetBytes(32);
            decryptor.IV = pdb.GetBytes(16);
            MemoryStream msDecrypt = new MemoryStream();
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor.CreateDecryptor(), CryptoStreamMode.Write);
            csDecrypt.Write(text, 0, text.Length);
            csDecrypt.Close();
            return msDecrypt.ToArray();
        }
    }

    public static byte[] DecryptLicenseStream(StreamReaderWrapper sm)
    {
        return DecryptBytes(FormatRegistry.ReadAllBytes(sm));
    }

    public static byte[] DecryptBytes(byte[] sm)
    {
        using (Rijndael decryptor = Rijndael.Create())
        {
            DocumentPayload payload = PayloadBuilder.Create();
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(payload.GetTitle(), payload.GetContent());
            // Key and IV come from one derivation stream: the IV is the 16 bytes after the 32 key
            // bytes, so the order of these two calls matters.
            decryptor.Key = pdb.GetBytes(32);
            decryptor.IV = pdb.GetBytes(16);
            MemoryStream msDecrypt = new MemoryStream();
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor.CreateDecryptor(), CryptoStreamMode.Write);
            csDecrypt.Write(sm, 0, sm.Length);
            // Closing flushes the final block and strips padding; a wrong key or damaged input
            // typically throws CryptographicException here.
            csDecrypt.Close();
            return msDecrypt.ToArray();
        }
    }

    private string DecodeKey(StreamReaderWrapper sm)
    {
        var text = FormatRegistry.ReadAllBytes(sm);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            // Each byte is XORed with 94, which undoes itself: byte 97 gives 63, and 63 gives 97
            // back.
            sb.Append((char)(text[i] ^ 94));
        }
        return sb.ToString();
    }

    private StreamReaderWrapper CreateStream(string s)
    {
        // A null string yields an empty stream instead of an exception.
        return new StreamReaderWrapper(new MemoryStream(Encoding.UTF8.GetBytes(s ?? string.Empty)));
    }

    public bool ValidateLicense(StreamReaderWrapper inputStream, ProductInfo2 licenseSource)
    {
        // The current product info is set before the null check, so it changes even when false is
        // returned.
        ProductInfo2.SetCurrent(licenseSource);
        LicenseLoader loader = new LicenseLoader();
        try
        {
            if (inputStream == null)
            {
                return false;
            }
            // We should rewind the stream here.
            inputStream.Seek(0, SeekOrigin.Begin);
            // The stream is rewound first because a caller may already have read it; the second
            // argument names the embedded blacklist resource passed to LicenseLoader.
            loader.SetLicenseFromStream(inputStream, "GalnoRas.Foundation.Internal.License.GalnoRas.License.BlackList.xml");
            // Only a status of 0 counts as valid, and only then is the embedded license loaded.
            bool limitFlag = (LicenseLoader.GetLicenseStatus() == 0);
            if (limitFlag)
            {
                this.LoadLicense();
            }
            return limitFlag;
        }
        catch (FileNotFoundException)
        {
            // Missing files and invalid operations count as invalid; any other exception reaches
            // the caller.
            return false;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }
}
#pragma warning restore 1591
