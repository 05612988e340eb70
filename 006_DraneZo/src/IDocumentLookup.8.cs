/// <summary>
/// Query returns an IImageSource2 for a string together with an ElementSpec.
/// </summary>
[ElementKind((ApiLevel)2)]
internal interface IDocumentLookup
{
    IImageSource2 Query(string p0, ElementSpec p1);
}
