/// <summary>
/// Returns six document parts, each through its own getter with a distinct interface type.
/// </summary>
internal interface IDocumentParts {
    IAnnotationBuilder GetContent();
    IBlockParser GetTitle();
    IStringEncoder GetLinks();
    IFontResolver3 GetFields();
    IDataConnector GetBookmarks();
    IGlyphSource GetMetadata();
}
