/// <summary>
/// Returns an encoded name, passes itself to bhwb when initialized, and leaves both context hooks
/// empty.
/// </summary>
internal sealed class DefaultProcessor : dur
{
    public override string GetName()
    {
        return StringDecoder.cnxq(-1297781156);
    }

    public override void Initialize()
    {
        bhwb(this);
    }

    public override void __nbeda0f795ee66363de669293(mau context)
    {
    }

    public override void __nbad6624dc628ddf9aed191e3(mau context)
    {
    }
}
