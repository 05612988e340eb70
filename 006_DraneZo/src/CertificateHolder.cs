/*
 * Loads a certificate and its private key from bytes, a stream or a file path, and records the
 * chain built for that certificate. When the private key cannot be read, it tries other key
 * storage sets. Each public constructor first runs the private constructor, which stores the
 * password and creates the empty Chain. It then calls a LoadCertificate overload and takes Version
 * and PrivateKey from the result. The path and stream overloads both end in the byte-array
 * overload, which picks a key-type loader from the certificate's key algorithm and then fills
 * Chain. GetPasswordBytes turns the stored password into big-endian UTF-16 bytes with a trailing
 * zero character.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security;

/// <summary>
/// Represent to supplied digital signature
/// </summary>
internal sealed class CertificateHolder
{ 
    #region  Private const

    private readonly string _password;

    #endregion

    #region Internal properties

    /// <summary>
    /// Null when the loaded certificate has no private key; otherwise the ECDSA, RSA or DSA key
    /// chosen by GetPrivateKey.
    /// </summary>
    internal readonly AsymmetricAlgorithm PrivateKey;

    /// <summary>
    /// Filled once during construction with every element of the chain built for the loaded
    /// certificate, starting with that certificate itself.
    /// </summary>
    internal readonly X509Certificate2Collection Chain;

    internal readonly int Version;

    #endregion

    #region Constructors

    internal CertificateHolder(byte[] certificate, string password)
        : this(password)
    {
        var cert = LoadCertificate(certificate, password);

        Version = cert.Version;
        PrivateKey = GetPrivateKey(cert);
    }

    internal CertificateHolder(Stream certificate, string password)
        : this(password)
    {
        // Rewinds seekable streams so that reading starts at offset zero even if the caller has
        // already moved the position.
        if (certificate.CanSeek)
        {
            certificate.Seek(0, SeekOrigin.Begin);
        }

        var cert = LoadCertificate(certificate, password);

        Version = cert.Version;
        PrivateKey = GetPrivateKey(cert);
    }

    internal CertificateHolder(string certificate, string password)
        : this(password)
    {
        var cert = LoadCertificate(certificate, password);

        Version = cert.Version;
        PrivateKey = GetPrivateKey(cert);
    }

    /// <summary>
    /// Runs before each public constructor body, so Chain exists before LoadCertificate adds chain
    /// elements to it.
    /// </summary>
    private CertificateHolder(string password)
    {
        _password = password;
        Chain = new X509Certificate2Collection();
    }

    #endregion

    /// <summary>
    /// Returns an empty array for a null or empty password. Otherwise each character becomes two
    /// big-endian bytes, and two extra zero bytes are added when the last character is not NUL. For
    /// example "ab" gives 00 61 00 62 00 00, while a password that already ends in NUL gets no
    /// extra bytes.
    /// </summary>
    internal byte[] GetPasswordBytes()
    {
        if ( string.IsNullOrEmpty(_password))
            return new byte[0];

        byte pad = 0;

        if (_password[_password.Length - 1] != 0)
        {
            pad = 1;
        }

        byte[] pwd = new byte[(_password.Length + pad) << 1];
        Encoding.BigEndianUnicode.GetBytes(_password, 0, _password.Length, pwd, 0);
        return pwd;
    }

    /// <summary>
    /// Reports whether the certificate exposes a readable ECDSA private key; any exception from the
    /// lookup is caught and reported as false, with key left null.
    /// </summary>
    internal static bool TryGetEcdsaKey(X509Certificate2 cert, out AsymmetricAlgorithm key)
    {
        key = null;

        try
        {
            key = cert.GetECDsaPrivateKey();

            if (key == null)
                return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Keeps the given certificate if its ECDSA key is readable. Otherwise it reloads the same
    /// bytes with UserKeySet and, if that still fails, with MachineKeySet, returning that last load
    /// without checking it again.
    /// </summary>
    private X509Certificate2 LoadWithEcdsaKey(X509Certificate2 cert, byte[] data, string password)
    {
        if (!TryGetEcdsaKey(cert, out var _))
        {
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.UserKeySet);
            if (!TryGetEcdsaKey(cert, out var _))
            {
                cert = new X509Certificate2(data, password, X509KeyStorageFlags.MachineKeySet);
            }
        }

        return cert;
    }
    
    /// <summary>
    /// Same fallback sequence as LoadWithEcdsaKey, but the checks use TryGetRsaKey.
    /// </summary>
    private X509Certificate2 LoadWithRsaKey(X509Certificate2 cert, byte[] data, string password)
    {
        if (!TryGetRsaKey(cert, out var _))
        {
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.UserKeySet);
            if (!TryGetRsaKey(cert, out var _))
            {
                cert = new X509Certificate2(data, password, X509KeyStorageFlags.MachineKeySet);
            }
        }

        return cert;
    }
    
    /// <summary>
    /// Same fallback sequence as LoadWithEcdsaKey, but the checks use TryGetDsaKey.
    /// </summary>
    private X509Certificate2 LoadWithDsaKey(X509Certificate2 cert, byte[] data, string password)
    {
        if (!TryGetDsaKey(cert, out var _))
        {
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.UserKeySet);
            if (!TryGetDsaKey(cert, out var _))
            {
                cert = new X509Certificate2(data, password, X509KeyStorageFlags.MachineKeySet);
            }
        }

        return cert;
    }

    internal static bool TryGetRsaKey(X509Certificate2 cert, out AsymmetricAlgorithm key)
    {
        key = null;

        try
        {
            key = cert.GetRSAPrivateKey();

            if (key == null)
                return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    internal static bool TryGetDsaKey(X509Certificate2 cert, out AsymmetricAlgorithm key)
    {
        key = null;

        try
        {
            key = cert.GetDSAPrivateKey();

            if (key == null)
                return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A certificate with no private key, or whose key algorithm matches neither compared
    /// identifier, goes through the DSA loader. A CryptographicException anywhere in the loading
    /// block restarts with LoadWithKeyStorageFallback, which skips the key-type checks.
    /// </summary>
    private X509Certificate2 LoadCertificate(byte[] data, string password)
    {
        X509Certificate2 cert = null;

        try
        {
            // Load certificate
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.DefaultKeySet);

            // Check private key and attempt to load if ECDSA
            if (cert.HasPrivateKey && StringDecoder2.GetString(1581106535) == cert.GetKeyAlgorithm())
            {
                cert = LoadWithEcdsaKey(cert, data, password);
            }
            // Check private key and attempt to load if RSA
            else if (cert.HasPrivateKey && StringDecoder2.GetString(1581120186) == cert.GetKeyAlgorithm())
            {
                cert = LoadWithRsaKey(cert, data, password);
            }
            else
            {
                cert = LoadWithDsaKey(cert, data, password);
            }
        }
        catch (CryptographicException)
        {
            cert = LoadWithKeyStorageFallback(data, password);
        }

        // Build certificate chain
        var certChain = new X509Chain
        {
            ChainPolicy =
            {
                RevocationMode = X509RevocationMode.NoCheck,
                RevocationFlag = X509RevocationFlag.EntireChain
            }
        };

        // Revocation is not checked and the return value of Build is not inspected, so Chain
        // receives whatever elements the build produced.
        certChain.Build(cert);

        foreach (var chainElement in certChain.ChainElements)
        {
            Chain.Add(chainElement.Certificate);
        }
        certChain.Dispose();
        return cert;
    }

    private X509Certificate2 LoadCertificate(Stream stream, string password)
    {
        int length = (int) stream.Length;
        byte[] data = new byte[length];
        stream.Read(data, 0, length);

        return LoadCertificate(data, password);
    }

    /// <summary>
    /// The file is opened read-only and closed once loading finishes, including when loading
    /// throws.
    /// </summary>
    private X509Certificate2 LoadCertificate(string filePath, string password)
    {
        using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            return LoadCertificate(stream, password);
        }
    }

    /// <summary>
    /// Chooses the key getter by the same algorithm comparison as LoadCertificate; any algorithm
    /// other than the two compared identifiers is treated as DSA.
    /// </summary>
    private AsymmetricAlgorithm GetPrivateKey(X509Certificate2 cert)
    {
        if (!cert.HasPrivateKey)
            return null;
        string algorithm = cert.GetKeyAlgorithm();
        if (algorithm == StringDecoder2.GetString(1581106535))
        {
            return cert.GetECDsaPrivateKey();
        }
        if (algorithm == StringDecoder2.GetString(1581120186))
        {
            return cert.GetRSAPrivateKey();
        }
        return cert.GetDSAPrivateKey();
    }

    /// <summary>
    /// Tries UserKeySet first and falls back to MachineKeySet only on a CryptographicException; an
    /// exception from the second load propagates to the constructor.
    /// </summary>
    private X509Certificate2 LoadWithKeyStorageFallback(byte[] data, string password)
    {
        X509Certificate2 cert = null;

        try
        {
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.UserKeySet);
        }
        catch (CryptographicException)
        {
            cert = new X509Certificate2(data, password, X509KeyStorageFlags.MachineKeySet);
        }

        return cert;
    }
}
