/// <summary>
/// Element list labelled "PCLEncoding"; each GetContext call returns a new PclEncodingGenerator.
/// </summary>
internal sealed class FontSourceFactory : ElementListBase
{
    public override string GetLabel()
    {
        return "PCLEncoding";
    }

    internal override ReportGenerator GetContext()
    {
        return new PclEncodingGenerator();
    }
}
