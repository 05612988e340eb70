/// <summary>
/// Shading and fill factory with a settable identifier provider, a support flag and a default
/// shading.
/// </summary>
internal interface IShadingProvider
{
    IIdentifierProvider GetProvider();
    void SetProvider(IIdentifierProvider p0);
    bool IsSupported();
    vbg CreateShading(ITextSource2 p0);
    agr CreateFill(ITextSource2 p0, ChildNode p1);
    vbg GetDefault();
}
