/// <summary>
/// Pairs a name with a byte array, keeping the given array reference without copying it.
/// </summary>
internal sealed class KeyedBlob
{
    private readonly byte[] bytes;
    private readonly string name;

    internal KeyedBlob(string a, byte[] b)
    {
        bytes = b;
        name = a;
    }

    internal byte[] GetBytes()
    {
        return bytes;
    }

    internal string GetName()
    {
        return name;
    }
}
