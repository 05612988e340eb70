#pragma warning disable
internal sealed class KeyedTransformPair
{
    internal LargeNumber encryptor;

    internal LargeNumber decryptor;

    public KeyedTransformPair(byte[] encryptorBytes, byte[] decryptorBytes)
    {
        encryptor = new LargeNumber(encryptorBytes);
        decryptor = new LargeNumber(decryptorBytes);
    }

    public byte[] Transform(byte[] data)
    {
        var input = new LargeNumber(data);
        var result = input.ModPow(decryptor, encryptor);
        var output = result.ToByteArray();
        input.Clear();
        result.Clear();
        return output;
    }

    public LargeNumber GetEncryptor()
    {
        return encryptor;
    }

    public LargeNumber GetDecryptor()
    {
        return decryptor;
    }
}
