/// <summary>
/// Gives access to a document's object model: page tree, resources, annotations, form fields,
/// outlines, labels, info, trailer, cross-reference table, encryption, permissions, caches, color
/// spaces, patterns and shadings. Of the getters, only stream, trailer and font cache have matching
/// setters. Accept and AcceptAt take INodeContainer nodes, the latter at an index. SetPageSize
/// takes either a width and height or a uqu value.
/// </summary>
internal interface IContentModel {
    ITimedResource GetPageTree();
    IResourceMap GetResources();
    INumericList ApplyClipping();
    INumericList ApplyStroke();
    INumericList ApplyFill();
    INumericList ApplyTextState();
    INumericList ApplyGraphicsState();
    IDataDictionary GetAnnotations();
    IPdfElement GetFormFields();
    INumericValue2 GetOutlines();
    IDataDictionary GetNameTree();
    IPropertyBag GetPageLabels();
    IValueList GetInfoDictionary();
    INumericValue2 GetViewerPreferences();
    IElementMap GetStream();
    void SetStream(IElementMap stream);
    IValueList GetTrailer();
    void SetTrailer(IValueList trailer);
    IDataDictionary GetXrefTable();
    IPropertyBag GetEncryption();
    IDataDictionary GetPermissions();
    INumericValue2 GetVersion();
    ITextSource GetPageCollection();
    INumericValue2 GetMetadata();
    IDataDictionary GetOptions();
    ITextNode GetFontCache();
    void SetFontCache(ITextNode fontCache);
    ITextNode GetImageCache();
    IDataDictionary GetColorSpaces();
    INumericValue2 GetPatterns();
    IValueList GetShadings();
    void Accept(INodeContainer node);
    void AcceptAt(int index, INodeContainer node);
    void SetPageSize(double width, double height);
    void SetPageSize(uqu size);
    void Normalize();
    void Validate();
}
