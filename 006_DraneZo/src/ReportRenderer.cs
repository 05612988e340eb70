/*
 * Converts page-drawing callbacks into markup written through an SvgWriter, while style rules are
 * collected separately in an in-memory stream held by an ObjectStreamWriter. A page normally runs
 * MoveToWithStyle or MoveTo, then AppendRectWithStyle, DrawString and ClosePath for its text
 * blocks, then EndFigure. In expanded mode (GetIsExpanded) each page gets its own output stream
 * and file name. Otherwise OnIndexChanged opens one stream for the whole document and
 * FinalizeDocument closes it. FinalizeOutput either puts the collected style text into the saved
 * XML as a new element (fwuv) or emits it as separate style media. Fonts and images are stored
 * once per content hash, and subclasses supply the namespace and the opening elements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

internal abstract class ReportRenderer : PathRenderer2
{
    /// <summary>
    /// Inverse of the style's character map, filled once by BuildPageMap (map value to map key).
    /// EndFigure uses it to turn the running page count into the page number that pageRegions is
    /// keyed by.
    /// </summary>
    private IDictionary<int, int> pageMap = new Dictionary<int, int>();
    /// <summary>
    /// Recreated by every BeginSection for the section's output stream, and flushed, closed and set
    /// to null by FinalizeOutput through CloseReportWriter.
    /// </summary>
    private XmlReportWriter2 reportWriter;
    private readonly IdGenerator idGenerator;
    /// <summary>
    /// Created by the first BeginSection only; later sections point the same writer at their new
    /// report writer through SetOutput, so settings such as the scale flag carry over.
    /// </summary>
    private SvgWriter writer;
    private readonly string groupName;
    /// <summary>
    /// Tracks whether a list element (List) or a plain text block (Text) is currently open, so
    /// AppendRectWithStyle knows whether a list has to be closed before text starts.
    /// </summary>
    private gxo contentMode;
    /// <summary>
    /// Lists registered through the ListKind/name callback, searched by name in FindList; stays
    /// null until the first registration.
    /// </summary>
    private List<vwo> lists;
    private readonly TextStyleBase style;
    /// <summary>
    /// Size of the page most recently begun by MoveTo; WritePageBackground and the right-edge
    /// positioning in AppendRectWithStyle read it.
    /// </summary>
    private float pageWidth;
    private float pageHeight;
    /// <summary>
    /// Largest width and height seen over all pages so far; WritePageSizeRule emits these so one
    /// page-size rule fits every page.
    /// </summary>
    private float maxPageWidth;
    private float maxPageHeight;
    /// <summary>
    /// Rectangles per page number, set by SetRegions. A rectangle's index in its list becomes part
    /// of the GoTo name written by EndFigure and of the target built by GetAnchorTarget, so both
    /// sides must see the same list order.
    /// </summary>
    private IDictionary<int, List<RectangleF>> pageRegions = new Dictionary<int, List<RectangleF>>();
    /// <summary>
    /// Link rectangles per page, keyed by page count, replaced by the links callback; EndFigure
    /// writes one clickable overlay for each entry on the closing page.
    /// </summary>
    private IDictionary<int, IDictionary<ElementKey, RectangleF>> pageLinks = new Dictionary<int, IDictionary<ElementKey, RectangleF>>();
    /// <summary>
    /// Running page-file counter. It advances once per expanded page, in BeginSection when the
    /// codec is an IStreamStore and in FinalizeOutput otherwise, and GetPageFileName turns it into
    /// a name.
    /// </summary>
    private int fileIndex;
    private readonly ITextCodec codec;
    private readonly bool appendMode;
    private readonly string fileName;
    /// <summary>
    /// Collects style rules for the current section. It is created in the constructor, recreated by
    /// BeginSection when needed, and closed and set to null by CloseStyleWriter.
    /// </summary>
    private ObjectStreamWriter styleWriter;
    private MemoryStream styleStream;
    /// <summary>
    /// Output of the current section: a stream opened by the IStreamStore codec, or a MemoryStream
    /// that FinalizeOutput later passes to AddHtmlPage.
    /// </summary>
    private Stream outputStream;
    private readonly PathParts pathParts;
    /// <summary>
    /// baseUrlFormat may hold a format slot that BeginSection fills with sectionCount to form
    /// baseUrl, the name under which style media is written.
    /// </summary>
    private readonly string baseUrlFormat;
    private string baseUrl;
    /// <summary>
    /// Number of style-stream generations; it becomes 1 at the first section and grows each time
    /// BeginSection creates a fresh style writer.
    /// </summary>
    private int sectionCount;
    /// <summary>
    /// Pages begun so far, incremented at the start of MoveTo before anything else reads it.
    /// </summary>
    private int pageCount;
    private string boxSizing;
    /// <summary>
    /// One entry per ApplyStyle: the layer angle, or 0 for a layer that opened a marker element.
    /// Flip pops it, and AppendRectWithStyle and ClosePath both read the top to decide on the
    /// rotation wrapper.
    /// </summary>
    private Stack<float> layerAngles = new Stack<float>();
    /// <summary>
    /// Class name produced by WriteDefaultStyles; every positioned text block starts its class list
    /// with it.
    /// </summary>
    private string defaultTextClass = string.Empty;
    /// <summary>
    /// Padding class names whose extra rule has already gone to the style writer, so MoveTo writes
    /// each rule once.
    /// </summary>
    private List<string> writtenClasses = new List<string>();
    /// <summary>
    /// Subscript and superscript text is held back in pendingTexts, pendingAnchors and
    /// pendingStyles, which are kept parallel by index. A run with the same position and baseline
    /// is written as one group by FlushPendingText.
    /// </summary>
    private TextPosition pendingPosition = TextPosition.Regular;
    private IList<string> pendingTexts = new List<string>();
    private IList<AnchorEntry> pendingAnchors = new List<AnchorEntry>();
    private IList<ObjectMap> pendingStyles = new List<ObjectMap>();
    /// <summary>
    /// Image caches used by ResourceStore.ComputeHash. Both are keyed by content hash: one holds
    /// the bytes for an exact compare, the other the stored path.
    /// </summary>
    private Dictionary<string, byte[]> imageBytesByHash = new Dictionary<string, byte[]>();
    private Dictionary<string, string> imagePathsByHash = new Dictionary<string, string>();
    /// <summary>
    /// Link state for the text that follows: set by SetFont and cleared by Commit.
    /// </summary>
    private AnchorEntry currentAnchor;
    /// <summary>
    /// Multi-line label set by DrawShape and cleared by the matching callback; while it is set,
    /// WriteText sends all text to WriteMultiLineContent.
    /// </summary>
    private ContentHolder currentContent;
    private readonly DocumentOwner owner;
    /// <summary>
    /// Created only in expanded mode; it maps 1-based page numbers to output file names so page
    /// links can point across files.
    /// </summary>
    private Dictionary<int, string> pageFileNames;
    /// <summary>
    /// Path of a shared transparent image, created lazily the first time a page has links and then
    /// reused.
    /// </summary>
    private string transparentImagePath;
    /// <summary>
    /// Counter for the id of each page container MoveTo opens; it only grows.
    /// </summary>
    private int pageElementIndex;
    /// <summary>
    /// True from MoveTo until the page background has been written. The first content callback
    /// writes the background and clears it, and EndFigure closes the two background markers only
    /// when it is false.
    /// </summary>
    private bool pageStarted;
    private float pendingBaseline;
    /// <summary>
    /// Attributes of the current page from MoveToWithStyle. When GetIsModified is set, MoveTo and
    /// AppendRectWithStyle read TopMargin from it.
    /// </summary>
    private ObjectMap pageStyle;

    /// <summary>
    /// Called by BeginPage right after the section stream is ready and before any other page
    /// markup.
    /// </summary>
    protected abstract void BeginElement();

    /// <summary>
    /// Called by BeginPage between the bookmark group and the named group.
    /// </summary>
    protected abstract void __nefd167688c13fc99b772fefb();

    /// <summary>
    /// Namespace for the bookmark element and for the XPath lookup in FinalizeOutput; an empty
    /// result makes that lookup use an unqualified path.
    /// </summary>
    protected abstract string GetNamespaceUri();

    /// <summary>
    /// Only the file-name part of outputPath is kept. Output location is decided by the codec,
    /// either as an IStreamStore or through AddHtmlPage.
    /// </summary>
    protected ReportRenderer(TextStyleBase textStyle, string outputPath, string name, ITextCodec textCodec, DocumentOwner documentOwner, bool append = false)
    {
        // The codec is checked before anything else because the header, base URL and every later
        // write go through it.
        ArgumentValidator.efdm(textCodec, StringDecoder2.GetString(1580695715));
        fileName = Path.GetFileName(outputPath);
        groupName = name;
        style = textStyle;
        idGenerator = new IdGenerator();
        codec = textCodec;
        owner = documentOwner;
        appendMode = append;
        pathParts = codec.CreateHeader();
        baseUrlFormat = codec.GetBaseUrl();
        // In fwvd mode style media needs a name, so a built-in format is used when the codec
        // supplies no base URL.
        if (textStyle.GetMetrics().fwvd())
        {
            if (baseUrlFormat == null)
            {
                baseUrlFormat = StringDecoder2.GetString(1580695728);
            }
        }
        // A first style stream exists before any section opens; BeginSection reuses it unless its
        // conditions call for a fresh one.
        styleStream = new MemoryStream();
        styleWriter = new ObjectStreamWriter(styleStream, textStyle.GetCache());
        PageDescriptor.duxw();
        if (style.GetIsExpanded())
        {
            pageFileNames = new Dictionary<int, string>();
        }
    }

    private gxo GetContentMode()
    {
        return contentMode;
    }

    private void SetListMode()
    {
        contentMode = gxo.List;
    }

    private void SetTextMode()
    {
        contentMode = gxo.Text;
    }

    protected SvgWriter GetWriter()
    {
        return writer;
    }

    /// <summary>
    /// Linear search that returns the first list whose name matches exactly; an unknown name throws
    /// ArgumentException carrying that name.
    /// </summary>
    private vwo FindList(string name)
    {
        vwo found = null;
        foreach (vwo list in lists)
        {
            if (list.GetName() == name)
            {
                found = list;
                break;
            }
        }
        if (found == null)
        {
            throw new ArgumentException(name);
        }
        return found;
    }

    /// <summary>
    /// Pre-registers a file name for each of the GetIndex() pages, keyed after the names already
    /// present. Example with fileName "report.html", no names yet, fileIndex 0 and GetIndex() 3:
    /// keys 1–3 get "report1.html", "report2.html" and "report3.html", and fileIndex is set back to
    /// 0 so BeginSection numbers again from the first name. Skipped when a non-empty character map
    /// exists, because RegisterMappedFileNames covers that case.
    /// </summary>
    private void RegisterPageFileNames()
    {
        if (style.GetCharacterMap() != null && style.GetCharacterMap().Count > 0)
        {
            return;
        }
        int count = pageFileNames.Count;
        for (int i = 1; i <= GetIndex(); i++)
        {
            int key = i + count;
            fileIndex++;
            pageFileNames.Add(key, GetPageFileName(fileIndex));
        }
        fileIndex = count;
    }

    /// <summary>
    /// Same numbering as RegisterPageFileNames, but it runs only for a non-empty character map and
    /// makes one name per map entry. It resets fileIndex to 0 afterwards.
    /// </summary>
    private void RegisterMappedFileNames()
    {
        if (style.GetCharacterMap() == null || style.GetCharacterMap().Count == 0)
        {
            return;
        }
        int count = pageFileNames.Count;
        for (int i = 1; i <= style.GetCharacterMap().Count; i++)
        {
            int key = i + count;
            fileIndex++;
            pageFileNames.Add(key, GetPageFileName(fileIndex));
        }
        fileIndex = 0;
    }

    /// <summary>
    /// Expanded mode registers file names, adding the mapped names only before the first page, and
    /// leaves opening to MoveTo. In single-document mode the page stream opens here, except when
    /// appending to a document that already has pages, where the open stream is kept.
    /// </summary>
    public override void OnIndexChanged()
    {
        if (style.GetIsExpanded())
        {
            RegisterPageFileNames();
            if (pageCount == 0)
            {
                RegisterMappedFileNames();
            }
        }
        if (appendMode && !style.GetIsExpanded() && pageCount > 0)
        {
            return;
        }
        if (!style.GetIsExpanded())
        {
            BeginPage();
        }
    }

    /// <summary>
    /// Inserts the number before the extension: "out.html" with 2 gives "out2.html"; a name with no
    /// extension just gets the number appended.
    /// </summary>
    private string GetPageFileName(int index)
    {
        string text = Path.GetFileNameWithoutExtension(fileName);
        string value = index.ToString(CultureInfo.InvariantCulture);
        return text + value + Path.GetExtension(fileName);
    }

    /// <summary>
    /// Opens the stream for one section and wires the report writer to it. It must run before any
    /// markup for that section is written.
    /// </summary>
    internal void BeginSection()
    {
        // boxSizing is chosen here once per section and later applied by MoveTo to page containers
        // whose padding is uniform.
        boxSizing = style.GetOptions().IsEnabled() ? StringDecoder2.GetString(1580696401) : StringDecoder2.GetString(1580696413);
        IStreamStore store = codec as IStreamStore;
        string pageFile = null;
        // In expanded mode the next file index picks a pre-registered name, or a name made by
        // GetPageFileName when none was registered for that index.
        if (store != null && style.GetIsExpanded())
        {
            fileIndex++;
            pageFile = pageFileNames.ContainsKey(fileIndex) ? pageFileNames[fileIndex] : GetPageFileName(fileIndex);
        }
        outputStream = (store != null) ? store.OpenStream(style.GetIsExpanded() ? pageFile : fileName) : new MemoryStream();
        // A fresh style stream is started per section when expanded and either fwuv or fwvd is
        // set, since each page then carries or links its own styles. It is also started after
        // CloseStyleWriter has cleared the previous one. sectionCount counts these generations.
        if (((style.GetMetrics().fwuv() || style.GetMetrics().fwvd()) && style.GetIsExpanded()) || styleWriter == null)
        {
            styleStream = new MemoryStream();
            styleWriter = new ObjectStreamWriter(styleStream, style.GetCache());
            sectionCount++;
        }
        else if (sectionCount == 0)
        {
            sectionCount++;
        }
        // In fwvd mode the format gets the section number, so section 2 names its stylesheet with
        // 2; otherwise the format is used as it is, possibly null.
        baseUrl = (style.GetMetrics().fwvd() && baseUrlFormat != null) ? string.Format(baseUrlFormat, sectionCount) : baseUrlFormat;
        // The report writer gets the output stream, the style writer and the header parts, plus an
        // extension resolved from baseUrl or from a built-in default name.
        reportWriter = new LowerCaseNameResolver(outputStream, styleWriter, pathParts, (baseUrl != null) ? pathParts.ResolveExtension(baseUrl) : pathParts.ResolveExtension(StringDecoder2.GetString(1580696418)));
        // The writer is created once and keeps its scale setting; later sections only swap its
        // output.
        if (writer == null)
        {
            writer = new SvgWriter(reportWriter);
            writer.SetScaleEnabled(style.GetIsEnabled());
            return;
        }
        writer.SetOutput(reportWriter);
    }

    /// <summary>
    /// Fixed order: the stream must exist before the subclass opener, then the bookmark group, the
    /// subclass hook, the named group and the path. ClosePage later closes two of the elements
    /// opened here.
    /// </summary>
    private void BeginPage()
    {
        BeginSection();
        BeginElement();
        writer.AddBookmark(GetNamespaceUri(), style.GetIsEnabled()).BeginGroup();
        __nefd167688c13fc99b772fefb();
        writer.BeginNamedGroup(groupName).EndElement().BeginPath();
        // Default styles go out once for a single document (pageCount is still 0 when
        // OnIndexChanged opens it), on the first expanded page (MoveTo has already made pageCount
        // 1), and in every fwvd section, since each gets its own stylesheet.
        if ((style.GetIsExpanded() && pageCount == 1) || pageCount == 0 || style.GetMetrics().fwvd())
        {
            WriteDefaultStyles();
        }
    }

    /// <summary>
    /// Builds the base style rules under the cache prefix, with leading spaces and dots removed,
    /// and stores the class for positioned text in defaultTextClass.
    /// </summary>
    private void WriteDefaultStyles()
    {
        string prefix = style.GetCache().emyg().TrimStart(new char[] { ' ', '.' });
        // The two style values share two slots and differ only in the third.
        KeyedSettings textSettings = new KeyedSettings();
        textSettings.SetSlot45(StringDecoder2.GetString(1580696434));
        textSettings.SetSlot43(StringDecoder2.GetString(1580696323));
        textSettings.SetSlot47(StringDecoder2.GetString(1580696336));
        KeyedSettings blockSettings = new KeyedSettings();
        blockSettings.SetSlot45(StringDecoder2.GetString(1580696434));
        blockSettings.SetSlot43(StringDecoder2.GetString(1580696323));
        blockSettings.SetSlot47(StringDecoder2.GetString(1580696359));
        writer.SetStyleValue(string.Format(StringDecoder2.GetString(1580696379), prefix), textSettings).SetStyleValue(string.Format(StringDecoder2.GetString(1580696520), prefix), blockSettings);
        // Extra raw rules are written only when enabled. The hidden/vertical and underlined cases
        // each add one more rule to the same block.
        if (style.GetIsEnabled())
        {
            var sb = new StringBuilder();
            sb.AppendFormat(StringDecoder2.GetString(1580696537), prefix)
              .Append(StringDecoder2.GetString(1580696556))
              .AppendFormat(StringDecoder2.GetString(1580696537), prefix)
              .Append(StringDecoder2.GetString(1580696459))
              .Append(StringDecoder2.GetString(1580696483))
              .AppendFormat(StringDecoder2.GetString(1580696100), prefix)
              .Append(StringDecoder2.GetString(1580696117))
              .Append('\n')
              .AppendFormat(StringDecoder2.GetString(1580698959), prefix)
              .Append(StringDecoder2.GetString(1580698975))
              .AppendFormat(StringDecoder2.GetString(1580698960), prefix)
              .Append(StringDecoder2.GetString(1580698983))
              .AppendFormat(StringDecoder2.GetString(1580698960), prefix)
              .Append(StringDecoder2.GetString(1580698891));
            if (style.GetIsHidden())
            {
                if (style.GetMode() == abnz.Vertical)
                {
                    sb.AppendFormat(StringDecoder2.GetString(1580698917), prefix)
                      .Append(StringDecoder2.GetString(1580698935));
                }
            }
            if (style.GetIsUnderlined())
            {
                sb.AppendFormat(StringDecoder2.GetString(1580699094), prefix)
                  .Append(StringDecoder2.GetString(1580699125));
            }
            styleWriter.WriteRaw(sb.ToString(), 2);
            // The builder is emptied between blocks so that each raw write carries only its own
            // rules.
            sb.Length = 0;
            sb.Append(StringDecoder2.GetString(1580699032))
              .AppendFormat(StringDecoder2.GetString(1580696100), prefix)
              .Append(StringDecoder2.GetString(1580699044));
            styleWriter.WriteRaw(sb.ToString(), 2);
            sb.Length = 0;
            sb.AppendFormat(StringDecoder2.GetString(1580698714), prefix)
              .Append(StringDecoder2.GetString(1580698725));
            styleWriter.WriteRaw(sb.ToString(), 2);
        }
        // An absolute-position, white-space style is read back as a class name;
        // AppendRectWithStyle puts it first in every block's class list.
        writer.EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580698659)).SetStyle(AttributeKey2.WhiteSpace, StringDecoder2.GetString(1580698672));
        defaultTextClass = writer.ReadValue(out _);
    }

    /// <summary>
    /// Closes two of the elements BeginPage left open, then saves the section.
    /// </summary>
    private void ClosePage()
    {
        writer.EndElement().EndElement();
        FinalizeOutput();
    }

    /// <summary>
    /// Flushes the section, adds or emits its styles, hands the stream to the codec and closes the
    /// report writer. After this the section is finished and BeginSection is needed before more
    /// output.
    /// </summary>
    internal void FinalizeOutput()
    {
        reportWriter.Flush();
        outputStream.Seek(0L, SeekOrigin.Begin);
        // fwuv mode puts the styles inside the document: the output is re-parsed as XML, a new
        // element holding the flushed style text is appended to the node found by XPath, and the
        // stream is overwritten with the re-saved document.
        if (style.GetMetrics().fwuv())
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlTextReader xmlTextReader = new XmlTextReader(outputStream);
            xmlTextReader.ProhibitDtd = false;
            xmlTextReader.XmlResolver = new qam();
            xmlDocument.Load(xmlTextReader);
            XmlNode xmlNode;
            XmlElement xmlElement;
            // With no namespace an unqualified path is used; otherwise the namespace is bound to a
            // prefix so the XPath can match qualified elements.
            if (string.IsNullOrEmpty(GetNamespaceUri()))
            {
                xmlNode = xmlDocument.SelectSingleNode(StringDecoder2.GetString(1580698823));
                xmlElement = xmlDocument.CreateElement(StringDecoder2.GetString(1580698838));
            }
            else
            {
                XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                xmlNamespaceManager.AddNamespace(StringDecoder2.GetString(1580698858), GetNamespaceUri());
                xmlNode = xmlDocument.SelectSingleNode(StringDecoder2.GetString(1580698873), xmlNamespaceManager);
                xmlElement = xmlDocument.CreateElement(StringDecoder2.GetString(1580698838), GetNamespaceUri());
            }
            // Without the target node there is nowhere to put the styles, so saving stops with
            // ApplicationException.
            if (xmlNode == null)
            {
                throw new ApplicationException(StringDecoder2.GetString(1580698782));
            }
            xmlElement.SetAttribute(StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580698802));
            styleWriter.FlushWriter();
            styleStream.Seek(0L, SeekOrigin.Begin);
            xmlElement.InnerText = Encoding.UTF8.GetString(styleStream.ToArray());
            xmlNode.AppendChild(xmlElement);
            // Truncating before Save keeps old bytes from trailing the new document when it comes
            // out shorter; the rewind readies the stream for the codec.
            outputStream.SetLength(0L);
            xmlDocument.Save(outputStream);
            outputStream.Seek(0L, SeekOrigin.Begin);
            // The style writer is closed here, so the next BeginSection creates a new one for the
            // next page.
            CloseStyleWriter();
        }
        else if (style.GetMetrics().fwvd())
        {
            WriteStyleSheet();
        }
        IStreamStore store = codec as IStreamStore;
        if (store != null)
        {
            store.SaveStream(outputStream);
        }
        else
        {
            // Without a stream store, expanded mode advances fileIndex here instead of in
            // BeginSection, so either path advances it once per page.
            string pageFile = null;
            if (style.GetIsExpanded())
            {
                fileIndex++;
                pageFile = pageFileNames.ContainsKey(fileIndex) ? pageFileNames[fileIndex] : GetPageFileName(fileIndex);
            }
            codec.AddHtmlPage(outputStream, style.GetIsExpanded() ? pageFile : fileName);
        }
        CloseReportWriter();
    }

    /// <summary>
    /// Writes the collected styles as media named by baseUrl or the default name. The output is
    /// split into several linked parts when the writer recorded part boundaries short of the end;
    /// the style writer is closed afterwards.
    /// </summary>
    private void WriteStyleSheet()
    {
        styleWriter.FlushWriter();
        styleStream.Seek(0L, SeekOrigin.Begin);
        // Split when there are several offsets, or a single offset that ends before the stream
        // does; a single offset at the very end means one part.
        if (styleWriter.GetOffsets().Count > 1 || (styleWriter.GetOffsets().Count == 1 && styleWriter.GetOffsets()[0] < styleStream.Length))
        {
            SplitOutputByPages(baseUrl ?? StringDecoder2.GetString(1580696418), sectionCount, styleWriter, styleStream, codec);
        }
        else
        {
            codec.AddStreamMedia(styleStream, baseUrl ?? StringDecoder2.GetString(1580696418));
        }
        CloseStyleWriter();
    }

    /// <summary>
    /// Each offset marks the end of a part. The first part gets an import line for every later part
    /// prepended. Example, offsets [100, 250] and length 400: names[0] and names[1] are made; part
    /// 0 is the imports plus bytes 0–100 under firstName, part 1 is bytes 100–250 under names[0],
    /// and bytes 250–400 go under names[1]. The source must be positioned at 0, because parts are
    /// read in sequence.
    /// </summary>
    internal static void SplitOutputByPages(string firstName, int section, ObjectStreamWriter styleSource, Stream source, ITextCodec target)
    {
        StringBuilder imports = new StringBuilder();
        string[] names = new string[styleSource.GetOffsets().Count];
        int i;
        // Names are made for parts 1 to Count−1 in this loop; part 0 keeps firstName.
        for (i = 0; i < styleSource.GetOffsets().Count; i++)
        {
            if (i > 0)
            {
                AddPageImport(i, names, target, section, imports);
            }
        }
        // A tail after the last offset needs its own name and import. The +1 means a single
        // leftover byte does not count as a part.
        if (styleSource.GetOffsets()[styleSource.GetOffsets().Count - 1] + 1 < source.Length)
        {
            AddPageImport(i, names, target, section, imports);
        }
        MemoryStream part;
        byte[] importBytes = Encoding.UTF8.GetBytes(imports.ToString());
        int offset = 0;
        // Reads each part in turn. Only the first part is prefixed with the import lines, so
        // loading it pulls in the rest.
        for (i = 0; i < styleSource.GetOffsets().Count; i++)
        {
            byte[] buffer = new byte[styleSource.GetOffsets()[i] - offset];
            source.Read(buffer, 0, buffer.Length);
            offset = styleSource.GetOffsets()[i];
            if (i == 0)
            {
                part = new MemoryStream();
                part.Write(importBytes, 0, importBytes.Length);
                part.Write(buffer, 0, buffer.Length);
                part.Seek(0L, SeekOrigin.Begin);
            }
            else
            {
                part = new MemoryStream(buffer);
            }
            target.AddStreamMedia(part, (i == 0) ? firstName : names[i - 1]);
        }
        if (offset + 1 < source.Length)
        {
            byte[] rest = new byte[source.Length - offset];
            source.Read(rest, 0, rest.Length);
            target.AddStreamMedia(new MemoryStream(rest), names[i - 1]);
        }
    }

    /// <summary>
    /// Names part index as names[index−1], taken from the codec or, when the codec returns null,
    /// from a built-in format of section and index. It then appends a quoted import line for that
    /// name.
    /// </summary>
    private static void AddPageImport(int index, string[] names, ITextCodec target, int section, StringBuilder imports)
    {
        names[index - 1] = target.FormatCellRef(section, index);
        if (names[index - 1] == null)
        {
            names[index - 1] = string.Format(StringDecoder2.GetString(1580699459), section, index);
        }
        imports.Append(StringDecoder2.GetString(1580699496))
         .Append('\'')
         .Append(names[index - 1])
         .Append(StringDecoder2.GetString(1580699513));
    }

    /// <summary>
    /// Only when the options are enabled. It uses the largest width and height over all pages so
    /// far, so the rule is correct only once every page has been begun.
    /// </summary>
    private void WritePageSizeRule()
    {
        if (!style.GetOptions().IsEnabled())
        {
            return;
        }
        var sb = new StringBuilder(StringDecoder2.GetString(1580699507));
        sb.AppendLine().AppendLine(StringDecoder2.GetString(1580699420) + writer.FormatLength(maxPageWidth) + StringDecoder2.GetString(1580697006)).AppendLine(StringDecoder2.GetString(1580699438) + writer.FormatLength(maxPageHeight) + StringDecoder2.GetString(1580697006)).AppendLine(StringDecoder2.GetString(1580711058));
        styleWriter.WriteRaw(sb.ToString(), 1);
    }

    /// <summary>
    /// In append mode the document stays open so later pages can be added to the same output.
    /// </summary>
    public override void BeginFigure()
    {
        if (appendMode)
        {
            return;
        }
        FinalizeDocument();
    }

    /// <summary>
    /// Closes the single-document page stream, whereas expanded pages close in EndFigure. With
    /// neither fwuv nor fwvd set, the style sheet is emitted once here as its own media, after the
    /// page has been saved.
    /// </summary>
    public void FinalizeDocument()
    {
        if (!style.GetIsExpanded())
        {
            WritePageSizeRule();
            ClosePage();
        }
        if (!style.GetMetrics().fwuv() && !style.GetMetrics().fwvd())
        {
            WriteStyleSheet();
        }
    }

    /// <summary>
    /// Opens two nested markers, the outer with a class built from the prefix and the inner with
    /// position, width and height classes, and leaves both open; EndFigure closes them. The inner
    /// height class uses a tenth of the page height (800 gives 80). A full-height style is then
    /// registered under a selector formed from the prefix and that reduced class.
    /// </summary>
    private void WritePageBackground()
    {
        writer.BeginMarker().SetAttribute(AttributeKind2.Class, string.Format(StringDecoder2.GetString(1580699451), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }), StringDecoder2.GetString(1580699598)));
        writer.BeginMarker().EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580696323)).SetStyle(AttributeKey2.Width, writer.FormatLength(pageWidth));
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(writer.ReadValue(out _)).Append(' ');
        writer.EndAttribute().SetStyle(AttributeKey2.Height, writer.FormatLength(pageHeight / 10f));
        string heightClass = writer.ReadValue(out _);
        stringBuilder.Append(heightClass);
        writer.EndAttribute().SetStyle(AttributeKey2.Height, writer.FormatLength(pageHeight));
        writer.ReadValue(string.Format(StringDecoder2.GetString(1580699587), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }), heightClass), out _);
        writer.WriteEscapedText(stringBuilder.ToString());
    }

    /// <summary>
    /// Begins a page. pageCount and the owner notice come first, so that BeginPage in expanded mode
    /// sees the new count.
    /// </summary>
    public override void MoveTo(float width, float height)
    {
        pageStarted = true;
        pageCount++;
        NotifyOwner(1, Range.RangeKind.Start);
        if (style.GetIsExpanded())
        {
            BeginPage();
        }
        // Only the container height loses the top margin; pageHeight below keeps the full height.
        float adjustedHeight = height;
        if (style.GetIsModified())
        {
            adjustedHeight -= (float)pageStyle[StyleKey.TopMargin];
        }
        // When enabled, a page container gets a unique id, width, height, borders and padding. All
        // lengths are converted to em with 12 as the base size, the same value the writer's scale
        // factor returns to after text.
        if (style.GetIsEnabled())
        {
            int elementIndex = pageElementIndex++;
            writer.BeginMarker().SetAttribute(AttributeKind2.Id, string.Format(StringDecoder2.GetString(1580699602), elementIndex)).EndAttribute().SetStyle(AttributeKey2.FontSize, StringDecoder2.GetString(1580699619)).SetStyle(AttributeKey2.LineHeight, StringDecoder2.GetString(1580699637)).SetStyle(AttributeKey2.Width, writer.FormatLength(width)).SetStyle(AttributeKey2.Height, writer.FormatLength(adjustedHeight));
            StyleBundle bundle = style.GetOptions();
            // Compressed mode writes four separate border sides from the bundle's four state
            // styles; otherwise a single border value is used.
            if (style.GetIsCompressed())
            {
                bundle.GetBaseStyle().fjor().TryConvertToEm(12f);
                bundle.GetHoverStyle().fjor().TryConvertToEm(12f);
                bundle.GetPressedStyle().fjor().TryConvertToEm(12f);
                bundle.GetDisabledStyle().fjor().TryConvertToEm(12f);
                writer.SetStyle(AttributeKey2.BorderTop, bundle.GetBaseStyle().ToString()).SetStyle(AttributeKey2.BorderRight, bundle.GetHoverStyle().ToString()).SetStyle(AttributeKey2.BorderBottom, bundle.GetPressedStyle().ToString()).SetStyle(AttributeKey2.BorderLeft, bundle.GetDisabledStyle().ToString());
            }
            else
            {
                writer.SetStyle(AttributeKey2.Border, StringDecoder2.GetString(1580699529));
            }
            CssLength4 padded = bundle.GetPaddedBounds().Clone();
            CssLength4 border = bundle.GetBorderBounds().Clone();
            CssLength4 content = bundle.GetContentBounds().Clone();
            CssLength4 margin = bundle.GetMarginBounds().Clone();
            padded.TryConvertToEm(12f);
            margin.TryConvertToEm(12f);
            border.TryConvertToEm(12f);
            content.TryConvertToEm(12f);
            CssLength4 bounds = bundle.GetBounds().Clone();
            bounds.TryConvertToEm(12f);
            string className;
            // If all five boxes match after conversion, one padding shorthand plus boxSizing is
            // enough; otherwise the four sides are set separately, each from the bundle box paired
            // with it in the call.
            if (bounds.Equals(padded) && bounds.Equals(border) && bounds.Equals(content) && bounds.Equals(margin))
            {
                bundle.GetBounds().TryConvertToEm(12f);
                writer.SetStyle(AttributeKey2.BoxSizing, boxSizing).SetStyle(AttributeKey2.Padding, bounds.ToString());
                className = writer.ReadValue(out _);
                writer.WriteEscapedText(string.Format(StringDecoder2.GetString(1580704128), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }), className));
            }
            else
            {
                writer.SetStyle(AttributeKey2.PaddingLeft, padded.ToString()).SetStyle(AttributeKey2.PaddingBottom, margin.ToString()).SetStyle(AttributeKey2.PaddingTop, border.ToString()).SetStyle(AttributeKey2.PaddingRight, content.ToString());
                className = writer.ReadValue(out _);
                writer.WriteEscapedText(string.Format(StringDecoder2.GetString(1580704128), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }), className));
            }
            // The extra rule for a padding class is written only once, however many pages reuse
            // the class.
            if (!writtenClasses.Contains(className))
            {
                styleWriter.WriteRaw(string.Format(StringDecoder2.GetString(1580699522), className), 3);
                writtenClasses.Add(className);
            }
        }
        // Stored after the container is written; WritePageBackground and the link overlays in
        // EndFigure use these values for the current page.
        pageWidth = width;
        pageHeight = height;
        maxPageWidth = Math.Max(maxPageWidth, pageWidth);
        maxPageHeight = Math.Max(maxPageHeight, pageHeight);
    }

    /// <summary>
    /// Stores the page attributes for later top-margin use. When modified and not hidden, the
    /// bottom margin comes off the height first: 842 with BottomMargin 36 gives 806 passed to
    /// MoveTo, which may also remove the top margin for the container.
    /// </summary>
    public override void MoveToWithStyle(float width, float height, ObjectMap attributes)
    {
        pageStyle = attributes;
        if (attributes != null)
        {
            if (attributes.ContainsKey(StyleKey.BottomMargin) && style.GetIsModified() && !style.GetIsHidden())
            {
                height -= (float)attributes[StyleKey.BottomMargin];
            }
        }
        BuildPageMap();
        MoveTo(width, height);
    }

    /// <summary>
    /// Built only while empty, so the first page with a character map fixes it. Map values become
    /// keys, and for duplicate values the last entry wins.
    /// </summary>
    private void BuildPageMap()
    {
        if (pageMap.Count == 0 && style.GetCharacterMap() != null)
        {
            foreach (KeyValuePair<int, int> item in style.GetCharacterMap())
            {
                pageMap[item.Value] = item.Key;
            }
        }
    }

    /// <summary>
    /// Closes a page: writes region anchors and link overlays, closes the container opened by
    /// MoveTo, and in expanded mode saves the page.
    /// </summary>
    public override void EndFigure()
    {
        if (style.GetIsEnabled())
        {
            // Pages missing from the map fall back to their own count, so without a character map
            // the regions are looked up by pageCount.
            if (!pageMap.TryGetValue(pageCount, out int mappedPage))
            {
                mappedPage = pageCount;
            }
            if (pageRegions != null && pageRegions.TryGetValue(mappedPage, out List<RectangleF> regions))
            {
                for (int i = 0; i < regions.Count; i++)
                {
                    RectangleF region = regions[i];
                    // With wrapped text each region is first passed through the matrix (1, 0, 0,
                    // −1, 0, pageHeight), which maps a y value to pageHeight − y.
                    if (style.GetWrapText())
                    {
                        region = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, pageHeight).ffse(region);
                    }
                    // Anchor coordinates are divided by 12, the base scale factor, giving em-style
                    // units for the position style.
                    StringBuilder position = new StringBuilder(StringDecoder2.GetString(1580699224));
                    position.AppendFormat(StringDecoder2.GetString(1580699235), (region.Left / 12f).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    position.AppendFormat(StringDecoder2.GetString(1580699136), (region.Top / 12f).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    writer.StartElement(Code2.GoTo).SetAttribute(AttributeKind2.Name, string.Format(StringDecoder2.GetString(1580695684), mappedPage, i)).SetAttribute(AttributeKind2.Style, position.ToString()).WriteLineBreak().EndElement();
                }
            }
            // Links are keyed by the plain page count, not the mapped page, matching how the links
            // callback rekeys them in append mode.
            if (pageLinks.TryGetValue(pageCount, out IDictionary<ElementKey, RectangleF> links))
            {
                foreach (KeyValuePair<ElementKey, RectangleF> link in links)
                {
                    if (transparentImagePath == null)
                    {
                        // The overlay image is created once. fwuv mode uses an empty href, because
                        // that mode keeps images inline rather than as stored files.
                        transparentImagePath = style.GetMetrics().fwuv() ? string.Empty : CreateTransparentImage();
                    }
                    writer.BeginMarker();
                    StringBuilder position = new StringBuilder(StringDecoder2.GetString(1580699224));
                    RectangleF bounds = link.Value;
                    float value = bounds.Left / writer.GetScaleFactor();
                    position.AppendFormat(StringDecoder2.GetString(1580699235), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    value = bounds.Top / writer.GetScaleFactor();
                    position.AppendFormat(StringDecoder2.GetString(1580699136), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    value = bounds.Width / writer.GetScaleFactor();
                    position.AppendFormat(StringDecoder2.GetString(1580699155), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    value = bounds.Height / writer.GetScaleFactor();
                    position.AppendFormat(StringDecoder2.GetString(1580699196), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    writer.SetAttribute(AttributeKind2.Style, position.ToString());
                    // AddTitle opens an element that has to be closed. Together with the marker
                    // and the Uri element, that makes the three EndElement calls below.
                    writer.AddTitle(GetAnchorTarget(link.Key));
                    if (link.Key.GetKind() == AlignmentKind3.Link)
                    {
                        writer.SetAttribute(AttributeKind2.Target, StringDecoder2.GetString(1580699336));
                    }
                    writer.StartElement(Code2.Uri);
                    writer.SetAttribute(AttributeKind2.Href, transparentImagePath);
                    writer.SetAttribute(AttributeKind2.Class, string.Format(StringDecoder2.GetString(1580699359), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' })));
                    writer.EndElement();
                    writer.EndElement();
                    writer.EndElement();
                }
            }
            writer.EndElement();
            // pageStarted is false once WritePageBackground has run, so its two open markers are
            // closed here together with the container.
            if (!pageStarted)
            {
                writer.EndElement();
                writer.EndElement();
            }
        }
        if (style.GetIsExpanded())
        {
            ClosePage();
        }
        NotifyOwner(1, Range.RangeKind.End);
    }

    public override void AppendRect(float x, float y, float width, float height)
    {
        writer.SetIndented(false);
    }

    /// <summary>
    /// Empty attributes start a plain text block with no positioning. Every other block either
    /// opens a positioned marker (enabled mode), joins a list, or opens a text block.
    /// </summary>
    public override void AppendRectWithStyle(ObjectMap attributes)
    {
        if (attributes.GetCount() == 0)
        {
            SetTextMode();
            writer.BeginRect();
            return;
        }
        if (style.GetIsEnabled())
        {
            // The page background goes out before the first positioned block, and only once per
            // page.
            if (pageStarted)
            {
                WritePageBackground();
                pageStarted = false;
            }
            bool writeElementId = true;
            float value = GetCurrentLayerAngle();
            // Inside a rotated layer a wrapper marker rotates by the negative of the layer angle.
            // ClosePath closes it because the layer stack still shows the same angle then.
            if (!value.Equals(0f))
            {
                writer.BeginMarker();
                string rotation = string.Format(CultureInfo.InvariantCulture, StringDecoder2.GetString(1580699375), -GetCurrentLayerAngle());
                writer.EndAttribute().SetStyle(AttributeKey2.Transform, rotation).SetStyle(AttributeKey2.TransformWebkit, rotation).SetStyle(AttributeKey2.TransformMoz, rotation).SetStyle(AttributeKey2.TransformMs, rotation).SetStyle(AttributeKey2.Width, StringDecoder2.GetString(1580699386))
                    .SetStyle(AttributeKey2.Height, StringDecoder2.GetString(1580699386))
                    .SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580698659))
                    .EndStyleBlock();
                // When the wrapper exists, the element id goes on it, and writeElementId keeps it
                // from being repeated on the inner marker.
                if (attributes.ContainsKey(StyleKey.ElementID))
                {
                    writer.SetAttribute(AttributeKind2.Style, string.Format(StringDecoder2.GetString(1580699276), attributes[StyleKey.ElementID]));
                    writeElementId = false;
                }
            }
            writer.BeginMarker();
            StringBuilder classText = new StringBuilder(defaultTextClass);
            // A vertical scale becomes a transform class, extended with a scale style when
            // LineInterval is present, and is appended after the default text class.
            if (attributes.ContainsKey(StyleKey.YScale))
            {
                value = (float)attributes[StyleKey.YScale];
                string scale = value.ToString(CultureInfo.InvariantCulture);
                string scaleTransform = string.Format(StringDecoder2.GetString(1580699289), scale);
                writer.EndAttribute().SetStyle(AttributeKey2.Transform, scaleTransform).SetStyle(AttributeKey2.TransformWebkit, scaleTransform).SetStyle(AttributeKey2.TransformMoz, scaleTransform).SetStyle(AttributeKey2.TransformMs, scaleTransform).SetStyle(AttributeKey2.TransformOrigin, StringDecoder2.GetString(1580699306))
                    .SetStyle(AttributeKey2.TransformOriginWebkit, StringDecoder2.GetString(1580699306))
                    .SetStyle(AttributeKey2.TransformOriginMoz, StringDecoder2.GetString(1580699306))
                    .SetStyle(AttributeKey2.TransformOriginMs, StringDecoder2.GetString(1580699306));
                if (attributes.ContainsKey(StyleKey.LineInterval))
                {
                    writer.SetStyle(AttributeKey2.TransformScale, string.Format(StringDecoder2.GetString(1580699323), scale, 0)).SetStyle(AttributeKey2.TransformStyle, StringDecoder2.GetString(1580699306));
                }
                classText.Append(' ');
                classText.Append(writer.ReadValue(out _));
            }
            writer.WriteEscapedText(classText.ToString());
            StringBuilder position = new StringBuilder();
            // Italic mode positions from the right edge: pageWidth 600 with Right 450 gives 150
            // before scaling. Otherwise X is used. Both are divided by the writer's scale factor.
            if (style.GetIsItalic())
            {
                value = (pageWidth - (float)attributes[StyleKey.Right]) / writer.GetScaleFactor();
                position.AppendFormat(StringDecoder2.GetString(1580697944), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            }
            else
            {
                value = (float)attributes[StyleKey.X] / writer.GetScaleFactor();
                position.AppendFormat(StringDecoder2.GetString(1580699235), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            }
            // Y is relative to the page, so the top margin is removed when modified, matching the
            // reduced container height from MoveTo.
            float top = (float)attributes[StyleKey.Y];
            if (style.GetIsModified())
            {
                top -= (float)pageStyle[StyleKey.TopMargin];
            }
            value = top / writer.GetScaleFactor();
            position.AppendFormat(StringDecoder2.GetString(1580699136), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            if (writeElementId && attributes.ContainsKey(StyleKey.ElementID))
            {
                position.AppendFormat(StringDecoder2.GetString(1580699276), attributes[StyleKey.ElementID]);
            }
            writer.SetAttribute(AttributeKind2.Style, position.ToString());
        }
        else if (attributes.ContainsKey(StyleKey.ListStyleName))
        {
            BeginList(attributes);
            writer.BeginLine();
        }
        else
        {
            if (GetContentMode() == gxo.List)
            {
                CloseListElement();
            }
            if (GetContentMode() != gxo.Text)
            {
                SetTextMode();
            }
            writer.BeginRect();
            // Justified blocks get a style attribute; the width is put into it unless
            // GetIsJustified is set. SetEnabled(true) here is reset by ClosePath.
            if (attributes.ContainsKey(StyleKey.HorizontalAlignment) && (Alignment3)attributes[StyleKey.HorizontalAlignment] == Alignment3.Justified)
            {
                string justify = StringDecoder2.GetString(1580697957);
                if (attributes.ContainsKey(StyleKey.Width))
                {
                    if (!style.GetIsJustified())
                    {
                        float width = (float)attributes[StyleKey.Width];
                        justify = string.Format(StringDecoder2.GetString(1580697868), width.ToString(CultureInfo.InvariantCulture));
                    }
                    writer.SetAttribute(AttributeKind2.Style, justify);
                    writer.SetEnabled(true);
                }
            }
        }
        // Indentation stays off inside a block so no whitespace is added around text; ClosePath
        // turns it back on.
        writer.SetIndented(false);
    }

    /// <summary>
    /// Does nothing while a list is open, so consecutive items share one list element. A new list
    /// opens as a circle element for bullet lists and as an ellipse element for others.
    /// </summary>
    private void BeginList(ObjectMap attributes)
    {
        if (GetContentMode() == gxo.List)
        {
            return;
        }
        SetListMode();
        if (FindList((string)attributes[StyleKey.ListStyleName]).GetDocument() == ListKind.Bullet)
        {
            writer.BeginCircle();
        }
        else
        {
            writer.BeginEllipse();
        }
    }

    private void CloseListElement()
    {
        writer.EndElement();
    }

    /// <summary>
    /// Pending sub/superscript text is flushed first so it lands inside the block, before the
    /// rotation wrapper (if any) and the block itself are closed.
    /// </summary>
    public override void ClosePath()
    {
        FlushPendingText();
        if (!GetCurrentLayerAngle().Equals(0f))
        {
            writer.EndElement();
        }
        writer.EndElement();
        writer.SetIndented(true);
        writer.SetEnabled(false);
    }

    public override void __nfddb0b77bfafa2869b1028b1(ListKind kind, string name)
    {
        if (lists == null)
        {
            lists = new List<vwo>();
        }
        lists.Add(new vwo(kind, name));
    }

    /// <summary>
    /// Adds the index as an item of the most recently registered list; the attributes are not used.
    /// </summary>
    public override void SetIndex(int index, ObjectMap attributes)
    {
        lists[lists.Count - 1].AddItem(new ylj(index));
    }

    public override void StrokeWithStyle(ObjectMap attributes)
    {
        writer.BeginDescription();
    }

    public override void Clip()
    {
        writer.EndElement();
    }

    /// <summary>
    /// The value arrives as height and is written as the Height style along with an overflow
    /// setting.
    /// </summary>
    public override void SetWidthWithStyle(float height, ObjectMap attributes)
    {
        writer.BeginDefs().EndAttribute().SetStyle(AttributeKey2.Height, writer.FormatLength(height)).SetStyle(AttributeKey2.Overflow, StringDecoder2.GetString(1580697898))
            .EndStyleBlock();
    }

    public override void Reset()
    {
        writer.EndDocument();
    }

    public override void __n1e3f6b3d48debfd63e4b8a0f(float width, ObjectMap attributes, bool flag)
    {
        writer.BeginClipPath().EndAttribute().SetStyle(AttributeKey2.Width, writer.FormatLength(width))
            .EndStyleBlock();
    }

    public override void End()
    {
        writer.EndDocument();
    }

    /// <summary>
    /// Regular text is written at once. Sub- and superscript text is queued, with the anchor
    /// current at the time, so runs sharing a position and baseline end up in one element. Example:
    /// "x", superscript "2", superscript "3", then "y": "2" and "3" are queued together and flushed
    /// when "y" arrives.
    /// </summary>
    public override void DrawString(string text, ObjectMap attributes)
    {
        TextPosition position = TextPosition.Regular;
        if (attributes.ContainsKey(StyleKey.Superscript))
        {
            position = (TextPosition)attributes[StyleKey.Superscript];
        }
        float baseline = 0f;
        // Only non-regular text with a non-zero BaseLine carries a baseline; everything else
        // counts as 0.
        if (position != TextPosition.Regular && attributes.ContainsKey(StyleKey.BaseLine) && !((float)attributes[StyleKey.BaseLine]).Equals(0f))
        {
            baseline = (float)attributes[StyleKey.BaseLine];
        }
        // Flush on leaving a non-regular position or on any baseline change. Going from
        // superscript to subscript flushes while pendingPosition still names the old position, so
        // the right element opens.
        if ((position != pendingPosition && pendingPosition != TextPosition.Regular) || !baseline.Equals(pendingBaseline))
        {
            FlushPendingText();
        }
        if (position == TextPosition.Regular)
        {
            WriteText(text, attributes);
        }
        else
        {
            pendingTexts.Add(text);
            pendingAnchors.Add(currentAnchor);
            pendingStyles.Add(attributes);
        }
        pendingPosition = position;
        pendingBaseline = baseline;
    }

    /// <summary>
    /// Each pending text gets back the anchor that was current when it arrived, so links survive
    /// the delay. The current anchor is restored after the flush.
    /// </summary>
    private void FlushPendingText()
    {
        if (pendingTexts.Count == 0)
        {
            return;
        }
        // Queued text is never regular, so one of the two cases applies and its element is closed
        // after the loop.
        switch (pendingPosition)
        {
            case TextPosition.Subscript:
                writer.BeginSymbol();
                break;
            case TextPosition.Superscript:
                writer.BeginUse();
                break;
        }
        // The baseline is divided by the current scale factor before formatting into the style.
        writer.SetAttribute(AttributeKind2.Style, StringDecoder2.GetString(1580697916) + (pendingBaseline / writer.GetScaleFactor()).ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()) + StringDecoder2.GetString(1580697904));
        AnchorEntry savedAnchor = currentAnchor;
        for (int i = 0; i < pendingTexts.Count; i++)
        {
            currentAnchor = pendingAnchors[i];
            WriteText(pendingTexts[i], pendingStyles[i]);
            currentAnchor = savedAnchor;
        }
        writer.EndElement();
        pendingTexts.Clear();
        pendingAnchors.Clear();
        pendingStyles.Clear();
    }

    /// <summary>
    /// Writes one text fragment. Text with no font is dropped. The font is embedded first, and the
    /// anchor wraps the text unless a multi-line label takes it.
    /// </summary>
    private void WriteText(string text, ObjectMap attributes)
    {
        TextFont font = (TextFont)attributes[StyleKey.Font];
        if (font == null)
        {
            return;
        }
        EmbedFont(font);
        Color color = Color.Black;
        if (attributes.ContainsKey(StyleKey.Color))
        {
            color = (Color)attributes[StyleKey.Color];
        }
        if (currentContent != null)
        {
            WriteMultiLineContent(currentContent, text, font, color, attributes);
            return;
        }
        BeginAnchor(currentAnchor);
        // Enabled printing mode uses WriteTextRuns, which splits letter spacing for precision;
        // otherwise WriteTextSpans writes one span per run.
        if (style.GetIsEnabled() && style.GetIsPrinting())
        {
            WriteTextRuns(text, font, color, attributes);
        }
        else
        {
            WriteTextSpans(text, font, color, attributes);
        }
        EndAnchor(currentAnchor);
    }

    /// <summary>
    /// Stores the font file once per document. It is skipped for system fonts, for names in the
    /// style's line list (subset prefix removed) and for fonts FontConfiguration can find.
    /// </summary>
    private void EmbedFont(TextFont font)
    {
        if (style.GetAlignment() == TextStyleBase.TextAlignment.SystemFonts || style.GetLines().Contains(StripSubsetPrefix(font.GetFontName())))
        {
            return;
        }
        if (FontConfiguration.GetInstance().FindFont(font.GetFontName(), font.GetFont().fuyy()) != null)
        {
            return;
        }
        string fontFile = Path.GetFileName(font.GetFont().fuyv());
        string directoryName = Path.GetDirectoryName(fontFile);
        Stream stream = font.GetFont().fvax().__nca85de61dbd5f0b7cc04b3a5();
        // Any non-zero alignment value selects the multi-format path, which handles each requested
        // format separately.
        if (style.GetAlignment() != 0)
        {
            EmbedFontVariants(font.GetFontName(), fontFile, stream);
            return;
        }
        if (string.IsNullOrEmpty(directoryName) && style.GetIsInitialized())
        {
            fontFile = fontFile.Replace(StringDecoder2.GetString(1580698058), StringDecoder2.GetString(1580698079));
        }
        // A font already registered with the style writer under this file name needs nothing more.
        if (styleWriter.HasFileEntry(font.GetFontName(), fontFile))
        {
            return;
        }
        // The key is the content hash plus the length. The codec lookup adds the extension; on a
        // hit it rewrites fontFile to the existing path, so identical font data is stored once.
        string key = string.Format(StringDecoder2.GetString(1580695684), ComputeHashHex(stream), stream.Length);
        if (!codec.__n0b184161d1af6615bfac1890(string.Format(StringDecoder2.GetString(1580695684), key, Path.GetExtension(fontFile)), ref fontFile))
        {
            // The same condition that changed the extension above also converts the data, so the
            // stored bytes match the new name.
            if (string.IsNullOrEmpty(directoryName) && style.GetIsInitialized())
            {
                stream.Seek(0L, SeekOrigin.Begin);
                MemoryStream converted = new MemoryStream();
                StreamConverter2.Convert(stream, converted);
                stream = converted;
                stream.Seek(0L, SeekOrigin.Begin);
            }
            fontFile = codec.AddStreamFile(stream, fontFile);
            codec.__na4eafa7fec8d70fef51328ff(string.Format(StringDecoder2.GetString(1580695684), key, Path.GetExtension(fontFile)), fontFile);
        }
        styleWriter.RegisterFile(font.GetFontName(), fontFile);
    }

    /// <summary>
    /// Rewinds before and after hashing so the caller can reuse the stream from the start. Each
    /// hash byte is formatted with the same format string and appended in order.
    /// </summary>
    internal static string ComputeHashHex(Stream stream)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        byte[] hash = new ByteSequenceHasher().ComputeHash(stream);
        stream.Seek(0L, SeekOrigin.Begin);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            stringBuilder.Append(hash[i].ToString(StringDecoder2.GetString(1580695955)));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Makes each font format requested by the alignment flags, reusing files already stored under
    /// the same hash key and format suffix. Formats not requested stay empty strings in the file
    /// section.
    /// </summary>
    private void EmbedFontVariants(string fontName, string fontFile, Stream source)
    {
        string eotPath = string.Empty;
        string woffPath = string.Empty;
        string ttfPath = string.Empty;
        if (!styleWriter.HasFileEntry(fontName, fontFile))
        {
            // The NonClosingStream survives codecs and converters that close their input, so one
            // buffer serves every format; the finally block really closes it.
            NonClosingStream buffer = new NonClosingStream();
            try
            {
                UtilityHelpers.CopyStream(source, buffer);
                string key = string.Format(StringDecoder2.GetString(1580695684), ComputeHashHex(buffer), buffer.Length);
                if ((style.GetAlignment() & TextStyleBase.TextAlignment.TrueType) == TextStyleBase.TextAlignment.TrueType)
                {
                    string ttfName = fontFile;
                    if (codec.__n0b184161d1af6615bfac1890(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698067)), ref ttfName))
                    {
                        ttfPath = ttfName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        ttfPath = codec.AddStreamFile(buffer, ttfName);
                        codec.__na4eafa7fec8d70fef51328ff(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698067)), ttfPath);
                    }
                }
                if ((style.GetAlignment() & TextStyleBase.TextAlignment.Woff) == TextStyleBase.TextAlignment.Woff)
                {
                    string woffName = fontFile.Replace(StringDecoder2.GetString(1580698058), StringDecoder2.GetString(1580698079));
                    if (codec.__n0b184161d1af6615bfac1890(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698085)), ref woffName))
                    {
                        woffPath = woffName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        MemoryStream memoryStream = new MemoryStream();
                        buffer.Seek(0L, SeekOrigin.Begin);
                        StreamConverter2.Convert(buffer, memoryStream);
                        memoryStream.Seek(0L, SeekOrigin.Begin);
                        woffPath = codec.AddStreamFile(memoryStream, woffName);
                        codec.__na4eafa7fec8d70fef51328ff(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698085)), woffPath);
                    }
                }
                if ((style.GetAlignment() & TextStyleBase.TextAlignment.EmbeddedOpenType) == TextStyleBase.TextAlignment.EmbeddedOpenType)
                {
                    string eotName = fontFile.Replace(StringDecoder2.GetString(1580698058), StringDecoder2.GetString(1580698110));
                    if (codec.__n0b184161d1af6615bfac1890(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698099)), ref eotName))
                    {
                        eotPath = eotName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        MemoryStream memoryStream2 = new MemoryStream();
                        buffer.Seek(0L, SeekOrigin.Begin);
                        StreamConverter.ConvertStream(buffer, memoryStream2, true, out _);
                        memoryStream2.Seek(0L, SeekOrigin.Begin);
                        eotPath = codec.AddStreamFile(memoryStream2, eotName);
                        codec.__na4eafa7fec8d70fef51328ff(string.Format(StringDecoder2.GetString(1580695684), key, StringDecoder2.GetString(1580698099)), eotPath);
                    }
                }
                styleWriter.WriteFileSection(fontName, eotPath, woffPath, ttfPath);
                styleWriter.AddFileEntry(fontName, fontFile);
            }
            finally
            {
                buffer.CloseInternal();
            }
        }
    }

    /// <summary>
    /// Splits text into two parts with letter spacings at the lower and upper whole percent, so
    /// that the average matches a fractional value. Example: percent 12.3, correction 0: lower
    /// 0.12, upper 0.13, remainder 0.7 &gt; fraction 0.3, so share 0.7 and spacings [0.12, 0.13].
    /// For 10 characters, gapCount 9 gives splitIndex ceil(6.3) = 7, so the head is 8 characters at
    /// 0.12 and the tail 2 at 0.13.
    /// </summary>
    private static string[] SplitForLetterSpacing(string text, int gapCount, float correction, float percent, out float[] spacings)
    {
        string[] parts;
        spacings = new float[2];
        percent -= correction;
        float fraction = percent - (float)Math.Floor(percent);
        float remainder = (float)Math.Ceiling(percent) - percent;
        float lower = (float)Math.Floor(percent) / 100f;
        float upper = (float)Math.Ceiling(percent) / 100f;
        float share;
        if (remainder > fraction)
        {
            share = remainder;
            spacings[0] = lower;
            spacings[1] = upper;
        }
        else
        {
            share = fraction;
            spacings[0] = upper;
            spacings[1] = lower;
        }
        int splitIndex = (int)Math.Ceiling((float)gapCount * share);
        // When the split would leave nothing (or only a trailing carriage return) in the tail, one
        // part is returned; spacings still holds both values, and the caller uses only the first.
        if (splitIndex + 1 == text.Length || (splitIndex + 1 == text.Length - 1 && text[text.Length - 1] == '\r'))
        {
            parts = new string[1] { text };
        }
        else
        {
            string head = text.Substring(0, splitIndex + 1);
            string tail = text.Substring(splitIndex + 1);
            parts = new string[2] { head, tail };
        }
        return parts;
    }

    /// <summary>
    /// Returns true when letter spacing can be written as whole hundredths of an em, with the
    /// leftover moved into word spacing. Example: LetterSpacing 1.5, fontSize 12: percent 12.5, "ab
    /// cd" has gapCount 4, remainder 0.5·4/100 = 0.02, one space takes 0.02, so the result is true
    /// with spacing 0.12. False means the caller must split the text instead.
    /// </summary>
    private static bool TryGetLetterSpacing(string text, float fontSize, float correction, ObjectMap attributes, out float spacing, out int gapCount, out int spaceCount, out float remainder, out float percent)
    {
        spacing = 0f;
        gapCount = 0;
        spaceCount = 0;
        remainder = 0f;
        percent = 0f;
        if (attributes.ContainsKey(StyleKey.LetterSpacing))
        {
            float letterSpacing = (float)attributes[StyleKey.LetterSpacing];
            spacing = letterSpacing / fontSize;
            percent = spacing * 100f;
            float wholePercent = (float)Math.Floor(percent);
            // A trailing carriage return does not count as a gap: "abc\r" gives 2 gaps, "abc"
            // gives 2 as well.
            gapCount = ((text.Length <= 1 || text[text.Length - 1] != '\r') ? (text.Length - 1) : (text.Length - 2));
            remainder = ((percent - wholePercent - correction) * (float)gapCount / 100f);
            foreach (char c in text)
            {
                if (c == ' ')
                {
                    spaceCount++;
                }
            }
            // With no spaces there is nowhere to put the leftover, so the caller splits.
            if (spaceCount == 0)
            {
                return false;
            }
            float wordSpacing = 0f;
            if (attributes.ContainsKey(StyleKey.WordSpacing))
            {
                wordSpacing = (float)attributes[StyleKey.WordSpacing] / fontSize;
            }
            if (!remainder.Equals(0f))
            {
                float perSpace = remainder / (float)spaceCount;
                // Leftover beyond 0.1 per space, or a total word spacing under 0.01, cannot be
                // shown well enough, so it also falls back to splitting.
                if (Math.Abs(perSpace) > 0.1f)
                {
                    return false;
                }
                wordSpacing += perSpace;
                if (Math.Abs(wordSpacing) < 0.01f)
                {
                    return false;
                }
            }
            // On success only the whole-percent part stays as letter spacing; the caller adds
            // remainder / spaceCount to the word spacing.
            spacing = wholePercent / 100f;
        }
        return true;
    }

    /// <summary>
    /// Writes each bidirectional run as one or two text elements. Font size is rounded to
    /// hundredths in unscaled units, and letter spacing is handled by TryGetLetterSpacing or
    /// SplitForLetterSpacing. The scale factor is set to the rounded size while a run is written
    /// and reset to 12 after it.
    /// </summary>
    private void WriteTextRuns(string text, TextFont font, Color color, ObjectMap attributes)
    {
        float overflowHeight = 0f;
        if (attributes.ContainsKey(StyleKey.OverflowHeight))
        {
            overflowHeight = (float)attributes[StyleKey.OverflowHeight];
        }
        List<BidiText.BidiRun> runs = BidiText.BuildBidiRuns(text);
        string fontFamily = GetFontFamily(font);
        foreach (BidiText.BidiRun run in runs)
        {
            if (run.GetText().Length == 0)
            {
                continue;
            }
            // Right-to-left runs get a wrapper marker with a dir attribute, closed after the run's
            // own element.
            if (run.GetIsRtl())
            {
                writer.BeginMarker();
                writer.SetAttribute(AttributeKind2.Dir, StringDecoder2.GetString(1580697989));
                writer.EndAttribute().SetStyle(AttributeKey2.BoxSizing, StringDecoder2.GetString(1580698015)).EndStyleBlock();
            }

            string[] parts = new string[1] { run.GetText() };
            float fontSize = font.GetSize();
            if (attributes.ContainsKey(StyleKey.Superscript) && ((TextPosition)attributes[StyleKey.Superscript] == TextPosition.Subscript || (TextPosition)attributes[StyleKey.Superscript] == TextPosition.Superscript))
            {
                // Sub- and superscript runs are measured at 1.24 times the font size.
                fontSize *= 1.24f;
            }
            // Unscale, floor to hundredths, rescale. correction is the per-character difference in
            // fvaj results between the requested and the rounded size, as a percentage of the
            // rounded size, and it feeds into the letter-spacing math.
            float roundedSize = (float)Math.Floor(writer.UnscaleValue(fontSize) * 100f);
            float scaledSize = writer.ScaleValue(roundedSize / 100f);
            float correction = (font.GetFont().fvaj(text, fontSize) - font.GetFont().fvaj(text, scaledSize)) / (float)text.Length / scaledSize * 100f;
            float[] spacings;
            if (!TryGetLetterSpacing(run.GetText(), scaledSize, correction, attributes, out float letterSpacing, out int gapCount, out int spaceCount, out float remainder, out float percent))
            {
                parts = SplitForLetterSpacing(run.GetText(), gapCount, correction, percent, out spacings);
                remainder = 0f;
            }
            else
            {
                spacings = new float[1] { letterSpacing };
            }
            if (!overflowHeight.Equals(0f))
            {
                writer.BeginMarker();
            }
            else
            {
                writer.BeginText();
            }
            float lastWordSpacing = 0f;
            for (int j = 0; j < parts.Length; j++)
            {
                string part = parts[j];
                if (!string.IsNullOrEmpty(part))
                {
                    var classText = new StringBuilder();
                    var styleText = new StringBuilder();
                    // Only the first part carries font, colour, line-height, overflow and
                    // decoration styles. Later parts open a nested text element of their own,
                    // closed at the end of this loop.
                    if (j == 0)
                    {
                        // Invisible text in editable mode stays in the output but with zero alpha;
                        // in non-editable mode a style is appended instead.
                        if (style.GetIsEditable() && attributes.ContainsKey(StyleKey.Invisible) && (bool)attributes[StyleKey.Invisible])
                        {
                            color = Color.FromArgb(0, color);
                        }
                        writer.EndAttribute().SetStyle(AttributeKey2.FontSize, writer.FormatUnits(fontSize)).SetStyle(AttributeKey2.FontFamily, fontFamily)
                            .SetStyle(AttributeKey2.Color, ColorFormatting.ColorToCss(color));
                        writer.SetScaleFactor(scaledSize);
                        AppendCorrection(styleText, attributes);
                        float baselineOffset = GetBaselineOffset(font, attributes);
                        if (!baselineOffset.Equals(0f))
                        {
                            writer.SetStyle(AttributeKey2.LineHeight, writer.FormatLength(baselineOffset));
                        }
                        if (!overflowHeight.Equals(0f))
                        {
                            float ratio = overflowHeight / fontSize;
                            styleText.Append(StringDecoder2.GetString(1580698002)).AppendFormat(StringDecoder2.GetString(1580699196), ratio.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                        }
                        classText.Append(writer.ReadValue(out _)).Append(' ');
                        // System or listed fonts get bold and italic styles added unless the
                        // family name already contains those words. For embedded fonts only the
                        // TextFont flags count (4 and 8 in the flag tests).
                        if (style.GetAlignment() == TextStyleBase.TextAlignment.SystemFonts || style.GetLines().Contains(StripSubsetPrefix(font.GetFontName())))
                        {
                            if (!fontFamily.ToLower().Contains(StringDecoder2.GetString(1580697670)))
                            {
                                if (font.GetFont().fuyy() == System.Drawing.FontStyle.Bold || font.IsBold())
                                {
                                    styleText.AppendFormat(StringDecoder2.GetString(1580697691), StringDecoder2.GetString(1580697670));
                                }
                            }
                            if (!fontFamily.ToLower().Contains(StringDecoder2.GetString(1580697696)))
                            {
                                if (font.GetFont().fuyy() == System.Drawing.FontStyle.Italic || font.IsItalic())
                                {
                                    styleText.AppendFormat(StringDecoder2.GetString(1580697719), StringDecoder2.GetString(1580697696));
                                }
                            }
                            if (font.GetFont().fuyy() == System.Drawing.FontStyle.Underline || (font.GetFlags() & 4) != 0)
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697638));
                            }
                            if (font.GetFont().fuyy() == System.Drawing.FontStyle.Strikeout || (font.GetFlags() & 8) != 0)
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697654));
                            }
                        }
                        else
                        {
                            if (font.IsBold())
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697691), StringDecoder2.GetString(1580697670));
                            }
                            if (font.IsItalic())
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697719), StringDecoder2.GetString(1580697696));
                            }
                            if ((font.GetFlags() & 4) != 0)
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697638));
                            }
                            if ((font.GetFlags() & 8) != 0)
                            {
                                styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697654));
                            }
                        }
                        if (!style.GetIsEditable() && attributes.ContainsKey(StyleKey.Invisible) && (bool)attributes[StyleKey.Invisible])
                        {
                            styleText.Append(StringDecoder2.GetString(1580697795));
                        }
                    }
                    else
                    {
                        writer.BeginText();
                    }
                    // A letter-spacing class is added whenever the text was split, or when the
                    // single spacing is non-zero.
                    if (parts.Length > 1 || !spacings[j].Equals(0f))
                    {
                        writer.EndAttribute().SetStyle(AttributeKey2.LetterSpacing, spacings[j].ToString(StringDecoder2.GetString(1580697834), ColorFormatting.GetCulture()));
                        classText.Append(' ');
                        string spacingClass = writer.ReadValue(out _);
                        classText.Append(spacingClass);
                    }
                    if (classText.Length > 0)
                    {
                        writer.WriteEscapedText(classText.ToString());
                    }
                    // Word spacing is divided by the scale factor and gets its share of the
                    // leftover. A later part repeats it only if it differs from what the first
                    // part set.
                    if (attributes.ContainsKey(StyleKey.WordSpacing))
                    {
                        float wordSpacing = (float)attributes[StyleKey.WordSpacing] / writer.GetScaleFactor();
                        if (spaceCount != 0)
                        {
                            wordSpacing += remainder / (float)spaceCount;
                        }
                        if (!lastWordSpacing.Equals(wordSpacing))
                        {
                            styleText.AppendFormat(StringDecoder2.GetString(1580697849), wordSpacing.ToString(StringDecoder2.GetString(1580697731), ColorFormatting.GetCulture()));
                        }
                        if (j == 0)
                        {
                            lastWordSpacing = wordSpacing;
                        }
                    }
                    if (styleText.Length > 0)
                    {
                        writer.SetAttribute(AttributeKind2.Style, styleText.ToString().TrimEnd());
                    }
                    // A run or part equal to the special line text becomes a line break instead of
                    // text.
                    if ((font.GetFlags() != 0 && run.GetText() == StringDecoder2.GetString(1580706615)) || part == StringDecoder2.GetString(1580706615))
                    {
                        writer.WriteLineBreak();
                    }
                    else
                    {
                        writer.AddFormattedText(part, true, !style.GetIsSelected() || font.GetFlags() == 0);
                    }
                    if (j > 0)
                    {
                        writer.EndElement();
                    }
                }
            }
            writer.EndElement();
            writer.SetScaleFactor(12f);
            if (run.GetIsRtl())
            {
                writer.EndElement();
            }
        }
    }

    /// <summary>
    /// Line height equals ascent plus descent, with the descent adjusted when fvam gives a negative
    /// value. Example: ascent 10, descent −3, metric −4: descent becomes −4, result 6. With a
    /// non-negative metric the plain sum is returned.
    /// </summary>
    private static float GetBaselineOffset(TextFont font, ObjectMap attributes)
    {
        float descent = font.GetDescent();
        float metric = font.GetFont().fvam(font.GetFont().fuzx(), font.GetSize());
        if (metric < 0f)
        {
            if (descent < 0f)
            {
                descent = Math.Min(metric, descent);
            }
            else if (descent.Equals(0f - metric) && font.GetFont().fvaf() > 0 && attributes.ContainsKey(StyleKey.CorrectionY))
            {
                descent += (attributes.ContainsKey(StyleKey.LineHeightCorrection) ? ((float)attributes[StyleKey.LineHeightCorrection]) : 0f);
            }
            else if (font.GetFont().fvaf() == 0 && font.GetFont().fuzp() == 0 && font.GetFont().fuze() > 0)
            {
                // In this font case a LineHeightCorrection attribute makes the line height equal
                // the font size.
                if (attributes.ContainsKey(StyleKey.LineHeightCorrection))
                {
                    return font.GetSize();
                }
                descent = font.GetDescent();
            }
        }
        return font.GetAscent() + descent;
    }

    /// <summary>
    /// Appends a style for CorrectionY, taken as given without scaling.
    /// </summary>
    private void AppendCorrection(StringBuilder styleText, ObjectMap attributes)
    {
        if (attributes.ContainsKey(StyleKey.CorrectionY))
        {
            float value = (float)attributes[StyleKey.CorrectionY];
            styleText.AppendFormat(StringDecoder2.GetString(1580697748), value.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
        }
    }

    /// <summary>
    /// Writes one element per bidirectional run and returns the class list of the last run written,
    /// or null when no run has text; WriteMultiLineContent reuses it for its lines.
    /// </summary>
    private string WriteTextSpans(string text, TextFont font, Color color, ObjectMap attributes)
    {
        string result = null;
        float overflowHeight = 0f;
        if (attributes.ContainsKey(StyleKey.OverflowHeight))
        {
            overflowHeight = (float)attributes[StyleKey.OverflowHeight];
        }
        List<BidiText.BidiRun> runs = BidiText.BuildBidiRuns(text);
        string fontFamily = GetFontFamily(font);
        foreach (BidiText.BidiRun run in runs)
        {
            if (string.IsNullOrEmpty(run.GetText()))
            {
                continue;
            }
            StringBuilder classText = new StringBuilder();
            StringBuilder styleText = new StringBuilder();
            if (!overflowHeight.Equals(0f))
            {
                writer.BeginMarker();
                float ratio = overflowHeight / font.GetSize();
                styleText.Append(StringDecoder2.GetString(1580698002)).AppendFormat(StringDecoder2.GetString(1580699196), ratio.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
            }
            else
            {
                if (run.GetIsRtl())
                {
                    writer.BeginMarker();
                    styleText.Append(StringDecoder2.GetString(1580697779));
                }
                else
                {
                    writer.BeginText();
                }
            }
            if (style.GetIsEditable() && attributes.ContainsKey(StyleKey.Invisible) && (bool)attributes[StyleKey.Invisible])
            {
                color = Color.FromArgb(0, color);
            }
            float fontSize = font.GetSize();
            bool enlarged = attributes.ContainsKey(StyleKey.Superscript) && ((TextPosition)attributes[StyleKey.Superscript] == TextPosition.Subscript || (TextPosition)attributes[StyleKey.Superscript] == TextPosition.Superscript);
            // The 1.2 enlargement applies only to the font-size class; the size is restored before
            // it becomes the scale factor, so spacing is computed at the true size.
            if (enlarged)
            {
                fontSize *= 1.2f;
            }
            writer.EndAttribute().SetStyle(AttributeKey2.FontSize, writer.FormatLength(fontSize)).SetStyle(AttributeKey2.FontFamily, fontFamily)
                .SetStyle(AttributeKey2.Color, ColorFormatting.ColorToCss(color));
            classText.Append(writer.ReadValue(out _)).Append(' ');
            if (enlarged)
            {
                fontSize /= 1.2f;
            }
            // The finally block returns the scale factor to 12 even when writing fails, so later
            // text is not scaled wrongly.
            try
            {
                writer.SetScaleFactor(fontSize);
                if (style.GetAlignment() == TextStyleBase.TextAlignment.SystemFonts || style.GetLines().Contains(StripSubsetPrefix(font.GetFontName())))
                {
                    if (!fontFamily.ToLower().Contains(StringDecoder2.GetString(1580697670)))
                    {
                        if (font.GetFont().fuyy() == System.Drawing.FontStyle.Bold || font.IsBold())
                        {
                            styleText.AppendFormat(StringDecoder2.GetString(1580697691), StringDecoder2.GetString(1580697670));
                        }
                    }
                    if (!fontFamily.ToLower().Contains(StringDecoder2.GetString(1580697696)))
                    {
                        if (font.GetFont().fuyy() == System.Drawing.FontStyle.Italic || font.IsItalic())
                        {
                            styleText.AppendFormat(StringDecoder2.GetString(1580697719), StringDecoder2.GetString(1580697696));
                        }
                    }
                    if (font.GetFont().fuyy() == System.Drawing.FontStyle.Underline || (font.GetFlags() & 4) != 0)
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697638));
                    }
                    if (font.GetFont().fuyy() == System.Drawing.FontStyle.Strikeout || (font.GetFlags() & 8) != 0)
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697654));
                    }
                }
                else
                {
                    if (font.IsBold())
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697691), StringDecoder2.GetString(1580697670));
                    }
                    if (font.IsItalic())
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697719), StringDecoder2.GetString(1580697696));
                    }
                    if ((font.GetFlags() & 4) != 0)
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697638));
                    }
                    if ((font.GetFlags() & 8) != 0)
                    {
                        styleText.AppendFormat(StringDecoder2.GetString(1580697629), StringDecoder2.GetString(1580697654));
                    }
                    if (!style.GetIsEditable() && attributes.ContainsKey(StyleKey.Invisible) && (bool)attributes[StyleKey.Invisible])
                    {
                        styleText.Append(StringDecoder2.GetString(1580697795));
                    }
                }
                if (style.GetIsEnabled() && attributes.ContainsKey(StyleKey.WordSpacing))
                {
                    var wordSpacing = (float)attributes[StyleKey.WordSpacing];
                    if (!wordSpacing.Equals(0f))
                    {
                        float scaledSpacing = wordSpacing / writer.GetScaleFactor();
                        styleText.AppendFormat(StringDecoder2.GetString(1580697849), scaledSpacing.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture()));
                    }
                }
                if (style.GetIsEnabled())
                {
                    AppendCorrection(styleText, attributes);
                    float baselineOffset = GetBaselineOffset(font, attributes);
                    if (!baselineOffset.Equals(0f))
                    {
                        writer.EndAttribute().SetStyle(AttributeKey2.LineHeight, writer.FormatLength(baselineOffset));
                        classText.Append(writer.ReadValue(out _)).Append(' ');
                    }
                }
                if (run.GetIsRtl())
                {
                    writer.SetAttribute(AttributeKind2.Dir, StringDecoder2.GetString(1580697989));
                }
                if (style.GetIsEnabled() && attributes.ContainsKey(StyleKey.LetterSpacing))
                {
                    var letterSpacing = (float)attributes[StyleKey.LetterSpacing];
                    writer.EndAttribute().SetStyle(AttributeKey2.LetterSpacing, (letterSpacing / writer.GetScaleFactor()).ToString(StringDecoder2.GetString(1580698457), ColorFormatting.GetCulture()));
                    classText.Append(' ');
                    string spacingClass = writer.ReadValue(out bool known);
                    classText.Append(spacingClass);
                    // When the writer reports the spacing class as new, a fallback rule under the
                    // prefix is also written, with the value scaled by 1.3333333 (3 becomes 4).
                    if (!known)
                    {
                        StringBuilder rule = new StringBuilder();
                        rule.AppendFormat(StringDecoder2.GetString(1580698478), style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }), spacingClass).Append(StringDecoder2.GetString(1580698490));
                        float pixels = letterSpacing * 1.3333333f;
                        rule.AppendFormat(StringDecoder2.GetString(1580698381), pixels.ToString(StringDecoder2.GetString(1580699149), ColorFormatting.GetCulture())).Append(StringDecoder2.GetString(1580698386));
                        styleWriter.WriteRaw(rule.ToString(), 1);
                    }
                }
                result = classText.ToString();
                writer.WriteEscapedText(result);
                if (styleText.Length > 0)
                {
                    writer.SetAttribute(AttributeKind2.Style, styleText.ToString().TrimEnd());
                }
                if (run.GetText() == StringDecoder2.GetString(1580706615))
                {
                    writer.WriteLineBreak().EndElement();
                }
                else
                {
                    writer.AddFormattedText(run.GetText(), true, !style.GetIsSelected() || font.GetFlags() == 0).EndElement();
                }
            }
            finally
            {
                writer.SetScaleFactor(12f);
            }
        }
        return result;
    }

    /// <summary>
    /// System or listed fonts use quoted names: the resolved font first, then the style's
    /// configured font if installed, or a built-in default when neither applies. Embedded fonts use
    /// one of two formats, chosen by whether the glyph table has an entry for a space.
    /// </summary>
    private string GetFontFamily(TextFont font)
    {
        if (style.GetAlignment() == TextStyleBase.TextAlignment.SystemFonts || style.GetLines().Contains(StripSubsetPrefix(font.GetFontName())))
        {
            StringBuilder stringBuilder = new StringBuilder();
            string resolvedName = ResolveFontName(font);
            if (resolvedName != null)
            {
                stringBuilder.Append('"').Append(resolvedName).Append('"');
            }
            if (!string.IsNullOrEmpty(style.GetFontName()) && FontConfiguration.GetInstance().FindFont(style.GetFontName(), font.GetFont().fuyy()) != null)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(StringDecoder2.GetString(1580704150));
                }
                stringBuilder.Append('"').Append(style.GetFontName()).Append('"');
            }
            if (stringBuilder.Length == 0)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580698405));
            }
            return stringBuilder.ToString();
        }
        if (font == null || font.GetFont().fuyw()[' '] != null)
        {
            return string.Format(StringDecoder2.GetString(1580698573), font.GetFontName());
        }
        return string.Format(StringDecoder2.GetString(1580698561), font.GetFontName());
    }

    /// <summary>
    /// Tries the name without its subset prefix. Failing that, it takes the full name, and if that
    /// contains the separator and the style's name, it tries the text before the separator. Returns
    /// null when neither is installed.
    /// </summary>
    private string ResolveFontName(TextFont font)
    {
        string name = StripSubsetPrefix(font.GetFontName());
        if (FontConfiguration.GetInstance().FindFont(name, font.GetFont().fuyy()) != null)
        {
            return name;
        }
        string fullName = StripSubsetPrefix(font.GetFont().fuyu());
        if (fullName.Contains(StringDecoder2.GetString(1580698598)))
        {
            if (fullName.Contains(font.GetFont().fuyy().ToString()))
            {
                name = fullName.Substring(0, fullName.IndexOf(StringDecoder2.GetString(1580698598)));
                if (FontConfiguration.GetInstance().FindFont(name, font.GetFont().fuyy()) != null)
                {
                    return name;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps only the text after the last '+': "XYZABC+Helvetica" gives "Helvetica", and a name
    /// without '+' is unchanged.
    /// </summary>
    private string StripSubsetPrefix(string name)
    {
        string[] parts = name.Split('+');
        string result = parts[parts.Length - 1];
        return result;
    }

    public override void DrawBitmap(PointF position, SizeF size, byte[] data, bool flag1, bool flag2, bool flag3, ObjectMap attributes)
    {
        WriteImage(data, position, size);
    }

    /// <summary>
    /// fwuv mode writes the image data inline with its detected format. Otherwise the bytes are
    /// stored through the codec under a generated name and referenced by the returned uri.
    /// </summary>
    private void WriteImage(byte[] data, PointF position, SizeF size, int? index = null)
    {
        if (style.GetMetrics().fwuv())
        {
            ImageFormat5 format = idGenerator.ResolveFormat(data, IdGenerator.DetectionMode.Auto);
            writer.AddImageData(data, format, size, string.Empty, position, index);
        }
        else
        {
            string name = idGenerator.GenerateFileName(data, IdGenerator.DetectionMode.Auto, out ImageFormat5 format);
            string uri = codec.AddImageBytes(data, format, name);
            writer.AddImage(uri, size, string.Empty, position, index);
        }
    }

    public void DrawBitmap(PointF position, SizeF size, byte[] data, int index)
    {
        WriteImage(data, position, size, index);
    }

    /// <summary>
    /// Writes the page background first when enabled and hidden, then passes each StyledElement3
    /// child, with its name, to the two-argument DrawMap; other children are skipped.
    /// </summary>
    public override void DrawMap(StyledElement3 element, Dictionary<GraphicsPath2, int> paths)
    {
        if (style.GetIsEnabled() && style.GetIsHidden() && pageStarted)
        {
            WritePageBackground();
            pageStarted = false;
        }
        for (int i = 0; i < element.GetChildCount(); i++)
        {
            StyledElement3 child = element[i] as StyledElement3;
            if (child != null)
            {
                DrawMap(child, child.GetName());
            }
        }
    }

    /// <summary>
    /// A new 1×1 Bitmap, whose one pixel starts fully transparent, is saved as PNG and stored
    /// through the codec. EndFigure places it over link areas as the clickable content.
    /// </summary>
    private string CreateTransparentImage()
    {
        string path;
        using (Image image = new Bitmap(1, 1))
        {
            using MemoryStream memoryStream = new MemoryStream();
            image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
            byte[] data = memoryStream.ToArray();
            string name = idGenerator.GenerateFileName(data, IdGenerator.DetectionMode.Auto, out ImageFormat5 format);
            path = codec.AddImageBytes(data, format, name);
        }
        return path;
    }

    /// <summary>
    /// A layer with an angle only pushes that angle and opens nothing; the rotation is applied per
    /// block by AppendRectWithStyle. Any other layer pushes 0 and opens a marker with the layer
    /// class and an optional layer id.
    /// </summary>
    public override void ApplyStyle(ObjectMap attributes)
    {
        if (attributes.ContainsKey(StyleKey.LayerAngle))
        {
            layerAngles.Push((float)attributes[StyleKey.LayerAngle]);
            return;
        }
        layerAngles.Push(0f);
        if (style.GetIsEnabled() && pageStarted)
        {
            WritePageBackground();
            pageStarted = false;
        }
        writer.BeginMarker().SetAttribute(AttributeKind2.Class, style.GetCache().emyg().TrimStart(new char[] { ' ', '.' }) + StringDecoder2.GetString(1580698609));
        if (attributes.ContainsKey(StyleKey.LayerId))
        {
            writer.SetAttribute(AttributeKind2.DataLayer, (string)attributes[StyleKey.LayerId]);
        }
    }

    /// <summary>
    /// A popped 0 means ApplyStyle opened a marker, so it is closed. Every ApplyStyle needs exactly
    /// one Flip to keep the stack and the elements in step.
    /// </summary>
    public override void Flip()
    {
        if (layerAngles.Pop().Equals(0f))
        {
            writer.EndElement();
        }
    }

    private float GetCurrentLayerAngle()
    {
        if (layerAngles.Count > 0)
        {
            return layerAngles.Peek();
        }
        return 0f;
    }

    /// <summary>
    /// Resolves the link target text. Links use their destination, formatted when it starts with a
    /// certain prefix. PageNum jumps look for the region equal to the element's bounds on the
    /// target page and build a fragment from page number and index, prefixed by the page file in
    /// expanded mode. Other listed kinds use the destination or empty; anything else, or an
    /// unmatched region, gives null.
    /// </summary>
    private string GetAnchorTarget(ElementKey element)
    {
        string target = null;
        if (element.GetKind() == AlignmentKind3.Link)
        {
            target = element.GetDestinationName();
            if (string.IsNullOrEmpty(target))
            {
                target = string.Empty;
            }
            else if (target.StartsWith(StringDecoder2.GetString(1580698501), StringComparison.OrdinalIgnoreCase))
            {
                target = string.Format(StringDecoder2.GetString(1580698526), target);
            }
        }
        else if (element.GetKind() == AlignmentKind3.Hidden)
        {
            if (element.GetJump() == PageJumpKind.PageNum && pageRegions != null && pageRegions.Count > 0 && pageRegions.TryGetValue(element.GetPageNumber(), out var regions))
            {
                int pageNumber = element.GetPageNumber();
                for (int i = 0; i < regions.Count; i++)
                {
                    if (regions[i] == element.GetBounds())
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        if (style.GetIsExpanded() && pageFileNames != null && pageFileNames.TryGetValue(pageNumber, out var pageFile))
                        {
                            stringBuilder.Append(pageFile);
                        }
                        target = stringBuilder.AppendFormat(StringDecoder2.GetString(1580698537), pageNumber, i).ToString();
                        break;
                    }
                }
            }
        }
        else if (element.GetKind() == AlignmentKind3.BaseUri || element.GetKind() == AlignmentKind3.Goto || element.GetKind() == AlignmentKind3.Hidden || element.GetKind() == AlignmentKind3.Javascript || element.GetKind() == AlignmentKind3.Named)
        {
            target = element.GetDestinationName();
            if (target == null)
            {
                target = string.Empty;
            }
        }
        return target;
    }

    /// <summary>
    /// The anchor applies to all text drawn until Commit clears it.
    /// </summary>
    public override void SetFont(ElementKey element)
    {
        currentAnchor = new AnchorEntry(GetAnchorTarget(element), element);
    }

    private void BeginAnchor(AnchorEntry anchor)
    {
        if (anchor == null)
        {
            return;
        }
        // AddTitle opens the link element that EndAnchor closes. Link kinds also get a target
        // attribute.
        writer.AddTitle(anchor.GetLabel());
        if (anchor.GetElement().GetKind() == AlignmentKind3.Link)
        {
            writer.SetAttribute(AttributeKind2.Target, StringDecoder2.GetString(1580699336));
        }
    }

    public override void Commit()
    {
        currentAnchor = null;
    }

    private void EndAnchor(AnchorEntry anchor)
    {
        if (anchor != null)
        {
            writer.EndElement();
        }
    }

    public override void DrawShape(MultiLineLabel label)
    {
        currentContent = new ContentHolder(label);
    }

    /// <summary>
    /// Writes a label as an outer and an inner marker, each with a class from styleWriter.NextKey
    /// and its own rules. The text itself goes through WriteTextSpans, whose class list is reused
    /// for each line. Every line becomes a titled element, taking its title from GetSecondLines at
    /// the same index, so that list must be at least as long as GetLines.
    /// </summary>
    private void WriteMultiLineContent(ContentHolder content, string text, TextFont font, Color color, ObjectMap attributes)
    {
        if (content == null)
        {
            return;
        }
        string outerKey = styleWriter.NextKey();
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580698558), outerKey).Append(StringDecoder2.GetString(1580698547)).Append(StringDecoder2.GetString(1580698181))
            .Append(StringDecoder2.GetString(1580698218))
            .Append(StringDecoder2.GetString(1580698386));
        styleWriter.WriteRaw(stringBuilder.ToString(), 2);
        stringBuilder = new StringBuilder();
        writer.BeginMarker().SetAttribute(AttributeKind2.Class, outerKey);
        string textClass = WriteTextSpans(text, font, color, attributes);
        string innerKey = styleWriter.NextKey();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580698558), innerKey).Append(StringDecoder2.GetString(1580698547)).Append(StringDecoder2.GetString(1580698116))
            .Append(StringDecoder2.GetString(1580698158))
            .Append(StringDecoder2.GetString(1580698319))
            .Append(StringDecoder2.GetString(1580698327))
            .Append(StringDecoder2.GetString(1580698362))
            .Append(StringDecoder2.GetString(1580698263))
            .Append(StringDecoder2.GetString(1580698386));
        styleWriter.WriteRaw(stringBuilder.ToString(), 2);
        stringBuilder = new StringBuilder();
        writer.BeginMarker().SetAttribute(AttributeKind2.Class, innerKey);
        for (int i = 0; i < content.GetContent().GetLines().Count; i++)
        {
            writer.AddTitle(content.GetContent().GetSecondLines()[i]).SetAttribute(AttributeKind2.Class, textClass);
            writer.AddFormattedText(content.GetContent().GetLines()[i], true, !style.GetIsSelected() || font.GetFlags() == 0);
            writer.EndElement();
        }
        writer.EndElement();
        writer.EndElement();
        // These rules are written after the markup is closed; the style output is separate, so
        // their order does not depend on the elements.
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580696537), innerKey).Append(StringDecoder2.GetString(1580698547))
            .Append(StringDecoder2.GetString(1580698303))
            .Append(StringDecoder2.GetString(1580698362))
            .Append(StringDecoder2.GetString(1580700998))
            .Append(StringDecoder2.GetString(1580701031))
            .Append(StringDecoder2.GetString(1580700929))
            .Append(StringDecoder2.GetString(1580698386));
        styleWriter.WriteRaw(stringBuilder.ToString(), 2);
        stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580698558), innerKey).Append(StringDecoder2.GetString(1580700970))
            .Append(StringDecoder2.GetString(1580698547))
            .Append(StringDecoder2.GetString(1580700987))
            .Append(StringDecoder2.GetString(1580698386));
        styleWriter.WriteRaw(stringBuilder.ToString(), 2);
        stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580698558), outerKey).AppendFormat(StringDecoder2.GetString(1580701140), innerKey).Append(StringDecoder2.GetString(1580698547))
            .Append(StringDecoder2.GetString(1580701158))
            .Append(StringDecoder2.GetString(1580698386));
        styleWriter.WriteRaw(stringBuilder.ToString(), 2);
        stringBuilder = null;
    }

    public override void __nab04cc0bffeb3ff4f8a7803a()
    {
        currentContent = null;
    }

    public override void SetRegions(IDictionary<int, List<RectangleF>> regions)
    {
        pageRegions = regions;
    }

    /// <summary>
    /// Outside append mode the links are kept as given. When appending, they are rekeyed after the
    /// pages already written, in the order links.Values yields them: with pageCount 3, two link
    /// sets become keys 4 and 5.
    /// </summary>
    public override void __n6c472aed7eeac374d1a626f9(IDictionary<int, IDictionary<ElementKey, RectangleF>> links)
    {
        if (!appendMode)
        {
            pageLinks = links;
            return;
        }
        pageLinks = new Dictionary<int, IDictionary<ElementKey, RectangleF>>();
        int offset = 0;
        foreach (IDictionary<ElementKey, RectangleF> value in links.Values)
        {
            int key = pageCount + 1 + offset++;
            pageLinks.Add(key, value);
        }
    }

    /// <summary>
    /// Nulling after close makes repeated calls harmless. For the style writer it also makes
    /// BeginSection build a new one.
    /// </summary>
    private void CloseReportWriter()
    {
        if (reportWriter != null)
        {
            reportWriter.Close();
            reportWriter.Dispose();
            reportWriter = null;
        }
    }

    private void CloseStyleWriter()
    {
        if (styleWriter != null)
        {
            styleWriter.CloseWriter();
            styleWriter.Dispose();
            styleWriter = null;
        }
    }

    public void DisposeAll()
    {
        CloseReportWriter();
        CloseStyleWriter();
    }

    protected virtual void DisposeManaged(bool disposing)
    {
        if (disposing)
        {
            DisposeAll();
            PageDescriptor.duxw();
        }
    }

    public override void Dispose()
    {
        DisposeManaged(true);
        GC.SuppressFinalize(this);
    }

    private void NotifyOwner(int kind, Range.RangeKind rangeKind)
    {
        if (owner != null)
        {
            owner.__n3b9d9dbc378d622660aa6eff(new Range(kind, 0, rangeKind));
        }
    }

    /// <summary>
    /// Pairs the resolved target text with its element, so queued sub/superscript text keeps the
    /// link it was drawn with.
    /// </summary>
    private sealed class AnchorEntry
    {
        private string label;
        private ElementKey element;
        internal AnchorEntry(string anchorLabel, ElementKey anchorElement)
        {
            label = anchorLabel;
            element = anchorElement;
        }

        internal string GetLabel()
        {
            return label;
        }

        internal ElementKey GetElement()
        {
            return element;
        }
    }

    /// <summary>
    /// Close is ignored so helpers that close their input leave the buffer usable; only
    /// CloseInternal really closes it.
    /// </summary>
    private sealed class NonClosingStream : MemoryStream
    {
        public override void Close()
        {
        }

        public void CloseInternal()
        {
            base.Close();
        }
    }

    private sealed class ContentHolder
    {
        private MultiLineLabel content;
        internal ContentHolder(MultiLineLabel label)
        {
            content = label;
        }

        internal MultiLineLabel GetContent()
        {
            return content;
        }
    }

    /// <summary>
    /// Hash provider that stores images, fonts and vector graphics through the codec. It uses the
    /// renderer's caches and id generator so repeated content maps to one stored path.
    /// </summary>
    internal sealed class ResourceStore : IHashProvider
    {
        private ITextCodec codec;
        private string resultPath;
        private ReportRenderer renderer;
        private readonly bool compress;
        public ResourceStore(ITextCodec textCodec, ReportRenderer owner, bool compressed)
        {
            codec = textCodec;
            renderer = owner;
            compress = compressed;
        }

        public string GetResultPath()
        {
            return resultPath;
        }

        /// <summary>
        /// Exact byte comparison; it confirms a hash match before a cached path is reused.
        /// </summary>
        private static bool BytesEqual(byte[] first, byte[] second)
        {
            if (first.Length != second.Length)
            {
                return false;
            }
            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Equal bytes with an equal hash return the cached path. Otherwise the format and
        /// extension follow the image type, JPEG keeping the default extension, and the data is
        /// stored under a fresh id and cached.
        /// </summary>
        public string ComputeHash(byte[] data, ImageType type, string name)
        {
            string hash = ReportRenderer.ComputeHashHex(new MemoryStream(data));
            renderer.imageBytesByHash.TryGetValue(hash, out byte[] cached);
            if (cached != null && BytesEqual(data, cached))
            {
                renderer.imagePathsByHash.TryGetValue(hash, out var cachedPath);
                return cachedPath;
            }
            ImageFormat5 format = ImageFormat5.Unknown;
            string extension = StringDecoder2.GetString(1580695772);
            switch (type)
            {
                case ImageType.Png:
                    format = ImageFormat5.Png;
                    extension = StringDecoder2.GetString(1580695761);
                    break;
                case ImageType.Jpg:
                    format = ImageFormat5.Jpeg;
                    break;
                case ImageType.Gif:
                    format = ImageFormat5.Gif;
                    extension = StringDecoder2.GetString(1580695786);
                    break;
                case ImageType.Bmp:
                    format = ImageFormat5.Bmp;
                    extension = StringDecoder2.GetString(1580695807);
                    break;
                case ImageType.Tiff:
                    format = ImageFormat5.Tiff;
                    extension = StringDecoder2.GetString(1580695792);
                    break;
            }
            string path = codec.__nbe1a9242bebb2d8bdaf1f108(data, format, renderer.idGenerator.NextId() + extension);
            renderer.imageBytesByHash[hash] = data;
            renderer.imagePathsByHash[hash] = path;
            return path;
        }

        /// <summary>
        /// Same key scheme as font embedding: hash and length plus the extension. An existing entry
        /// supplies the path; otherwise the data is stored and registered under that key.
        /// </summary>
        public string ComputeKeyHash(byte[] data, string name)
        {
            string key = string.Format(StringDecoder2.GetString(1580695684), ReportRenderer.ComputeHashHex(new MemoryStream(data)), data.Length);
            string path = name;
            if (!codec.__n0b184161d1af6615bfac1890(string.Format(StringDecoder2.GetString(1580695684), key, Path.GetExtension(name)), ref path))
            {
                path = codec.AddStreamFile(new MemoryStream(data), name);
                codec.__na4eafa7fec8d70fef51328ff(string.Format(StringDecoder2.GetString(1580695684), key, Path.GetExtension(name)), path);
            }
            return path;
        }

        /// <summary>
        /// Only Svgz data is gzip-compressed; every other format is returned as given.
        /// </summary>
        internal static byte[] ApplyCompression(byte[] data, ImageFormat5 format)
        {
            if (format == ImageFormat5.Svgz)
            {
                return GzipCompressionStream.CompressBytes(data);
            }
            return data;
        }

        /// <summary>
        /// Decodes the data as UTF-8, re-encodes it through ImageExporter2, compresses it when
        /// compress is set and stores it under a generated id. The path is also kept for
        /// GetResultPath.
        /// </summary>
        public string __n4c4bd0aa74778e8c90758d86(byte[] data, string name)
        {
            ImageFormat5 format = compress ? ImageFormat5.Svgz : ImageFormat5.Svg;
            string extension = compress ? StringDecoder2.GetString(1580695727) : StringDecoder2.GetString(1580695706);
            string path = codec.AddImageBytes(ApplyCompression(ImageExporter2.ToUtf8Bytes(Encoding.UTF8.GetString(data)), format), format, renderer.idGenerator.NextId() + extension);
            resultPath = path;
            return path;
        }

        /// <summary>
        /// Stores nothing: it returns the XML fragment taken from the content and keeps it as the
        /// result path.
        /// </summary>
        public string __n4c4bd0aa74778e8c90758d86(string content, string name)
        {
            resultPath = ImageExporter2.ExtractXmlFragment(content);
            return resultPath;
        }
    }
}
