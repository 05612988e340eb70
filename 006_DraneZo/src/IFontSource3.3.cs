/// <summary>
/// Font node giving widths, a font program dictionary and a resource map.
/// </summary>
internal interface IFontSource3 : IElementNode, xpv, INodeContainer, IPdfElement, IDrawableNode {
    IValueList GetWidths();
    IDataDictionary GetFontProgram();
    IResourceMap GetResources2();
}
