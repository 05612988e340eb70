/// <summary>
/// Checks whether an expected byte array matches bytes that KeyDerivation2 derives from a value and
/// a nonce using a shared transform. The transform is built once, on the first VerifyMac call that
/// passes the null checks, inside a lock that re-checks the initialized flag. It is made from a
/// public key built from the modulus bytes and the exponent 65537, and later calls reuse it. A null
/// expected array or null value returns false without building the transform, and results that
/// differ in length or in any byte return false.
/// </summary>
internal static class MacVerifier
{
    private static DisposableWrapper cipher;
    private static bool initialized;

    private static readonly PublicKey exponent = PublicKey.FromExponent(65537uL);
    private static readonly byte[] modulus = CreateModulus();
    private static readonly object syncRoot = new object();

    static void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }

        lock (syncRoot)
        {
            if (initialized)
            {
                return;
            }

            PublicKey key = new PublicKey(1, modulus);
            SelectorScope scope = new SelectorScope(false, key, exponent);
            cipher = new DisposableWrapper(true, scope, false);

            initialized = true;
        }
    }

    private static byte[] CreateModulus()
    {
        // Placeholder: supply the 256-byte public key modulus here.
        byte[] array = new byte[256];
        return array;
    }

    public static bool VerifyMac(object value, byte[] expected, ulong nonce)
    {
        if (expected == null)
        {
            return false;
        }

        if (value == null)
        {
            return false;
        }

        EnsureInitialized();
        byte[] b = KeyDerivation2.DeriveKey(value, nonce, (IBlockTransform)cipher);
        return AreEqual(expected, b);
    }

    private static bool AreEqual(byte[] first, byte[] second)
    {
        if (first.Length != second.Length)
        {
            return false;
        }

        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }

        return true;
    }
}
