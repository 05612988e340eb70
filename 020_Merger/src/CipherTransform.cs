using System;
using System.Reflection;
using System.Security.Cryptography;

/// <summary>
/// Cipher encapsulation class
/// </summary>
internal sealed class CipherTransform : IDisposable
{
    /// <summary>
    /// Cipher Mode to use
    /// </summary>
    private BlockCipherMode cipherMode;

    /// <summary>
    /// Padding Mode to use
    /// </summary>
    private BlockPaddingMode paddingMode;

    /// <summary>
    /// Secret Key
    /// </summary>
    private byte[] key = null;

    /// <summary>
    /// Initialization Vector
    /// </summary>
    private byte[] iv = null;

    /// <summary>
    /// .NET Implementation of the algorithm to use
    /// </summary>
    private static Type algorithmType = null;

    /// <summary>
    /// If true, .NET is not available
    /// </summary>
    private bool managedUnavailable = false;
    
    /// <summary>
    /// Signals that the parameters of the pluggable encryption algorithm have been changed
    /// </summary>
    private bool parametersChanged;

    /// <summary>
    /// .NET Cipher
    /// </summary>
    private SymmetricAlgorithm managedCipher;

    /// <summary>
    /// Class Constructor
    /// </summary>
    public CipherTransform()
    {
        // Goes through the setter so the change flag is raised; if CBC is already the field's
        // default value the setter returns early, but the first transform refreshes anyway because
        // no managed cipher exists yet.
        this.SetCipherMode(BlockCipherMode.CBC);
    }

    /// <summary>
    /// Disposes the object
    /// </summary>
    public void Dispose()
    {
        // Only the managed cipher is held by this object; transforms handed out by CreateEncryptor
        // and CreateDecryptor belong to the caller.
        IDisposable idis = this.managedCipher;
        if (idis != null)
            idis.Dispose();
    }

    /// <summary>
    /// Gets the cipher mode
    /// </summary>
    public BlockCipherMode GetCipherMode()
    {
        return this.cipherMode;
    }

    /// <summary>
    /// Sets the cipher mode
    /// </summary>
    public void SetCipherMode(BlockCipherMode value)
    {
        // An unchanged mode keeps the flag as it is, so the managed cipher is not reconfigured for
        // nothing.
        if (this.cipherMode == value)
            return;
        this.cipherMode = value;
        this.parametersChanged = true;
    }

    /// <summary>
    /// Gets the padding mode
    /// </summary>
    public BlockPaddingMode GetPaddingMode()
    {
        return this.paddingMode;
    }

    /// <summary>
    /// Sets the padding mode
    /// </summary>
    public void SetPaddingMode(BlockPaddingMode value)
    {
        // An unchanged padding mode keeps the flag as it is, so the managed cipher is not
        // reconfigured for nothing.
        if (this.paddingMode == value)
            return;
        this.paddingMode = value;
        this.parametersChanged = true;
    }

    /// <summary>
    /// Gets the key
    /// </summary>
    public byte[] GetKey()
    {
        return this.key;
    }

    /// <summary>
    /// Sets the key
    /// </summary>
    public void SetKey(byte[] value)
    {
        // There is no equality check here: any assignment, even of the same array, makes the next
        // transform reapply the parameters.
        this.key = value;
        this.parametersChanged = true;
    }

    /// <summary>
    /// Gets the initialization vector
    /// </summary>
    public byte[] GetIV()
    {
        return this.iv;
    }

    /// <summary>
    /// Sets the initialization vector
    /// </summary>
    public void SetIV(byte[] value)
    {
        this.iv = value;
        this.parametersChanged = true;
    }

    /// <summary>
    /// Tries to create an instance of a suitable .NET symmetric algorithm
    /// </summary>
    /// <returns></returns>
    private static SymmetricAlgorithm CreateManagedAlgorithm()
    {
        // check already are found
        if (CipherTransform.algorithmType != null)
        {
            // The result of the search is static and shared by all instances; the marker type
            // means a search already ran and found nothing.
            if (CipherTransform.algorithmType == typeof(CipherProbeMarker))
                return null; // not compatible

            // try to create instance (may fail when the class exists but is not compatible)
            return Activator.CreateInstance(CipherTransform.algorithmType) as SymmetricAlgorithm;
        }
        else
        {
            // The marker is stored before probing, so every early return or swallowed exception
            // below leaves "nothing found" cached and the search never runs twice.
            CipherTransform.algorithmType = typeof(CipherProbeMarker);
        }

        // see whether .NET is present
        Assembly asmCryptLib = null;
        try
        {
            asmCryptLib = Assembly.Load(ResourceStrings.GetString(-1934656678));
        }
        catch // too pedantic to catch the uninteresting details
        {
            // whether not found or any error while loading - consider it absent
        }
        // A missing assembly ends the search; the marker stays cached.
        if (asmCryptLib == null)
            return null;

        // preferably try the first candidate
        try
        {
            // The first candidate is preferred; a failure to resolve or construct it falls through
            // to the fallback.
            Type tyAes = asmCryptLib.GetType(ResourceStrings.GetString(-1934656753));
            if (tyAes != null)
            {
                // maybe we are lucky
                SymmetricAlgorithm alg = Activator.CreateInstance(tyAes) as SymmetricAlgorithm;
                // The type is cached only after construction succeeded, so later calls create
                // fresh instances of it.
                CipherTransform.algorithmType = tyAes;
                return alg;
            }
        }
        catch
        {
            // continue with the next candidate
        }

        // now try the fallback candidate
        try
        {
            Type ty3Des = asmCryptLib.GetType(ResourceStrings.GetString(-1934657333));
            if (ty3Des != null)
            {
                // maybe we are lucky
                SymmetricAlgorithm alg = Activator.CreateInstance(ty3Des) as SymmetricAlgorithm;
                CipherTransform.algorithmType = ty3Des;
                return alg;
            }
        }
        catch
        {
            // continue without a .NET algorithm
        }
        // Both candidates failed, so the marker stays cached.
        return null;
    }

