/// <summary>
/// Descriptor of kind 3 that stores two integers, major and minor, behind paired get and set
/// methods.
/// </summary>
internal sealed class MetadataDescriptor : Descriptor
{
    private int major;

    private int minor;

    public int Major()
    {
        return major;
    }

    public void Major(int value)
    {
        major = value;
    }

    public int Minor()
    {
        return minor;
    }

    public void Minor(int value)
    {
        minor = value;
    }

    public override byte GetKind()
    {
        return 3;
    }
}
