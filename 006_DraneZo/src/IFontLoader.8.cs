/// <summary>
/// Resolves a resource from properties and a host, with embed and substitute flags and an out error
/// string.
/// </summary>
internal interface IFontLoader {
    ResourceResult Resolve(IPropertySet properties, IRenderHost host, bool embed, bool substitute, out string error);
}