    /// <summary>
    /// Translates the given cipher mode
    /// </summary>
    private static CipherMode TranslateCipherMode(BlockCipherMode cipherMode)
    {
        // CBC is the only mode that maps; any other mode throws while the managed cipher is being
        // configured.
        if (cipherMode == BlockCipherMode.CBC)
            return CipherMode.CBC;

        // net does not support that
        throw new InvalidOperationException(ResourceStrings.GetString(-1934657387));
    }

    /// <summary>
    /// Translates the given padding mode
    /// </summary>
    private static PaddingMode TranslatePaddingMode(BlockPaddingMode paddingMode)
    {
        // Only NONE and PKCS7 are mapped; other values throw.
        switch (paddingMode)
        {
            case BlockPaddingMode.NONE:
                return PaddingMode.None;
            case BlockPaddingMode.PKCS7:
                return PaddingMode.PKCS7;
        }
        throw new InvalidOperationException(ResourceStrings.GetString(-1934657352));
    }

    /// <summary>
    /// Creates a transform for encryption
    /// </summary>
    public TransformBase CreateEncryptor()
    {
        return this.CreateTransform(true);
    }

    /// <summary>
    /// Creates a transform for decryption
    /// </summary>
    public TransformBase CreateDecryptor()
    {
        return this.CreateTransform(false);
    }

    /// <summary>
    /// Creates a transform
    /// </summary>
    private TransformBase CreateTransform(bool encrypt)
    {
        // has not been done before
        if (!this.managedUnavailable)
        {
            // This is computed before the cipher is created so that a new managed cipher always
            // receives the parameters.
            bool refresh = this.parametersChanged || this.managedCipher == null;

            // no algorithm available
            if (this.managedCipher == null)
            {
                // Once the search fails, managedUnavailable stays true and this instance always
                // uses its own engine.
                this.managedCipher = CreateManagedAlgorithm(); // create a (suitable) .NET cipher
                if (this.managedCipher == null)
                    this.managedUnavailable = true; // indicate that we searched for .NET
            }

            // is .NET available
            if (this.managedCipher != null)
            {
                // data has changed
                if (refresh)
                {
                    // set encryption parameters
                    this.managedCipher.Key = this.GetKey();
                    // The base class setters reject a key or IV whose length the algorithm does
                    // not accept.
                    this.managedCipher.IV = this.GetIV();
                    this.managedCipher.Mode = TranslateCipherMode(this.GetCipherMode());
                    this.managedCipher.Padding = TranslatePaddingMode(this.GetPaddingMode());
                }

                // create the .NET transform and wrap it into a class owned transform
                return new CryptoTransformAdapter(encrypt ? this.managedCipher.CreateEncryptor() : this.managedCipher.CreateDecryptor());
            }
        }

        // no .NET - use our own algs
        BlockCipher cipher = new BlockCipher(new BlockCipherEngine());

        // create chained cipher
        BlockTransform cipherStream;

        // only create padding if needed
        if (this.GetPaddingMode() == BlockPaddingMode.NONE)
        {
            // With NONE the plain block transform is used and no padding object is built.
            cipherStream = new BlockTransform(cipher);
        }
        else
        {
            // Padding is added only for modes other than NONE.
            cipherStream = new BufferedTransform(cipher, CreatePadding(this.GetPaddingMode()));
        }

        // add the CBC or whatever block cipher mode is need here
        ParametersWithIV IVKey = new ParametersWithIV(new ByteBuffer3(this.GetKey()), this.GetIV());

        // init the cipher
        cipherStream.Initialize(encrypt, IVKey);

        // wrap
        return new TransformAdapter(cipherStream);
    }

    /// <summary>
    /// Creates an instance of padding mode
    /// </summary>
    /// <param name="paddingMode"></param>
    /// <returns></returns>
    private static IChecksumCalculator CreatePadding(BlockPaddingMode paddingMode)
    {
        switch (paddingMode)
        {
            case BlockPaddingMode.NONE:
                return null;
            case BlockPaddingMode.PKCS7:
                return new Pkcs7Padding();
        }
        throw new InvalidOperationException(ResourceStrings.GetString(-1934657352));
    }

    /// <summary>
    /// A dummy type to mark that no suitable .NET algorithm is present
    /// </summary>
    private sealed class CipherProbeMarker
    {
    }
}
