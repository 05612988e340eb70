/// <summary>
/// Factory for pens, providers, encodings and images built from gvl, aaen, cpx and xid inputs.
/// </summary>
internal interface IGraphicsFactory
{
    IPathBuilder CreatePen(gvl bounds);
    Provider CreateProvider(aaen source);
    IEncodingInfo GetEncoding(aaen source);
    IDataBlock CreateImage(cpx image, xid options);
}
