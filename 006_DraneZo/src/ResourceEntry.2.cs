/// <summary>
/// Immutable holder for a name, a descriptor and a byte array; GetData returns the stored array
/// itself, so a caller's edits to it are seen everywhere.
/// </summary>
sealed class ResourceEntry
{
    readonly string name;
    readonly ScaledRectangle descriptor;
    readonly byte[] data;

    internal ResourceEntry(string name, ScaledRectangle descriptor, byte[] data)
    {
        this.name = name;
        this.descriptor = descriptor;
        this.data = data;
    }

    internal string GetName()
    {
        return name;
    }

    internal ScaledRectangle GetDescriptor()
    {
        return descriptor;
    }

    internal byte[] GetData()
    {
        return data;
    }
}
