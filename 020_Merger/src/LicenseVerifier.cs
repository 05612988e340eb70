using System;
using System.Threading;

#pragma warning disable
internal static class LicenseVerifier
{
    private static RsaSigner signer;
    private static bool initialized;
    private static readonly BigNumber publicExponent = BigNumber.FromUInt64(0x10001);
    private static readonly byte[] modulusBytes = GetModulusBytes();
    private static readonly object syncRoot = new object();

    private static void EnsureInitialized()
    {
        if (initialized) return;
        System.Threading.Monitor.Enter(syncRoot);
        try
        {
            if (initialized) return;
            var modulus = new BigNumber(1, modulusBytes);
            var rsaPublicKeyParameters = new RsaKeyParameters(false, modulus, publicExponent);
            signer = new RsaSigner(true, rsaPublicKeyParameters);
            initialized = true;
        }
        finally
        {
            System.Threading.Monitor.Exit(syncRoot);
        }
    }

    private static byte[] GetModulusBytes()
    {
        return null;
    }

    public static bool VerifyInt32Signature(int value, byte[] signature, ulong seed)
    {
        return Verify((object)value, signature, seed);
    }

    public static bool VerifyInt64Signature(long value, byte[] signature, ulong seed)
    {
        return Verify((object)value, signature, seed);
    }

    public static bool VerifyInt32SignatureBytes(byte[] signature, int value, ulong seed)
    {
        return Verify((object)value, signature, seed);
    }

    public static bool VerifyInt64SignatureBytes(byte[] signature, long value, ulong seed)
    {
        return Verify((object)value, signature, seed);
    }

    private static bool Verify(object value, byte[] signature, ulong seed)
    {
        if (signature == null) return false;
        if (value == null) return false;
        EnsureInitialized();
        var dataStream = SignatureCalculator.Compute(value, seed, signer);
        return AreEqual(signature, dataStream);
    }

    private static bool AreEqual(byte[] left, byte[] right)
    {
        if (left.Length != right.Length) return false;
        for (var i = 0; i < left.Length; i++)
            if (left[i] != right[i])
                return false;
        return true;
    }

    private static byte[] GetBytes(object value)
    {
        switch (value)
        {
            case int i:
                return GetBytes(i);
            case uint ui:
                return GetBytes(ui);
            case long l:
                return GetBytes(l);
            case ulong ul:
                return GetBytes(ul);
        }

        throw new InvalidOperationException();
    }

    private static byte[] GetBytes(int value)
    {
        return new[]
        {
            (byte) value,
            (byte) (value >> 8),
            (byte) (value >> 16),
            (byte) (value >> 24)
        };
    }

    private static byte[] GetBytes(uint value)
    {
        return new[]
        {
            (byte) value,
            (byte) (value >> 8),
            (byte) (value >> 16),
            (byte) (value >> 24)
        };
    }

    private static byte[] GetBytes(long value)
    {
        return new[]
        {
            (byte) value,
            (byte) (value >> 8),
            (byte) (value >> 16),
            (byte) (value >> 24),
            (byte) (value >> 32),
            (byte) (value >> 40),
            (byte) (value >> 48),
            (byte) (value >> 56)
        };
    }

    private static byte[] GetBytes(ulong value)
    {
        return new[]
        {
            (byte) value,
            (byte) (value >> 8),
            (byte) (value >> 16),
            (byte) (value >> 24),
            (byte) (value >> 32),
            (byte) (value >> 40),
            (byte) (value >> 48),
            (byte) (value >> 56)
        };
    }
}
