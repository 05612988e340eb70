/// <summary>
/// Pairs a key byte array with an IV byte array, keeping the references passed in.
/// </summary>
internal sealed class KeyMaterial
{

    internal byte[] Key;

    internal byte[] Iv;

    internal KeyMaterial(byte[] key, byte[] iv)
    {
        Key = key;
        Iv = iv;
    }
}
