/*
 * Declares document-level contracts without bodies: page processing, document info, XML
 * persistence, output registration, PDF format conversion, font resource loading, page and content
 * access, XMP values, resource streams, URL building and an asynchronous message-thread client.
 * Any shared state or call order is left to the implementations.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

internal interface IPageProcessor2
{
    IGlyphInfo2 Process(ProcessingInput input);
}

internal interface IDocumentInfo2
{
    string GetTitle();

    void SetTitle(string title);

    List<string> GetKeywords();

    void SetKeywords(List<string> keywords);

    VisitableBase GetCreationInfo();

    void SetCreationInfo(VisitableBase creationInfo);
}

internal interface IXmlPersistable
{
    void Save();

    void Load();

    void ReadXml(XmlTextReader reader);

    void WriteXml(XmlTextReader reader);

    void SetName(string name);
}

internal interface IOutputSource
{
    List<DraneZo.Plugins.IDataSource> Outputs
    {
        get;
    }

    void AddOutput(DraneZo.Plugins.IDataSource output);
}

internal interface IFormatConverter
{
    /// <summary>
    /// The long Convert overload writes through an XmlTextWriter, with an explicit format, document
    /// and error action. The short one takes all its settings in a single
    /// PdfFormatConversionOptions object. Both report success as a bool.
    /// </summary>
    bool Convert(XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction errorAction);

    bool Convert(DraneZo.PdfFormatConversionOptions options);
}

internal interface IResourceLoader2
{
    int GetCharCode(char character);

    void Load(Stream stream, bool flag);

    /// <summary>
    /// This Load overload adds one more bool flag, and the interface gives neither flag a meaning.
    /// </summary>
    void Load(Stream stream, bool flag, bool secondFlag);

    IDictionary<int, IScalable> GetGlyphs();

    IEnumerable<KeyValuePair<int, string>> GetNames();

    bool IsLoaded();

    IEnumerable<KeyValuePair<int, object>> GetEntries();

    int Lookup(int code, string name);
}

internal interface IPageSource
{
    void SetPage(PageObject page);

    PageObject GetPage();

    ResourceSet GetResources();
}

/// <summary>
/// Extends both the container-node and PDF-container contracts, and adds keyed maps plus flat lists
/// of resources and annotations.
/// </summary>
internal interface IDocumentModel2 : IContainerNode, IPdfContainer
{
    StyleMap<string, string> GetStringMap();

    StyleMap<int, IndirectObject> GetObjectMap();

    StyleMap<string, ResourceEntry> GetResourceMap();

    List<ResourceEntry> GetResourceList();

    List<AnnotationEntry> GetAnnotationList();

    ResourceEntry FindResource(IContentElement element);
}

internal interface IContentHolder2
{
    DraneZo.OperatorCollection Contents
    {
        get;
    }

    DraneZo.Resources Resources
    {
        get;
    }

    DraneZo.Resources GetResources();
}

internal interface IXmpValue
{
    IXmpValue Clone();

    IXmpValue Merge(IXmpValue other);

    DraneZo.XmpFieldType GetFieldType(XmlNode node);
}

internal interface IResourceStore : IStringCodec
{
    Stream OpenStream(string name);

    void SaveStream(Stream stream);
}

internal interface IUrlBuilder
{
    IStreamSource BuildUrl(string scheme, string host, string path, string query, string fragment);
}

internal interface IAsyncMessageClient
{
    /// <summary>
    /// The nullable CancellationToken lets callers pass null instead of CancellationToken.None.
    /// Only RunThreadAsync yields a string result.
    /// </summary>
    Task<string> RunThreadAsync(List<DraneZo.AI.ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken);

    Task DeleteThreadAsync(string threadId, CancellationToken? cancellationToken);

    Task CreateThreadAsync(CancellationToken? cancellationToken);
}
