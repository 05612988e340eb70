using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Reads an embedded assembly resource and decrypts it with Rijndael, using a key and IV derived by
/// Rfc2898DeriveBytes. The resulting UTF-8 text is passed as a stream to
/// LicenseApplier.ApplyAllLicenses. ApplyLicense and ValidateLicense both set the current
/// ProductInfo first, which LoadProtectedResource needs in order to parse a date. ValidateLicense
/// loads the resource only when running the supplied license leaves the invoker's revision at 0.
/// DecryptResource derives its key from the static Password and Salt, while DecryptBytes derives it
/// from the text and data returned by eg.cqb.
/// </summary>
internal sealed class ProtectedResourceLoader {
    static readonly string Password = ResourceStrings.bap(-1934667347);
    static readonly byte[] Salt = new byte[16];

    internal void LoadProtectedResource() {
        byte[] bytes;
        int i, j;
        int[] values;
        ReadOnlyStreamWrapper wrapper;
        Assembly assembly = Assembly.GetExecutingAssembly();
        Stream resourceStream = assembly.GetManifestResourceStream(ResourceStrings.bap(-1934667402));
        using (wrapper = new ReadOnlyStreamWrapper(resourceStream)) {
            bool nearExpiry;
            int size;
            string text;
            DateTime date;
            un transformer;
            text = XorDecode(wrapper);
            // The current product's ProductName is parsed as a date with an exact format and
            // invariant culture; a value that does not match the format throws FormatException
            // here.
            date = DateTime.ParseExact(ProductInfo.GetCurrent().ProductName(), ResourceStrings.bap(-1934660465), System.Globalization.CultureInfo.InvariantCulture);
            // True once that date is less than 30 days ahead of now, including dates already past.
            nearExpiry = DateTime.Now.AddDays(30) > date;
            bytes = StreamUtil.cqe(resourceStream);
            SignatureBuffer buffer = new SignatureBuffer(bytes, nearExpiry);
            buffer.Initialize(buffer.GetLength(), nearExpiry);
            size = buffer.ComputeSize(bytes);
            transformer = new un(buffer, text);
            values = new int[bytes.Length];
            // Both branches copy every byte into values; only the direction of traversal depends
            // on whether size is even.
            if (size % 2 == 0) {
                for (i = 0; i < bytes.Length; i++) {
                    values[i] = bytes[i];
                }
            } else {
                for (j = bytes.Length - 1; j >= 0; j--) {
                    values[j] = bytes[j];
                }
            }

            values = transformer.cgo(size, values);
            StreamUtil.aiy(wrapper);
        }

        // A new manifest resource stream is opened for decryption rather than reusing
        // resourceStream, which the block above has already read from.
        byte[] decrypted = DecryptResourceBytes(new ReadOnlyStreamWrapper(assembly.GetManifestResourceStream(ResourceStrings.bap(-1934667402))));
        string content = Encoding.UTF8.GetString(decrypted);
        LicenseApplier.ApplyAllLicenses(this.CreateStream(content));
    }

    internal void ApplyLicense(ProductInfo product) {
        ProductInfo.SetCurrent(product);
        // Setting the product first matters because LoadProtectedResource reads
        // ProductInfo.GetCurrent to parse its date.
        this.LoadProtectedResource();
    }

    public static byte[] DecryptResource(ReadOnlyStreamWrapper source) {
        byte[] data = StreamUtil.cqe(source);
        using (var algorithm = Rijndael.Create()) {
            // Derived bytes form one continuing sequence: the first 32 become the 256-bit key and
            // the next 16 the 128-bit IV, so swapping the two calls would change both.
            Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Password, Salt);
            algorithm.Key = derive.GetBytes(32);
            algorithm.IV = derive.GetBytes(16);
            MemoryStream output = new MemoryStream();
            CryptoStream crypto = new CryptoStream(output, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
            crypto.Write(data, 0, data.Length);
            // Closing the CryptoStream flushes the final block and strips padding; ToArray still
            // works after the MemoryStream has been closed by this call.
            crypto.Close();
            return output.ToArray();
        }
    }

    public static byte[] DecryptResourceBytes(ReadOnlyStreamWrapper source) {
        return DecryptBytes(StreamUtil.cqe(source));
    }

    public static byte[] DecryptBytes(byte[] data) {
        using (System.Security.Cryptography.Rijndael algorithm = System.Security.Cryptography.Rijndael.Create()) {
            MetadataHolder holder = eg.cqb();
            System.Security.Cryptography.Rfc2898DeriveBytes derive = new System.Security.Cryptography.Rfc2898DeriveBytes(holder.GetText(), holder.GetData());
            // Same ordering as in DecryptResource: 32 key bytes, then 16 IV bytes from the same
            // derivation.
            algorithm.Key = derive.GetBytes(32);
            algorithm.IV = derive.GetBytes(16);
            System.IO.MemoryStream output = new System.IO.MemoryStream();
            System.Security.Cryptography.CryptoStream crypto = new System.Security.Cryptography.CryptoStream(output, algorithm.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            crypto.Write(data, 0, data.Length);
            crypto.Close();
            return output.ToArray();
        }
    }

    string XorDecode(ReadOnlyStreamWrapper source) {
        byte[] data = StreamUtil.cqe(source);
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < data.Length; i++) {
            // Each byte is XORed with 94 and cast to a char, so bytes map one-to-one to characters
            // 0 to 255. For example, byte 94 becomes char 0 and byte 0 becomes char 94.
            builder.Append((char)(data[i] ^ 94));
        }

        return builder.ToString();
    }

    ReadOnlyStreamWrapper CreateStream(string text) {
        // A null text produces an empty stream instead of throwing.
        return new ReadOnlyStreamWrapper(new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty)));
    }

    public bool ValidateLicense(ReadOnlyStreamWrapper license, ProductInfo product) {
        ProductInfo.SetCurrent(product);
        ReflectiveInvoker invoker = new ReflectiveInvoker();
        try {
            // A null license returns false, but only after the product has already been set as
            // current.
            if (license == null) {
                return false;
            }

            // Rewinds so the license is read from its start even if the caller has already read
            // from it.
            license.Seek(0, SeekOrigin.Begin);
            invoker.RunFromStream(license, new string[2] { ResourceStrings.bap(-1934667465), ResourceStrings.bap(-1934666013) });
            // Only a revision of exactly 0 counts as valid.
            bool valid = ReflectiveInvoker.GetRevision() == 0;
            if (valid) {
                this.LoadProtectedResource();
            }

            return valid;
        } catch (FileNotFoundException) {
            return false;
        } catch (InvalidOperationException) {
            return false;
        }
    }
}
