/// <summary>
/// Represents a pair of keys used to transform data.
/// </summary>
internal sealed class KeyPair
{
    internal LargeInteger FirstKey;
    internal LargeInteger SecondKey;

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyPair"/> class.
    /// </summary>
    public KeyPair(byte[] firstKey, byte[] secondKey)
    {
        FirstKey = new LargeInteger(firstKey);
        SecondKey = new LargeInteger(secondKey);
    }

    /// <summary>
    /// Transforms the specified data with the keys.
    /// </summary>
    public byte[] Transform(byte[] data)
    {
        LargeInteger input = new LargeInteger(data);
        // The result is input raised to SecondKey, modulo FirstKey, so it is always smaller than
        // FirstKey.
        LargeInteger output = input.ModPow(SecondKey, FirstKey);
        byte[] result = output.ToByteArray();
        // Both intermediates are released only after their bytes have been taken out with
        // ToByteArray.
        input.Release();
        output.Release();
        return result;
    }

    /// <summary>
    /// Gets the first key.
    /// </summary>
    public LargeInteger GetFirstKey()
    {
        return FirstKey;
    }

    /// <summary>
    /// Gets the second key.
    /// </summary>
    public LargeInteger GetSecondKey()
    {
        return SecondKey;
    }
}
