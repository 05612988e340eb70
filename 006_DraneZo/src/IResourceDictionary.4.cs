/*
 * Resource dictionary with typed sub-dictionaries for fonts, XObjects, color spaces, patterns,
 * shadings and properties, plus names and a font cache.
 */
using System.Collections.Generic;

internal interface IResourceDictionary : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable {
    IDictionaryNode GetFonts();
    IDictionaryNode GetXObjects();
    IDictionaryNode GetColorSpaces();
    IDictionaryNode GetPatterns();
    IDictionaryNode GetShadings();
    IDictionaryNode GetProperties();
    IObjectList GetNames();
    AttributeMap<string, FontEntry> GetFontCache();
    /// <summary>
    /// Each Add method returns an INamedValue for the added resource.
    /// </summary>
    INamedValue AddFont(IFontProgram font);
    INamedValue AddDocument(IPageDocument document);
    INamedValue AddTextFont(ITextFont font);
    /// <summary>
    /// TryGetFont and TryGetDocument follow the Try pattern: a bool result with the name in an out
    /// parameter.
    /// </summary>
    bool TryGetFont(IFontProgram font, out INamedValue name);
    bool TryGetDocument(IPageDocument document, out INamedValue name);
}
