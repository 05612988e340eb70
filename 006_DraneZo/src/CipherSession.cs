/*
 * Builds encrypt or decrypt transforms from a key, IV, mode and padding, preferring a platform
 * SymmetricAlgorithm loaded by reflection and falling back to a managed block-mode chain when none
 * can be created. The setters raise parametersChanged, and CreateTransform pushes all four
 * settings into the platform algorithm when that flag is set or the algorithm has just been
 * created. The loaded type is cached in a static field shared by all sessions, while the decision
 * to fall back is kept per session.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;

internal sealed partial class CipherSession : IDisposable
{
    private CipherModeKind mode;
    private PaddingKind padding;
    private byte[] key;
    private byte[] iv;
    /// <summary>
    /// Null means not yet tried, typeof(fk) means the lookup failed or is under way, and any other
    /// type is the one to instantiate.
    /// </summary>
    private static volatile Type algorithmType;
    /// <summary>
    /// Once set, this session uses the fallback path for every later transform.
    /// </summary>
    private bool platformUnavailable;
    private bool parametersChanged;
    private SymmetricAlgorithm algorithm;

    public CipherSession()
    {
        SetMode(CipherModeKind.Cbc);
    }

    public void Dispose()
    {
        this.algorithm?.Dispose();
    }

    public CipherModeKind GetMode()
    {
        return mode;
    }

    public void SetMode(CipherModeKind value)
    {
        // Assigning the mode it already has leaves parametersChanged untouched, and SetPadding
        // does the same.
        if (mode == value)
            return;
        mode = value;
        parametersChanged = true;
    }

    public PaddingKind GetPadding()
    {
        return padding;
    }

    public void SetPadding(PaddingKind value)
    {
        if (padding == value)
            return;
        padding = value;
        parametersChanged = true;
    }

    public byte[] GetKey()
    {
        return key;
    }

    public void SetKey(byte[] value)
    {
        key = value;
        // Key and IV always mark a change, even when the same array is set again.
        parametersChanged = true;
    }

    public byte[] GetIV()
    {
        return iv;
    }

    public void SetIV(byte[] value)
    {
        iv = value;
        parametersChanged = true;
    }

    private static SymmetricAlgorithm? CreatePlatformAlgorithm()
    {
        if (algorithmType != null)
        {
            if (algorithmType == typeof(fk))
                return null;
            return Activator.CreateInstance(algorithmType) as SymmetricAlgorithm;
        }

        // The failure marker is stored before loading, so if both lookups below fail, every later
        // call returns null without retrying.
        algorithmType = typeof(fk);
        Assembly assembly = null;
        try
        {
            assembly = Assembly.Load(StringDecoder2.GetString(1580706249));
        }
        catch
        {
        }

        if (assembly == null)
            return null;

        try
        {
            // The first of the two type names that resolves and instantiates wins, and exceptions
            // from either attempt are swallowed so the next one is tried.
            Type? type = assembly.GetType(StringDecoder2.GetString(1580706196));
            if (type != null)
            {
                SymmetricAlgorithm symmetricAlgorithm = Activator.CreateInstance(type) as SymmetricAlgorithm;
                algorithmType = type;
                return symmetricAlgorithm;
            }
        }
        catch
        {
        }

        try
        {
            Type? type2 = assembly.GetType(StringDecoder2.GetString(1580705880));
            if (type2 != null)
            {
                SymmetricAlgorithm symmetricAlgorithm2 = Activator.CreateInstance(type2) as SymmetricAlgorithm;
                algorithmType = type2;
                return symmetricAlgorithm2;
            }
        }
        catch
        {
        }

        return null;
    }

    private static CipherMode ToCipherMode(CipherModeKind value)
    {
        if (value == CipherModeKind.Cbc)
            return CipherMode.CBC;
        // Only CBC is mapped, and any other mode throws when the platform algorithm is configured.
        throw new InvalidOperationException(StringDecoder2.GetString(1580705806));
    }

    private static PaddingMode ToPaddingMode(PaddingKind value)
    {
        if (value == PaddingKind.None)
            return PaddingMode.None;
        if (value == PaddingKind.Pkcs7)
            return PaddingMode.PKCS7;
        throw new InvalidOperationException(StringDecoder2.GetString(1580705835));
    }

    public CipherTransform2 GetEncryptor()
    {
        return CreateTransform(encryption: true);
    }

    public CipherTransform2 GetDecryptor()
    {
        return CreateTransform(encryption: false);
    }

    private CipherTransform2 CreateTransform(bool encryption)
    {
        if (!platformUnavailable)
        {
            // parametersChanged isn't cleared after configuring, so once any setter has run, each
            // later call reassigns key, IV, mode and padding.
            bool andComputeEffectiveIV = parametersChanged || this.algorithm == null;
            if (this.algorithm == null)
            {
                this.algorithm = CreatePlatformAlgorithm();
                if (this.algorithm == null)
                    platformUnavailable = true;
            }

            if (this.algorithm != null)
            {
                if (andComputeEffectiveIV)
                {
                    this.algorithm.Key = GetKey();
                    this.algorithm.IV = GetIV();
                    this.algorithm.Mode = ToCipherMode(GetMode());
                    this.algorithm.Padding = ToPaddingMode(GetPadding());
                }

                // Each call creates a new transform from the shared algorithm using the key and IV
                // last assigned to it.
                return new EncryptorWrapper(encryption ? this.algorithm.CreateEncryptor() : this.algorithm.CreateDecryptor());
            }
        }

        // The fallback runs a chained block mode over ef, wrapped with padding unless padding is
        // None.
        ChainedBlockMode blockMode = new ChainedBlockMode(new ef());
        BlockTransform obj;
        if (GetPadding() != PaddingKind.None)
            obj = new PaddedBlockTransform(blockMode, CreatePadding(GetPadding()));
        else
            obj = new BlockTransform(blockMode);
        // __n74e9589575f6b8659581c790 receives the direction and the current key and IV, and
        // TransformAdapter exposes the result as a CipherTransform2.
        obj.__n74e9589575f6b8659581c790(encryption, new CipherParameters(new KeyParameter(GetKey()), GetIV()));
        return new TransformAdapter(obj);
    }

    private static ITextSink CreatePadding(PaddingKind value)
    {
        // None yields null, though CreateTransform calls this only when padding isn't None.
        if (value == PaddingKind.None)
            return null;
        if (value == PaddingKind.Pkcs7)
            return new PkcsPadding();
        throw new InvalidOperationException(StringDecoder2.GetString(1580705835));
    }
}
