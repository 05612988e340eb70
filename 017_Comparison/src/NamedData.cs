/// <summary>
/// Pairs a name with a byte array, both null after construction.
/// </summary>
internal sealed class NamedData
{
    private string name;
    private byte[] data;
    public NamedData()
    {
    }
}
