/// <summary>
/// Lookup takes a string and a NodeSource and returns an IPageFactory.
/// </summary>
[ExtensionKind((ElementKind)2)]
internal interface IStyleLookup
{
    global::IPageFactory Lookup(string p0, NodeSource p1);
}
