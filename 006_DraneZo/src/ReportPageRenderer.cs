/*
 * Turns GraphicsRecorder callbacks for pages, text, lists, links, layers and graphics into markup
 * written through ContentWriter2. Style rules collect in a BlockWriter2 over an in-memory buffer,
 * and fonts and images go out through the IStreamTextCodec, reused by content hash. In multi-page
 * mode BeginPage opens a new page file and EndPage saves it; otherwise OnLayerBegun opens one file
 * and EndDocument or FlushRendering saves it. Saving either inlines the style buffer into the
 * page's head element, writes it per page, or writes it once at the end, split into parts joined
 * by import lines when the block writer recorded block offsets. Derived classes supply the
 * document-part start and end and the XML namespace. Shared state between calls (current page
 * size, pending page header, queued sub- and superscript runs, active hyperlink and label, layer
 * rotation stack) makes the callback order matter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

///<hidden/>
internal abstract class ReportPageRenderer : GraphicsRecorder
{
    /// <summary>
    /// Sink over the current page stream and style writer. OpenPageStream replaces it for each file
    /// opened, and CloseSink closes and clears it after every save, so it is null between a save
    /// and the next open.
    /// </summary>
    private ContentSink mSink;
    /// <summary>
    /// Supplies file names for stored images and raster output, and the running names to which
    /// ImageResourceSink appends extensions.
    /// </summary>
    private readonly SequentialNameBuilder mNameBuilder;
    /// <summary>
    /// Created by the first OpenPageStream and afterwards only pointed at each new sink with
    /// SetWriter, so settings made on it, such as the scaled flag, persist across pages.
    /// </summary>
    private ContentWriter2 mWriter;
    private readonly string mTitle;
    /// <summary>
    /// Records whether the last block written in the non-positioned layout was a list or a
    /// paragraph. AppendPath uses it to end a list only when leaving one, and BeginListItem to open
    /// a list only once.
    /// </summary>
    private TextBlockState mBlockState;
    /// <summary>
    /// Null until the first AddText. FindListStyle and Repeat both read it, so list items and list
    /// counters need a prior AddText.
    /// </summary>
    private List<ListStyleEntry> mListStyles;
    private readonly BaseElement mOptions;
    /// <summary>
    /// Size of the page most recently begun. BeginPage sets both after writing the page element,
    /// and the positioned writers and RenderGroup use them as the page extent.
    /// </summary>
    private float mPageWidth;
    private float mPageHeight;
    /// <summary>
    /// Largest width and height over all pages so far, written by WriteBodySize as the fixed body
    /// size.
    /// </summary>
    private float mMaxWidth;
    private float mMaxHeight;
    /// <summary>
    /// Running page file number. OpenPageStream pre-increments it to pick the name of the file it
    /// opens, SavePageOutput pre-increments it again when the codec has no resource streams, and
    /// both Map methods reset it after filling mPageFileNames.
    /// </summary>
    private int mFileIndex;
    private readonly IStreamTextCodec mCodec;
    /// <summary>
    /// For fragments, EndDocument writes nothing, OnLayerBegun opens no new single file once a page
    /// exists, and IndexNested renumbers link pages after the current page count.
    /// </summary>
    private readonly bool mIsFragment;
    private readonly string mFileName;
    private BlockWriter2 mBlockWriter;
    /// <summary>
    /// In-memory buffer behind mBlockWriter. Its bytes become the inline style element, the
    /// per-page style file or the shared style file, depending on the output mode.
    /// </summary>
    private MemoryStream mCssStream;
    private Stream mPageStream;
    private readonly ConfigNode4 mConfig;
    /// <summary>
    /// Format taken from the codec separator and combined with mCssIndex into the style file name.
    /// When it is null, the fallback name used by OpenPageStream and SaveCss applies.
    /// </summary>
    private readonly string mCssNameFormat;
    private string mCssName;
    /// <summary>
    /// Number of style buffers begun. OpenPageStream raises it for each new buffer, and it fills
    /// the format placeholder and the import part names.
    /// </summary>
    private int mCssIndex;
    /// <summary>
    /// Counts BeginPage calls. It decides when base styles are written, keys the link table and,
    /// through mPageNumberMap, the anchor table.
    /// </summary>
    private int mPageCount;
    /// <summary>
    /// Chosen in OpenPageStream by whether the page style has a fixed size, and written with
    /// uniform page borders.
    /// </summary>
    private string mBorderStyle;
    /// <summary>
    /// Set by BeginHyperlink and cleared by Transform. Queued script runs keep their own copy in
    /// mScriptLinks.
    /// </summary>
    private TextLink mCurrentLink;
    /// <summary>
    /// Set by BeginLabel and cleared by Finish. While it is set, WriteTextRun sends every run to
    /// WriteLabel instead of the link and text writers.
    /// </summary>
    private BookmarkHolder mCurrentLabel;
    private readonly IRecursiveVisitor mVisitor;
    /// <summary>
    /// Allocated only in multi-page mode. Maps a 1-based page file number to its file name; the Map
    /// methods fill it ahead of time, and OpenPageStream, SavePageOutput and page links read it.
    /// </summary>
    private Dictionary<int, string> mPageFileNames;
    /// <summary>
    /// Source of the invisible image laid over link areas. It is created once on first need and
    /// then reused; with everything embedded it is an empty string.
    /// </summary>
    private string mTransparentImage;
    /// <summary>
    /// Numbers page elements in BeginPage order in the positioned layout, independent of the file
    /// numbering.
    /// </summary>
    private int mPageIdCounter;
    /// <summary>
    /// True from BeginPage until the first of AppendPath, Merge (precise layout only) or BeginLayer
    /// writes the page header. The header is therefore written once per page, and only when content
    /// arrives.
    /// </summary>
    private bool mPageStarted;
    /// <summary>
    /// Baseline offset shared by the queued sub/superscript runs; a different baseline forces the
    /// queue to be flushed.
    /// </summary>
    private float mBaseline;
    /// <summary>
    /// Attributes from the three-argument BeginPage, possibly null. With ExcludeMargins, several
    /// methods index its TopMargin entry, so that option needs a set containing it.
    /// </summary>
    private AttributeSet mPageAttributes;
    /// <summary>
    /// Inverse of the options page map, built once by InitPageNumberMap. It translates the running
    /// page count into the page number used for anchors.
    /// </summary>
    private IDictionary<int, int> mPageNumberMap = new Dictionary<int, int>();
    /// <summary>
    /// Anchor rectangles per page number, replaced by Index. EndPage writes them as named targets,
    /// and GetLinkTarget matches link rectangles against them.
    /// </summary>
    private IDictionary<int, List<RectangleF>> mAnchors = new Dictionary<int, List<RectangleF>>();
    /// <summary>
    /// Link areas per page, keyed by the running page count. EndPage draws each one as a
    /// transparent image inside a link.
    /// </summary>
    private IDictionary<int, IDictionary<ActionReader, RectangleF>> mLinks = new Dictionary<int, IDictionary<ActionReader, RectangleF>>();
    /// <summary>
    /// One entry per open layer: the layer angle, or 0 for an ordinary layer. The top entry is the
    /// rotation AppendPath and Fill apply.
    /// </summary>
    private Stack<float> mLayerRotation = new Stack<float>();
    /// <summary>
    /// First class of every positioned text block. It stays empty until WriteBaseStyles reads it.
    /// </summary>
    private string mDefaultTextStyle = string.Empty;
    /// <summary>
    /// Border class names whose rule has already been emitted, so each rule is written once for the
    /// renderer's life instead of once per page.
    /// </summary>
    private List<string> mDefinedPageStyles = new List<string>();
    /// <summary>
    /// Level passed to the most recent Label call, which is also the level of any runs still
    /// queued.
    /// </summary>
    private ScriptLevel mScriptLevel = ScriptLevel.Regular;
    /// <summary>
    /// Holds the queued sub/superscript text; with the next two lists it keeps the run's link and
    /// attributes, one entry per run at the same index.
    /// </summary>
    private IList<string> mScriptTexts = new List<string>();
    private IList<TextLink> mScriptLinks = new List<TextLink>();
    private IList<AttributeSet> mScriptAttributes = new List<AttributeSet>();
    /// <summary>
    /// Keyed by content hash. ImageResourceSink keeps the bytes to confirm a hash match and the
    /// stored file name to return for repeated images.
    /// </summary>
    private Dictionary<string, byte[]> mImageData = new Dictionary<string, byte[]>();
    private Dictionary<string, string> mImageNames = new Dictionary<string, string>();

    /// <summary>
    /// Hooks a subclass implements. BeginDocumentFile calls BeginDocumentPart and EndDocumentPart
    /// around the document header, and GetXmlNamespace also decides how SavePageOutput locates the
    /// head element.
    /// </summary>
    protected abstract void BeginDocumentPart();
    protected abstract void EndDocumentPart();
    protected abstract string GetXmlNamespace();

    /// <summary>
    /// Reads the encoder and separator from the codec once, prepares a first style buffer and
    /// resets the SVG exporter's global counter. The options object is kept and consulted on almost
    /// every later call.
    /// </summary>
    protected ReportPageRenderer(BaseElement options, string fileResource, string title, IStreamTextCodec codec, IRecursiveVisitor visitor, bool isFragment = false)
    {
        // The codec may not be null, since everything written leaves through it.
        Guard.NotNull(codec, StringTable5.Lookup(-844750446));
        // Only the file-name part is kept; page file names are derived from it.
        mFileName = Path.GetFileName(fileResource);
        mTitle = title;
        mOptions = options;
        mNameBuilder = new SequentialNameBuilder();
        mCodec = codec;
        mVisitor = visitor;
        mIsFragment = isFragment;
        mConfig = mCodec.GetEncoder();
        mCssNameFormat = mCodec.GetSeparator();
        // With per-page style files, a default format is supplied when the codec gives none, so
        // every page buffer gets its own numbered name.
        if (options.GetOutputMode().IsCssPerPage())
        {
            if (mCssNameFormat == null)
            {
                mCssNameFormat = StringTable5.Lookup(-844750429);
            }
        }
        // In single-file output this buffer is the one that lasts. OpenPageStream replaces it only
        // in multi-page mode with embedded or per-page styles, or after CloseBlockWriter has
        // cleared it.
        mCssStream = new MemoryStream();
        mBlockWriter = new BlockWriter2(mCssStream, options.GetCssClassPrefix());
        // Reset here and again on dispose, so the numbering inside exported SVG starts over for
        // each renderer.
        SvgExporter.ResetGlobalCounter();
        if (mOptions.IsMultiPage())
        {
            // Stays null in single-file mode; the code reading it checks IsMultiPage first.
            mPageFileNames = new Dictionary<int, string>();
        }
    }

    private TextBlockState GetBlockState()
    {
        return mBlockState;
    }

    private void SetListState()
    {
        mBlockState = TextBlockState.List;
    }

    private void SetParagraphState()
    {
        mBlockState = TextBlockState.Paragraph;
    }

    protected ContentWriter2 GetTextWriter()
    {
        return mWriter;
    }

    /// <summary>
    /// Linear search that returns the first style whose name matches, so with duplicate names the
    /// earliest AddText wins. An unknown name raises ArgumentException carrying that name.
    /// </summary>
    private ListStyleEntry FindListStyle(string name)
    {
        foreach (ListStyleEntry style in mListStyles)
        {
            if (style.GetName() == name)
            {
                return style;
            }
        }
        throw new ArgumentException(name);
    }

    /// <summary>
    /// Runs only when no page map is configured, adding a name for each of the GetPendingLevel
    /// pages after those already mapped. Example: two names mapped, mFileIndex at 2 and three
    /// pending; keys 3, 4 and 5 get the names for 3, 4 and 5, then mFileIndex returns to 2 so
    /// OpenPageStream's increments land on the same keys.
    /// </summary>
    private void MapPendingPages()
    {
        if (mOptions.GetPageMap() != null && mOptions.GetPageMap().Count > 0)
        {
            return;
        }
        int count = mPageFileNames.Count;
        for (int i = 1; i <= GetPendingLevel(); i++)
        {
            mPageFileNames.Add(i + count, MakePageFileName(++mFileIndex));
        }
        mFileIndex = count;
    }

    /// <summary>
    /// Runs only with a non-empty page map, adding one name per map entry after the existing ones.
    /// It then sets mFileIndex to 0, so the next page opened uses file number 1.
    /// </summary>
    private void MapPageMap()
    {
        if (mOptions.GetPageMap() == null || mOptions.GetPageMap().Count == 0)
        {
            return;
        }
        int count = mPageFileNames.Count;
        for (int i = 1; i <= mOptions.GetPageMap().Count; i++)
        {
            mPageFileNames.Add(i + count, MakePageFileName(++mFileIndex));
        }
        mFileIndex = 0;
    }

    /// <summary>
    /// In multi-page mode it fills the page-name table, adding page-map names only before the first
    /// page. In single-file mode it opens the one output file, except for a fragment that already
    /// has pages.
    /// </summary>
    public override void OnLayerBegun()
    {
        if (mOptions.IsMultiPage())
        {
            MapPendingPages();
            if (mPageCount == 0)
            {
                MapPageMap();
            }
        }
        if (mIsFragment && !mOptions.IsMultiPage() && mPageCount > 0)
        {
            return;
        }
        if (!mOptions.IsMultiPage())
        {
            BeginDocumentFile();
        }
    }

    /// <summary>
    /// Inserts the number before the extension, so "report.html" with 3 gives "report3.html".
    /// </summary>
    private string MakePageFileName(int index)
    {
        return Path.GetFileNameWithoutExtension(mFileName) + index.ToString(CultureInfo.InvariantCulture) + Path.GetExtension(mFileName);
    }

    /// <summary>
    /// Opens the output for the next file and connects writer, sink and style buffer to it. It runs
    /// for every page in multi-page mode and once otherwise.
    /// </summary>
    internal void OpenPageStream()
    {
        mBorderStyle = mOptions.GetPageStyle().IsFixedSize() ? StringTable5.Lookup(-844750268) : StringTable5.Lookup(-844750416);
        IResourceStreams streams = mCodec as IResourceStreams;
        string pageFileName = null;
        // Named streams from the codec are used only when it implements IResourceStreams.
        // Otherwise the page is built in memory and handed over by name in SavePageOutput.
        if (streams != null && mOptions.IsMultiPage())
        {
            int index = ++mFileIndex;
            // A precomputed name wins; a number beyond the table gets a name made on the spot.
            pageFileName = mPageFileNames.ContainsKey(index) ? mPageFileNames[index] : MakePageFileName(index);
        }
        mPageStream = streams != null ? streams.OpenStream(mOptions.IsMultiPage() ? pageFileName : mFileName) : new MemoryStream();
        // A fresh style buffer is started per page when multi-page output embeds styles or writes
        // them per page, and whenever the previous writer was closed. Because && binds tighter
        // than ||, the null check alone is enough to start one.
        if ((mOptions.GetOutputMode().IsEmbedAll() || mOptions.GetOutputMode().IsCssPerPage()) && mOptions.IsMultiPage() || mBlockWriter == null)
        {
            mCssStream = new MemoryStream();
            mBlockWriter = new BlockWriter2(mCssStream, mOptions.GetCssClassPrefix());
            mCssIndex++;
        }
        else if (mCssIndex == 0)
        {
            // With a shared buffer the index is still raised to 1 once, so the first formatted
            // name is numbered 1.
            mCssIndex++;
        }
        // Per-page styles put mCssIndex into the format's placeholder, giving a distinct name per
        // buffer. Otherwise the format is used as it is, and it may be null.
        mCssName = mOptions.GetOutputMode().IsCssPerPage() && mCssNameFormat != null ? string.Format(mCssNameFormat, mCssIndex) : mCssNameFormat;
        // The sink gets an entry for the style name, or for a fallback name when none is set.
        mSink = new StreamContentSink(mPageStream, mBlockWriter, mConfig, mCssName != null ? mConfig.CreateEntry(mCssName) : mConfig.CreateEntry(StringTable5.Lookup(-844750255)));
        // The first call builds the writer and sets its scaled mode from the absolute-positioning
        // option; later calls only redirect it to the new sink.
        if (mWriter == null)
        {
            mWriter = new ContentWriter2(mSink);
            mWriter.SetScaled(mOptions.UseAbsolutePositioning());
            return;
        }
        mWriter.SetWriter(mSink);
    }

    /// <summary>
    /// Writes the start of an output file: it opens the stream, lets the subclass wrap the
    /// namespace-aware document start, then writes the title.
    /// </summary>
    private void BeginDocumentFile()
    {
        OpenPageStream();
        BeginDocumentPart();
        mWriter.WriteDecorated(GetXmlNamespace(), mOptions.UseAbsolutePositioning()).SetLineWidth();
        EndDocumentPart();
        mWriter.WriteNamedText(mTitle).SaveState().SetCharSpacing();
        // Base styles go into the first file's buffer: before any page in single-file mode (count
        // 0), and on page 1 in multi-page mode, because BeginPage counts first. They also go into
        // every page when each page has its own styles.
        if (mOptions.IsMultiPage() && mPageCount == 1 || (mPageCount == 0 || mOptions.GetOutputMode().IsCssPerPage()))
        {
            WriteBaseStyles();
        }
    }

    /// <summary>
    /// Writes the shared font and class rules. Every selector is built from the class prefix
    /// stripped of leading spaces and dots, so " .rp" becomes "rp".
    /// </summary>
    private void WriteBaseStyles()
    {
        string prefix = mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.');
        StringBuilder css;
        // Two font descriptions share their first two entries and differ only in the third; each
        // is registered under its own prefixed name.
        StringTable4 regular = new StringTable4();
        regular.SetEntry45(StringTable5.Lookup(-844750239));
        regular.SetEntry43(StringTable5.Lookup(-844750222));
        regular.SetEntry47(StringTable5.Lookup(-844750333));
        StringTable4 secondary = new StringTable4();
        secondary.SetEntry45(StringTable5.Lookup(-844750239));
        secondary.SetEntry43(StringTable5.Lookup(-844750222));
        secondary.SetEntry47(StringTable5.Lookup(-844750314));
        mWriter.SetFont(string.Format(StringTable5.Lookup(-844750310), prefix), regular).SetFont(string.Format(StringTable5.Lookup(-844750293), prefix), secondary);
        // Extra class rules are written only for absolute positioning. Some are added only for
        // precise layout in vector raster mode, or when extra styles are enabled.
        if (mOptions.UseAbsolutePositioning())
        {
            css = new StringBuilder();
            css.AppendFormat(StringTable5.Lookup(-844750276), prefix).Append(StringTable5.Lookup(-844750129))
               .AppendFormat(StringTable5.Lookup(-844750276), prefix).Append(StringTable5.Lookup(-844750102)).Append(StringTable5.Lookup(-844750190))
               .AppendFormat(StringTable5.Lookup(-844750057), prefix).Append(StringTable5.Lookup(-844750056)).Append('\n')
               .AppendFormat(StringTable5.Lookup(-844749906), prefix).Append(StringTable5.Lookup(-844749890))
               .AppendFormat(StringTable5.Lookup(-844747709), prefix).Append(StringTable5.Lookup(-844747690))
               .AppendFormat(StringTable5.Lookup(-844747709), prefix).Append(StringTable5.Lookup(-844747670));
            if (mOptions.IsPreciseLayout())
            {
                if (mOptions.GetRasterImageMode() == RasterImageMode.Vector)
                {
                    css.AppendFormat(StringTable5.Lookup(-844747768), prefix).Append(StringTable5.Lookup(-844747738));
                }
            }
            if (mOptions.HasExtraStyles())
            {
                css.AppendFormat(StringTable5.Lookup(-844747579), prefix).Append(StringTable5.Lookup(-844747560));
            }
            mBlockWriter.WriteText(css.ToString(), 2);
            // Setting Length to 0 reuses the builder, so each WriteText call gets only the rules
            // appended since the previous one; all three are written at level 2.
            css.Length = 0;
            css.Append(StringTable5.Lookup(-844747525)).AppendFormat(StringTable5.Lookup(-844750057), prefix).Append(StringTable5.Lookup(-844747625));
            mBlockWriter.WriteText(css.ToString(), 2);
            css.Length = 0;
            css.AppendFormat(StringTable5.Lookup(-844747591), prefix).Append(StringTable5.Lookup(-844747448));
            mBlockWriter.WriteText(css.ToString(), 2);
        }
        // ReadText turns the parameters just set into a class name, kept as mDefaultTextStyle,
        // which AppendPath puts first on every positioned text block.
        mWriter.StrokePath().WriteParameter(ItemKey.Position, StringTable5.Lookup(-844747502)).WriteParameter(ItemKey.Overflow, StringTable5.Lookup(-844747485));
        bool exists;
        mDefaultTextStyle = mWriter.ReadText(out exists);
    }

    /// <summary>
    /// Two SaveState calls are written before the file is saved. In multi-page mode this runs from
    /// EndPage, otherwise from FlushRendering.
    /// </summary>
    private void EndDocumentFile()
    {
        mWriter.SaveState().SaveState();
        SavePageOutput();
    }

    /// <summary>
    /// Saves the current file. It flushes the sink, optionally rewrites the page with its style
    /// rules inlined, passes the bytes to the codec and closes the sink. mPageStream must still be
    /// open, so it runs once per OpenPageStream.
    /// </summary>
    internal void SavePageOutput()
    {
        mSink.Flush();
        // Rewound so that either the XML reader or the codec reads the page from its start.
        mPageStream.Seek(0L, SeekOrigin.Begin);
        XmlDocument document;
        XmlTextReader reader;
        XmlNode head;
        XmlElement style;
        XmlNamespaceManager namespaces;
        // Embedded styles: the page is parsed as XML, a style element holding the whole style
        // buffer as UTF-8 text is appended to its head, and the document is written back over the
        // page stream.
        if (mOptions.GetOutputMode().IsEmbedAll())
        {
            document = new XmlDocument();
            reader = new XmlTextReader(mPageStream);
            reader.ProhibitDtd = false;
            reader.XmlResolver = new LocalXmlResolver();
            document.Load(reader);
            // Without a namespace the head is selected directly. With one, a prefix is bound to
            // the subclass namespace for the query, and the style element is created in that
            // namespace so it sits in the same vocabulary as the head.
            if (string.IsNullOrEmpty(GetXmlNamespace()))
            {
                head = document.SelectSingleNode(StringTable5.Lookup(-844747466));
                style = document.CreateElement(StringTable5.Lookup(-844747323));
            }
            else
            {
                namespaces = new XmlNamespaceManager(document.NameTable);
                namespaces.AddNamespace(StringTable5.Lookup(-844747319), GetXmlNamespace());
                head = document.SelectSingleNode(StringTable5.Lookup(-844747300), namespaces);
                style = document.CreateElement(StringTable5.Lookup(-844747323), GetXmlNamespace());
            }
            // A page without a head element cannot take inline styles, so saving stops with an
            // ApplicationException.
            if (head == null)
            {
                throw new ApplicationException(StringTable5.Lookup(-844747267));
            }
            style.SetAttribute(StringTable5.Lookup(-844747364), StringTable5.Lookup(-844747359));
            // The block writer is flushed before the buffer is read, so rules it still holds end
            // up in the style element.
            mBlockWriter.FlushWriter();
            mCssStream.Seek(0L, SeekOrigin.Begin);
            style.InnerText = Encoding.UTF8.GetString(mCssStream.ToArray());
            head.AppendChild(style);
            // Truncated before saving; otherwise a shorter rewritten document would leave the tail
            // of the old bytes in the stream.
            mPageStream.SetLength(0L);
            document.Save(mPageStream);
            mPageStream.Seek(0L, SeekOrigin.Begin);
            // Closing the block writer clears it, so the next OpenPageStream starts a new buffer.
            CloseBlockWriter();
        }
        else if (mOptions.GetOutputMode().IsCssPerPage() && mOptions.IsMultiPage())
        {
            // Per-page style files are written alongside each page; shared styles instead wait for
            // FlushRendering.
            SaveCss();
        }
        // With resource streams the stream is only closed here. Otherwise the page goes to
        // ReadToken under a name computed now, because OpenPageStream computes names only when
        // resource streams exist.
        IResourceStreams streams = mCodec as IResourceStreams;
        if (streams != null)
        {
            streams.CloseStream(mPageStream);
        }
        else
        {
            string pageFileName = null;
            if (mOptions.IsMultiPage())
            {
                int index = ++mFileIndex;
                pageFileName = mPageFileNames.ContainsKey(index) ? mPageFileNames[index] : MakePageFileName(index);
            }
            mCodec.ReadToken(mPageStream, mOptions.IsMultiPage() ? pageFileName : mFileName);
        }
        // The cleared sink marks the file as saved.
        CloseSink();
    }

    /// <summary>
    /// Writes the style buffer as a file. It is split into parts when the block writer's offsets
    /// leave more than one block, and otherwise written in one piece under the style name or the
    /// fallback.
    /// </summary>
    private void SaveCss()
    {
        mBlockWriter.FlushWriter();
        mCssStream.Seek(0L, SeekOrigin.Begin);
        // More than one offset, or a single offset short of the buffer's end, means there are at
        // least two blocks.
        if (mBlockWriter.GetBlockOffsets().Count > 1 || mBlockWriter.GetBlockOffsets().Count == 1 && mBlockWriter.GetBlockOffsets()[0] < mCssStream.Length)
        {
            SplitAndWritePages(mCssName ?? StringTable5.Lookup(-844750255), mCssIndex, mBlockWriter, mCssStream, mCodec);
        }
        else
        {
            mCodec.WriteStream(mCssStream, mCssName ?? StringTable5.Lookup(-844750255));
        }
        // The buffer is released, and mBlockWriter stays null until OpenPageStream makes another.
        CloseBlockWriter();
    }

    /// <summary>
    /// Writes the stream as several files cut at the block offsets; the stream must be positioned
    /// at its start. Example: offsets 100 and 250 in 400 bytes. Bytes 0–99, prefixed with the
    /// imports, go to name; bytes 100–249 go to the part 1 name; bytes 250–399 go to the part 2
    /// name.
    /// </summary>
    internal static void SplitAndWritePages(string name, int index, BlockWriter2 writer, Stream stream, IStreamTextCodec codec)
    {
        int part = 0;
        byte[] block;
        MemoryStream blockStream;
        string[] partNames;
        int offset;
        StringBuilder imports = new StringBuilder();
        partNames = new string[writer.GetBlockOffsets().Count];
        // The first pass only names the parts and builds the import header. Offset 0 belongs to
        // the main file, which needs no import.
        for (; part < writer.GetBlockOffsets().Count; part++)
        {
            if (part > 0)
            {
                AddImport(part, partNames, codec, index, imports);
            }
        }
        // A tail after the last offset becomes one more part. The array has one slot per offset:
        // parts before the last offset use all but one slot, and the tail takes the last.
        if (writer.GetBlockOffsets()[writer.GetBlockOffsets().Count - 1] + 1 < stream.Length)
        {
            AddImport(part, partNames, codec, index, imports);
        }
        byte[] rest;
        byte[] header = Encoding.UTF8.GetBytes(imports.ToString());
        part = 0;
        offset = 0;
        // The second pass reads consecutive blocks, each running from the previous offset to the
        // next, so the stream position and offset stay in step.
        for (; part < writer.GetBlockOffsets().Count; part++)
        {
            block = new byte[writer.GetBlockOffsets()[part] - offset];
            stream.Read(block, 0, block.Length);
            offset = writer.GetBlockOffsets()[part];
            // Only the first block is prefixed with the imports, which therefore head the main
            // style file.
            if (part == 0)
            {
                blockStream = new MemoryStream();
                blockStream.Write(header, 0, header.Length);
                blockStream.Write(block, 0, block.Length);
                blockStream.Seek(0L, SeekOrigin.Begin);
            }
            else
            {
                blockStream = new MemoryStream(block);
            }
            codec.WriteStream(blockStream, part == 0 ? name : partNames[part - 1]);
        }
        // Bytes past the last offset are written under the last name assigned in the first pass.
        if (offset + 1 < stream.Length)
        {
            rest = new byte[stream.Length - offset];
            stream.Read(rest, 0, rest.Length);
            codec.WriteStream(new MemoryStream(rest), partNames[part - 1]);
        }
    }

    /// <summary>
    /// Names part number part of style buffer index. It asks the codec first, falls back to a name
    /// formatted from index and part, then appends an import line quoting that name in single
    /// quotes.
    /// </summary>
    private static void AddImport(int part, string[] partNames, IStreamTextCodec codec, int index, StringBuilder imports)
    {
        partNames[part - 1] = codec.FormatRange(index, part);
        if (partNames[part - 1] == null)
        {
            partNames[part - 1] = string.Format(StringTable5.Lookup(-844747342), index, part);
        }
        imports.Append(StringTable5.Lookup(-844747189)).Append('\'').Append(partNames[part - 1]).Append(StringTable5.Lookup(-844747172));
    }

    /// <summary>
    /// Only fixed-size page styles get a body rule, sized to the largest page seen and written at
    /// level 1. With pages of 612×792 and 842×595, the rule uses 842 and 792.
    /// </summary>
    private void WriteBodySize()
    {
        if (!mOptions.GetPageStyle().IsFixedSize())
        {
            return;
        }
        StringBuilder css = new StringBuilder(StringTable5.Lookup(-844747166));
        css.AppendLine();
        css.AppendLine(StringTable5.Lookup(-844747137) + mWriter.FormatNumber(mMaxWidth) + StringTable5.Lookup(-844749501));
        css.AppendLine(StringTable5.Lookup(-844747251) + mWriter.FormatNumber(mMaxHeight) + StringTable5.Lookup(-844749501));
        css.AppendLine(StringTable5.Lookup(-844751289));
        mBlockWriter.WriteText(css.ToString(), 1);
    }

    /// <summary>
    /// Fragments write nothing here; their output is finished only when FlushRendering is called
    /// directly.
    /// </summary>
    public override void EndDocument()
    {
        if (mIsFragment)
        {
            return;
        }
        FlushRendering();
    }

    /// <summary>
    /// In single-file mode it adds the body size and saves the file. Shared styles (neither
    /// embedded nor per page) are then written once, as the last step. Multi-page files were
    /// already saved by EndPage.
    /// </summary>
    public void FlushRendering()
    {
        if (!mOptions.IsMultiPage())
        {
            WriteBodySize();
            EndDocumentFile();
        }
        if (!mOptions.GetOutputMode().IsEmbedAll() && !mOptions.GetOutputMode().IsCssPerPage())
        {
            SaveCss();
        }
    }

    /// <summary>
    /// Writes the page wrapper sections and the page-size classes. It is called from the first
    /// content of a page, so a page without content gets none.
    /// </summary>
    private void WritePageHeader()
    {
        mWriter.BeginSection().WriteOperand(AttributeKind.Class, string.Format(StringTable5.Lookup(-844747238), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.'), StringTable5.Lookup(-844747219)));
        // The inner section is positioned and as wide as the page; the next ReadText yields its
        // class.
        mWriter.BeginSection().StrokePath().WriteParameter(ItemKey.Position, StringTable5.Lookup(-844750222)).WriteParameter(ItemKey.Width, mWriter.FormatNumber(mPageWidth));
        StringBuilder classes = new StringBuilder();
        string heightClass;
        bool exists;
        classes.Append(mWriter.ReadText(out exists)).Append(' ');
        // The height parameter is written twice. First comes a tenth of the page height (79.2 for
        // 792), whose class goes on the element. Then the full height is passed to the ReadText
        // overload under a name built from the prefix and that tenth-height class.
        mWriter.StrokePath().WriteParameter(ItemKey.Height, mWriter.FormatNumber(mPageHeight / 10f));
        heightClass = mWriter.ReadText(out exists);
        classes.Append(heightClass);
        mWriter.StrokePath().WriteParameter(ItemKey.Height, mWriter.FormatNumber(mPageHeight));
        mWriter.ReadText(string.Format(StringTable5.Lookup(-844747214), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.'), heightClass), out exists);
        // Both collected class names are handed to WriteComment as one space-separated list.
        mWriter.WriteComment(classes.ToString());
    }

    /// <summary>
    /// Marks the header as pending, counts the page, notifies the visitor and opens the page file
    /// in multi-page mode. For absolute positioning it also writes the page element with size,
    /// margins and a border class.
    /// </summary>
    public override void BeginPage(float width, float height)
    {
        mPageStarted = true;
        mPageCount++;
        // The visitor hears of the page before its file opens, and of its end in EndPage after the
        // file is saved.
        NotifyVisitor(1, PageEvent.BreakKind.Begin);
        if (mOptions.IsMultiPage())
        {
            BeginDocumentFile();
        }
        PageStyle style;
        LengthValue border;
        string borderClass;
        float pageHeight = height;
        // With margins excluded, the page element is shorter by the top margin, while mPageHeight
        // keeps the full height.
        if (mOptions.ExcludeMargins())
        {
            pageHeight -= (float)mPageAttributes[PropertyKey.TopMargin];
        }
        if (mOptions.UseAbsolutePositioning())
        {
            // Page ids come from their own counter, so they number pages in order across all
            // files.
            mWriter.BeginSection().WriteOperand(AttributeKind.Id, string.Format(StringTable5.Lookup(-844747071), mPageIdCounter++)).StrokePath()
                .WriteParameter(ItemKey.FontSize, StringTable5.Lookup(-844747054))
                .WriteParameter(ItemKey.LineHeight, StringTable5.Lookup(-844747048))
                .WriteParameter(ItemKey.Width, mWriter.FormatNumber(width))
                .WriteParameter(ItemKey.Height, mWriter.FormatNumber(pageHeight));
            style = mOptions.GetPageStyle();
            // With ApplyPageMargins, the page style's margins are scaled down by 12 and written
            // side by side; otherwise a single margin value is written.
            if (mOptions.ApplyPageMargins())
            {
                style.GetMarginTop().GetValue().ScaleDown(12f);
                style.GetMarginRight().GetValue().ScaleDown(12f);
                style.GetMarginBottom().GetValue().ScaleDown(12f);
                style.GetMarginLeft().GetValue().ScaleDown(12f);
                mWriter.WriteParameter(ItemKey.MarginTop, style.GetMarginTop().ToString())
                    .WriteParameter(ItemKey.MarginRight, style.GetMarginRight().ToString())
                    .WriteParameter(ItemKey.MarginBottom, style.GetMarginBottom().ToString())
                    .WriteParameter(ItemKey.MarginLeft, style.GetMarginLeft().ToString());
            }
            else
            {
                mWriter.WriteParameter(ItemKey.Margin, StringTable5.Lookup(-844747028));
            }
            LengthValue top = style.GetBorderTop().Clone();
            LengthValue bottom = style.GetBorderBottom().Clone();
            LengthValue left = style.GetBorderLeft().Clone();
            LengthValue right = style.GetBorderRight().Clone();
            top.ScaleDown(12f);
            right.ScaleDown(12f);
            bottom.ScaleDown(12f);
            left.ScaleDown(12f);
            border = style.GetBorderWidth().Clone();
            border.ScaleDown(12f);
            bool exists;
            // When all four sides equal the overall border width, one style-and-width pair is
            // written; otherwise four separate widths.
            if (border.Equals(top) && border.Equals(bottom) && border.Equals(left) && border.Equals(right))
            {
                mWriter.WriteParameter(ItemKey.BorderStyle, mBorderStyle).WriteParameter(ItemKey.BorderWidth, border.ToString());
                borderClass = mWriter.ReadText(out exists);
                mWriter.WriteComment(string.Format(StringTable5.Lookup(-844758426), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.'), borderClass));
            }
            else
            {
                mWriter.WriteParameter(ItemKey.BorderTopWidth, top.ToString())
                    .WriteParameter(ItemKey.BorderRightWidth, right.ToString())
                    .WriteParameter(ItemKey.BorderBottomWidth, bottom.ToString())
                    .WriteParameter(ItemKey.BorderLeftWidth, left.ToString());
                borderClass = mWriter.ReadText(out exists);
                mWriter.WriteComment(string.Format(StringTable5.Lookup(-844758426), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.'), borderClass));
            }
            // Each border class gets its rule, at level 3, only the first time it appears.
            if (!mDefinedPageStyles.Contains(borderClass))
            {
                mBlockWriter.WriteText(string.Format(StringTable5.Lookup(-844747023), borderClass), 3);
                mDefinedPageStyles.Add(borderClass);
            }
        }
        // Stored after the page element is written, so during the writes above these fields still
        // hold the previous page's size.
        mPageWidth = width;
        mPageHeight = height;
        mMaxWidth = Math.Max(mMaxWidth, mPageWidth);
        mMaxHeight = Math.Max(mMaxHeight, mPageHeight);
    }

    /// <summary>
    /// Keeps the attributes for later margin lookups and trims the bottom margin from the height
    /// when margins are excluded outside precise layout; a height of 792 with a margin of 36 gives
    /// 756. Then it starts the page.
    /// </summary>
    public override void BeginPage(float width, float height, AttributeSet attributes)
    {
        mPageAttributes = attributes;
        if (attributes != null)
        {
            if (attributes.Contains(PropertyKey.BottomMargin) && mOptions.ExcludeMargins() && !mOptions.IsPreciseLayout())
            {
                height -= (float)attributes[PropertyKey.BottomMargin];
            }
        }
        InitPageNumberMap();
        BeginPage(width, height);
    }

    /// <summary>
    /// Filled once, at the first page, by swapping each page-map pair, so a map {3 → 1} yields 1 →
    /// 3. When two keys share a value, the one enumerated later wins.
    /// </summary>
    private void InitPageNumberMap()
    {
        if (mPageNumberMap.Count == 0 && mOptions.GetPageMap() != null)
        {
            foreach (KeyValuePair<int, int> pair in mOptions.GetPageMap())
            {
                mPageNumberMap[pair.Value] = pair.Key;
            }
        }
    }

    /// <summary>
    /// Closes a page. For absolute positioning it writes the anchors and link overlays collected
    /// for the page; it then saves the page file in multi-page mode and notifies the visitor.
    /// </summary>
    public override void EndPage()
    {
        if (mOptions.UseAbsolutePositioning())
        {
            int index;
            int pageNumber;
            // Anchors are looked up by the page number translated through the page map; without a
            // mapping the running count is used.
            if (!mPageNumberMap.TryGetValue(mPageCount, out pageNumber))
            {
                pageNumber = mPageCount;
            }
            RectangleF rect;
            StringBuilder style, linkStyle;
            List<RectangleF> anchors;
            if (mAnchors != null && mAnchors.TryGetValue(pageNumber, out anchors))
            {
                for (index = 0; index < anchors.Count; index++)
                {
                    rect = anchors[index];
                    // The matrix (1, 0, 0, -1, 0, height) maps y to height − y, turning bottom-up
                    // anchor coordinates into top-down ones.
                    if (mOptions.FlipVertically())
                    {
                        rect = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, mPageHeight).TransformRect(rect);
                    }
                    style = new StringBuilder(StringTable5.Lookup(-844747077));
                    // Anchor coordinates are divided by a fixed 12, so 240 becomes 20. Link areas
                    // below use the writer's current scale instead.
                    style.AppendFormat(StringTable5.Lookup(-844746926), (rect.Left / 12f).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                         .AppendFormat(StringTable5.Lookup(-844746893), (rect.Top / 12f).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
                    // Each anchor is named from its page number and its index in the page's list.
                    mWriter.WriteOperator(ElementKind5.Anchor).WriteOperand(AttributeKind.Name, string.Format(StringTable5.Lookup(-844750345), pageNumber, index)).WriteOperand(AttributeKind.Style, style.ToString()).BeginText().SaveState();
                }
            }
            IDictionary<ActionReader, RectangleF> links;
            // Links are keyed by the running page count, without the page-map translation used for
            // anchors.
            if (mLinks.TryGetValue(mPageCount, out links))
            {
                foreach (KeyValuePair<ActionReader, RectangleF> link in links)
                {
                    if (mTransparentImage == null)
                    {
                        // Created at most once per renderer. With everything embedded, an empty
                        // source is used and no image is stored.
                        mTransparentImage = mOptions.GetOutputMode().IsEmbedAll() ? string.Empty : CreateTransparentImage();
                    }
                    mWriter.BeginSection();
                    linkStyle = new StringBuilder(StringTable5.Lookup(-844747077));
                    linkStyle.AppendFormat(StringTable5.Lookup(-844746926), (link.Value.Left / mWriter.GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                             .AppendFormat(StringTable5.Lookup(-844746893), (link.Value.Top / mWriter.GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                             .AppendFormat(StringTable5.Lookup(-844747006), (link.Value.Width / mWriter.GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                             .AppendFormat(StringTable5.Lookup(-844746977), (link.Value.Height / mWriter.GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
                    mWriter.WriteOperand(AttributeKind.Style, linkStyle.ToString());
                    // The target comes from GetLinkTarget, so page links resolve against the
                    // anchors known when the page ends.
                    mWriter.WriteFontLine(GetLinkTarget(link.Key));
                    if (link.Key.GetKind() == ElementKind3.Uri)
                    {
                        mWriter.WriteOperand(AttributeKind.Target, StringTable5.Lookup(-844746965));
                    }
                    mWriter.WriteOperator(ElementKind5.Image);
                    mWriter.WriteOperand(AttributeKind.Src, mTransparentImage);
                    mWriter.WriteOperand(AttributeKind.Class, string.Format(StringTable5.Lookup(-844746946), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.')));
                    // Three SaveState calls follow each overlay, as many as the section, link line
                    // and image begun for it.
                    mWriter.SaveState();
                    mWriter.SaveState();
                    mWriter.SaveState();
                }
            }
            mWriter.SaveState();
            // When nothing on the page wrote the header, two further SaveState calls are made.
            if (!mPageStarted)
            {
                mWriter.SaveState();
                mWriter.SaveState();
            }
        }
        if (mOptions.IsMultiPage())
        {
            EndDocumentFile();
        }
        NotifyVisitor(1, PageEvent.BreakKind.End);
    }

    /// <summary>
    /// Only clears the indented flag; the rectangle is not used.
    /// </summary>
    public override void Append2(float x, float y, float width, float height)
    {
        mWriter.SetIndented(false);
    }

    /// <summary>
    /// Starts a text block; empty attributes just start a paragraph. With absolute positioning it
    /// writes any pending page header, an optional rotated wrapper and a positioned section.
    /// Otherwise it starts a list item or a paragraph, with a width for justified text.
    /// </summary>
    public override void AppendPath(AttributeSet attributes)
    {
        if (attributes.GetCount() == 0)
        {
            SetParagraphState();
            mWriter.SetWordSpacing();
            return;
        }
        if (mOptions.UseAbsolutePositioning())
        {
            if (mPageStarted)
            {
                WritePageHeader();
                mPageStarted = false;
            }
            bool writeId = true;
            float angle = GetCurrentRotation();
            // Under a rotated layer each block is wrapped in a full-size positioned section,
            // rotated by the negated layer angle and written with the standard and vendor-prefixed
            // transform parameters. Fill later closes this extra section.
            if (!angle.Equals(0f))
            {
                mWriter.BeginSection();
                string rotation = string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844746802), -GetCurrentRotation());
                mWriter.StrokePath()
                    .WriteParameter(ItemKey.Transform, rotation)
                    .WriteParameter(ItemKey.WebkitTransform, rotation)
                    .WriteParameter(ItemKey.MozTransform, rotation)
                    .WriteParameter(ItemKey.OTransform, rotation)
                    .WriteParameter(ItemKey.Width, StringTable5.Lookup(-844746791))
                    .WriteParameter(ItemKey.Height, StringTable5.Lookup(-844746791))
                    .WriteParameter(ItemKey.Position, StringTable5.Lookup(-844747502))
                    .Finish();
                // With rotation the element id goes on the wrapper, and writeId keeps it from
                // being repeated on the inner section.
                if (attributes.Contains(PropertyKey.ElementID))
                {
                    mWriter.WriteOperand(AttributeKind.Style, string.Format(StringTable5.Lookup(-844746769), attributes[PropertyKey.ElementID]));
                    writeId = false;
                }
            }
            mWriter.BeginSection();
            StringBuilder textClasses = new StringBuilder(mDefaultTextStyle);
            // A y-scale becomes a scale transform with a fixed origin, and its class follows the
            // default text class. The extra Ms transform is written only when LineInterval is
            // present.
            if (attributes.Contains(PropertyKey.YScale))
            {
                float yScale = (float)attributes[PropertyKey.YScale];
                string scaleText = yScale.ToString(CultureInfo.InvariantCulture);
                string scale = string.Format(StringTable5.Lookup(-844746756), scaleText);
                mWriter.StrokePath()
                    .WriteParameter(ItemKey.Transform, scale)
                    .WriteParameter(ItemKey.WebkitTransform, scale)
                    .WriteParameter(ItemKey.MozTransform, scale)
                    .WriteParameter(ItemKey.OTransform, scale)
                    .WriteParameter(ItemKey.TransformOrigin, StringTable5.Lookup(-844746871))
                    .WriteParameter(ItemKey.WebkitTransformOrigin, StringTable5.Lookup(-844746871))
                    .WriteParameter(ItemKey.MozTransformOrigin, StringTable5.Lookup(-844746871))
                    .WriteParameter(ItemKey.OTransformOrigin, StringTable5.Lookup(-844746871));
                if (attributes.Contains(PropertyKey.LineInterval))
                {
                    mWriter.WriteParameter(ItemKey.MsTransform, string.Format(StringTable5.Lookup(-844746854), scaleText, 0)).WriteParameter(ItemKey.MsTransformOrigin, StringTable5.Lookup(-844746871));
                }
                textClasses.Append(' ');
                bool exists;
                textClasses.Append(mWriter.ReadText(out exists));
            }
            mWriter.WriteComment(textClasses.ToString());
            StringBuilder position = new StringBuilder();
            // Right-to-left text is placed by its distance from the page's right edge. Page width
            // 612, Right 512 and writer scale 12 give 100 / 12 ≈ 8.33.
            if (mOptions.IsRightToLeft())
            {
                float right = (mPageWidth - (float)attributes[PropertyKey.Right]) / mWriter.GetScale();
                position.AppendFormat(StringTable5.Lookup(-844746821), right.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
            }
            else
            {
                float left = (float)attributes[PropertyKey.X] / mWriter.GetScale();
                position.AppendFormat(StringTable5.Lookup(-844746926), left.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
            }
            float y = (float)attributes[PropertyKey.Y];
            // The top margin is removed from y when margins are excluded, matching the shortened
            // page element from BeginPage.
            if (mOptions.ExcludeMargins())
            {
                y -= (float)mPageAttributes[PropertyKey.TopMargin];
            }
            float top = y / mWriter.GetScale();
            position.AppendFormat(StringTable5.Lookup(-844746893), top.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
            if (writeId && attributes.Contains(PropertyKey.ElementID))
            {
                position.AppendFormat(StringTable5.Lookup(-844746769), attributes[PropertyKey.ElementID]);
            }
            mWriter.WriteOperand(AttributeKind.Style, position.ToString());
        }
        else if (attributes.Contains(PropertyKey.ListStyleName))
        {
            // A list style name makes this block a list item; the list opens only on the first
            // item.
            BeginListItem(attributes);
            mWriter.ShowText();
        }
        else
        {
            // Leaving a list closes it before the paragraph starts.
            if (GetBlockState() == TextBlockState.List)
            {
                EndList();
            }
            if (GetBlockState() != TextBlockState.Paragraph)
            {
                SetParagraphState();
            }
            mWriter.SetWordSpacing();
            if (attributes.Contains(PropertyKey.HorizontalAlignment))
            {
                Alignment alignment = (Alignment)attributes[PropertyKey.HorizontalAlignment];
                // Justified text gets a width style: a default from the string table, or the Width
                // attribute formatted when SkipJustifyWidth is off. The style and the open flag
                // are written only when a Width attribute exists.
                if (alignment == Alignment.Justified)
                {
                    string width = StringTable5.Lookup(-844748728);
                    if (attributes.Contains(PropertyKey.Width))
                    {
                        if (!mOptions.SkipJustifyWidth())
                        {
                            float widthValue = (float)attributes[PropertyKey.Width];
                            width = string.Format(StringTable5.Lookup(-844748689), widthValue.ToString(CultureInfo.InvariantCulture));
                        }
                        mWriter.WriteOperand(AttributeKind.Style, width);
                        mWriter.SetIsOpen(true);
                    }
                }
            }
        }
        // Every block starts unindented; Fill sets the flag again.
        mWriter.SetIndented(false);
    }

    /// <summary>
    /// Only the first item of a run opens the list. The style is looked up by name, and unknown
    /// names throw; kind 0 uses MoveToNextLine, and every other kind uses NewLine.
    /// </summary>
    private void BeginListItem(AttributeSet attributes)
    {
        if (GetBlockState() == TextBlockState.List)
        {
            return;
        }
        SetListState();
        ListStyleEntry style = FindListStyle((string)attributes[PropertyKey.ListStyleName]);
        if ((int)style.GetKind() == 0)
        {
            mWriter.MoveToNextLine();
            return;
        }
        mWriter.NewLine();
    }

    /// <summary>
    /// A list ends with a single SaveState.
    /// </summary>
    private void EndList()
    {
        mWriter.SaveState();
    }

    /// <summary>
    /// Ends a text block. Queued sub/superscript runs are written first, so they land inside the
    /// block, and under a rotated layer one more SaveState closes the wrapper from AppendPath.
    /// </summary>
    public override void Fill()
    {
        FlushScriptText();
        if (!GetCurrentRotation().Equals(0f))
        {
            mWriter.SaveState();
        }
        mWriter.SaveState();
        mWriter.SetIndented(true);
        mWriter.SetIsOpen(false);
    }

    /// <summary>
    /// Registers a list style. Names may repeat, and FindListStyle then returns the first.
    /// </summary>
    public override void AddText(ListStyleDefinition definition, string name)
    {
        if (mListStyles == null)
        {
            mListStyles = new List<ListStyleEntry>();
        }
        mListStyles.Add(new ListStyleEntry(definition, name));
    }

    /// <summary>
    /// Applies to the most recently added list style, so AddText must run first; with an empty list
    /// the index is -1 and indexing throws.
    /// </summary>
    public override void Repeat(int start, AttributeSet attributes)
    {
        ListStyleEntry style = mListStyles[mListStyles.Count - 1];
        style.SetCounter(new ListCounter(start));
    }

    public override void Apply(AttributeSet attributes)
    {
        mWriter.BeginTextObject();
    }

    public override void Begin()
    {
        mWriter.SaveState();
    }

    public override void AddSpacing(float height, AttributeSet attributes)
    {
        // Ends the text object and writes a spacer element with the given height and a clear
        // parameter.
        mWriter.EndTextObject().StrokePath().WriteParameter(ItemKey.Height, mWriter.FormatNumber(height)).WriteParameter(ItemKey.Clear, StringTable5.Lookup(-844748791)).Finish();
    }

    public override void Clear4()
    {
        mWriter.RestoreState();
    }

    public override void Scale(float width, AttributeSet attributes, bool flag)
    {
        // Closes the path and writes an element that carries only a width.
        mWriter.ClosePath().StrokePath().WriteParameter(ItemKey.Width, mWriter.FormatNumber(width)).Finish();
    }

    public override void Rotate()
    {
        mWriter.RestoreState();
    }

    /// <summary>
    /// Routes a run by script level: regular text is written at once, while sub/superscript is
    /// queued so consecutive runs at one level and baseline share a wrapper. For "x" (regular), "2"
    /// (superscript, baseline 4), "y" (regular): "x" is written, "2" is queued, and "y" first
    /// flushes "2" and is then written.
    /// </summary>
    public override void Label(string text, AttributeSet attributes)
    {
        ScriptLevel level = ScriptLevel.Regular;
        if (attributes.Contains(PropertyKey.Superscript))
        {
            level = (ScriptLevel)attributes[PropertyKey.Superscript];
        }
        float baseline = 0f;
        // A baseline is taken only for non-regular text and only when it is non-zero, so regular
        // text always carries 0.
        if (level != ScriptLevel.Regular)
        {
            if (attributes.Contains(PropertyKey.BaseLine))
            {
                if (!((float)attributes[PropertyKey.BaseLine]).Equals(0f))
                {
                    baseline = (float)attributes[PropertyKey.BaseLine];
                }
            }
        }
        // Flushes when leaving a non-regular level or when the baseline changes. Moving from
        // regular text to a script level keeps the queue.
        if (level != mScriptLevel && mScriptLevel != ScriptLevel.Regular || !baseline.Equals(mBaseline))
        {
            FlushScriptText();
        }
        if (level == ScriptLevel.Regular)
        {
            WriteTextRun(text, attributes);
        }
        else
        {
            mScriptTexts.Add(text);
            mScriptLinks.Add(mCurrentLink);
            mScriptAttributes.Add(attributes);
        }
        mScriptLevel = level;
        mBaseline = baseline;
    }

    /// <summary>
    /// Writes the queue inside one group: BeginGroup for subscript and EndGroup for superscript,
    /// then a style with the baseline divided by the writer scale, each queued run with its own
    /// link, and a single SaveState.
    /// </summary>
    private void FlushScriptText()
    {
        if (mScriptTexts.Count == 0)
        {
            return;
        }
        switch (mScriptLevel)
        {
            case ScriptLevel.Subscript:
                mWriter.BeginGroup();
                break;
            case ScriptLevel.Superscript:
                mWriter.EndGroup();
                break;
        }
        float baseline = mBaseline / mWriter.GetScale();
        mWriter.WriteOperand(AttributeKind.Style, StringTable5.Lookup(-844748769) + baseline.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()) + StringTable5.Lookup(-844748765));
        for (int i = 0; i < mScriptTexts.Count; i++)
        {
            // Each run's link is restored only while that run is written, so mCurrentLink is null
            // once the loop ends.
            mCurrentLink = mScriptLinks[i];
            WriteTextRun(mScriptTexts[i], mScriptAttributes[i]);
            mCurrentLink = null;
        }
        mWriter.SaveState();
        // All three lists are cleared together so they stay aligned by index.
        mScriptTexts.Clear();
        mScriptLinks.Clear();
        mScriptAttributes.Clear();
    }

    /// <summary>
    /// Writes one run. A missing font means nothing is written; otherwise the font is stored as a
    /// resource if needed, and color defaults to black. A pending label takes over; otherwise the
    /// run is wrapped in the current link and written by the fine or the plain writer.
    /// </summary>
    private void WriteTextRun(string text, AttributeSet attributes)
    {
        StyledFont font = (StyledFont)attributes[PropertyKey.Font];
        if (font == null)
        {
            return;
        }
        EnsureFont(font);
        Color color = Color.Black;
        if (attributes.Contains(PropertyKey.Color))
        {
            color = (Color)attributes[PropertyKey.Color];
        }
        if (mCurrentLabel != null)
        {
            WriteLabel(mCurrentLabel, text, font, color, attributes);
            return;
        }
        BeginLink(mCurrentLink);
        // Fine positioning applies only when absolute positioning is also on.
        if (mOptions.UseAbsolutePositioning() && mOptions.UseFineTextPositioning())
        {
            WriteFineText(text, font, color, attributes);
        }
        else
        {
            WriteText(text, font, color, attributes);
        }
        EndLink(mCurrentLink);
    }

    /// <summary>
    /// Makes the font's file available. System fonts, and fonts the font factory can already find,
    /// are skipped. With font formats set, WriteFontFormats stores each format; otherwise one file
    /// is stored, converted if requested, and reused through a content key.
    /// </summary>
    private void EnsureFont(StyledFont font)
    {
        if (mOptions.GetFontFormats() == BaseElement.FontFormat2.SystemOnly || mOptions.GetSystemFontNames().Contains(StripSubsetPrefix(font.FontName())))
        {
            return;
        }
        if (FontFactory.GetDefault().FindFont(font.FontName(), font.Font().GetStyle()) != null)
        {
            return;
        }
        string fileName = Path.GetFileName(font.Font().GetFilePath());
        string directory = Path.GetDirectoryName(fileName);
        // The source is disposed when the block ends, including on the early return after
        // WriteFontFormats.
        using (Stream source = font.Font().GetSource().OpenStream())
        {
            Stream stream = source;
            if (mOptions.GetFontFormats() != BaseElement.FontFormat2.None)
            {
                WriteFontFormats(font.FontName(), fileName, stream);
                return;
            }
            if (string.IsNullOrEmpty(directory) && mOptions.ConvertFonts())
            {
                fileName = fileName.Replace(StringTable5.Lookup(-844748759), StringTable5.Lookup(-844748738));
            }
            // Already registered for this font name and file, so nothing more is done.
            if (mBlockWriter.ContainsFile(font.FontName(), fileName))
            {
                return;
            }
            // The key combines the content hash and the stream length. Looked up together with the
            // file extension, it lets identical font data under different fonts share one stored
            // file.
            string key = string.Format(StringTable5.Lookup(-844750345), ComputeHashHex(stream), stream.Length);
            if (!mCodec.TryLookup(string.Format(StringTable5.Lookup(-844750345), key, Path.GetExtension(fileName)), ref fileName))
            {
                // The stream is rewound before converting, and the converted copy replaces it for
                // storing.
                if (string.IsNullOrEmpty(directory) && mOptions.ConvertFonts())
                {
                    stream.Seek(0L, SeekOrigin.Begin);
                    MemoryStream converted = new MemoryStream();
                    FontConverter.Convert(stream, converted);
                    stream = converted;
                    stream.Seek(0L, SeekOrigin.Begin);
                }
                // The name returned by the codec is recorded under the key and then registered
                // with the block writer.
                fileName = mCodec.ReadText(stream, fileName);
                mCodec.AddLookup(string.Format(StringTable5.Lookup(-844750345), key, Path.GetExtension(fileName)), fileName);
            }
            mBlockWriter.RegisterFile(font.FontName(), fileName);
        }
    }

    /// <summary>
    /// Hashes the whole stream with ContentHash and joins the digest bytes formatted one by one.
    /// The stream is rewound before and after, so callers can read it again from the start.
    /// </summary>
    internal static string ComputeHashHex(Stream stream)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        ContentHash hash = new ContentHash();
        byte[] digest = hash.ComputeHash(stream);
        stream.Seek(0L, SeekOrigin.Begin);
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < digest.Length; i++)
        {
            result.Append(digest[i].ToString(StringTable5.Lookup(-844750718)));
        }
        return result.ToString();
    }

    /// <summary>
    /// Stores the font once in each format the flags select, reusing stored files by content key,
    /// and records the names with the block writer. Formats not selected stay empty strings.
    /// </summary>
    private void WriteFontFormats(string fontName, string fileName, Stream source)
    {
        string key;
        NonClosingMemoryStream buffer;
        string compactFile = string.Empty;
        string convertedFile = string.Empty;
        string originalFile = string.Empty;
        if (!mBlockWriter.ContainsFile(fontName, fileName))
        {
            // A buffer whose Close does nothing, so code that closes it between formats leaves it
            // usable; the finally block releases it.
            buffer = new NonClosingMemoryStream();
            try
            {
                StreamCopier.Copy(source, buffer);
                key = string.Format(StringTable5.Lookup(-844750345), ComputeHashHex(buffer), buffer.Length);
                // Each format follows one pattern: look up the content key with a per-format
                // suffix, and on a miss produce the data from the start of the buffer, store it
                // and add the key.
                if ((mOptions.GetFontFormats() & BaseElement.FontFormat2.Original) == BaseElement.FontFormat2.Original)
                {
                    string originalName = fileName;
                    if (mCodec.TryLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748606)), ref originalName))
                    {
                        originalFile = originalName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        originalFile = mCodec.ReadText(buffer, originalName);
                        mCodec.AddLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748606)), originalFile);
                    }
                }
                MemoryStream converted, compact;
                if ((mOptions.GetFontFormats() & BaseElement.FontFormat2.Converted) == BaseElement.FontFormat2.Converted)
                {
                    string convertedName = fileName.Replace(StringTable5.Lookup(-844748759), StringTable5.Lookup(-844748738));
                    if (mCodec.TryLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748600)), ref convertedName))
                    {
                        convertedFile = convertedName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        converted = new MemoryStream();
                        buffer.Seek(0L, SeekOrigin.Begin);
                        FontConverter.Convert(buffer, converted);
                        converted.Seek(0L, SeekOrigin.Begin);
                        convertedFile = mCodec.ReadText(converted, convertedName);
                        mCodec.AddLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748600)), convertedFile);
                    }
                }
                if ((mOptions.GetFontFormats() & BaseElement.FontFormat2.Compact) == BaseElement.FontFormat2.Compact)
                {
                    string compactName = fileName.Replace(StringTable5.Lookup(-844748759), StringTable5.Lookup(-844748579));
                    if (mCodec.TryLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748574)), ref compactName))
                    {
                        compactFile = compactName;
                    }
                    else
                    {
                        buffer.Seek(0L, SeekOrigin.Begin);
                        compact = new MemoryStream();
                        buffer.Seek(0L, SeekOrigin.Begin);
                        FontHeader2 header;
                        FontDecoder.Convert(buffer, compact, true, out header);
                        compact.Seek(0L, SeekOrigin.Begin);
                        compactFile = mCodec.ReadText(compact, compactName);
                        mCodec.AddLookup(string.Format(StringTable5.Lookup(-844750345), key, StringTable5.Lookup(-844748574)), compactFile);
                    }
                }
                mBlockWriter.WriteSourceInfo(fontName, compactFile, convertedFile, originalFile);
                mBlockWriter.AddFileMapping(fontName, fileName);
            }
            finally
            {
                buffer.CloseForReal();
            }
        }
    }

    /// <summary>
    /// Splits text into two parts, one with the rounded-down and one with the rounded-up letter
    /// spacing. spacing is in percent of the font size, and the returned spacings are fractions (12
    /// → 0.12). Example: 12.3 with no correction over 10 gaps gives fraction 0.3 and remainder 0.7,
    /// so the first part gets 0.12. split = ceil(10 × 0.7) = 7, so an 11-character text splits
    /// after 8 characters, and the last 3 get 0.13.
    /// </summary>
    private static string[] SplitForSpacing(string text, int gapCount, float correction, float spacing, out float[] spacings)
    {
        spacings = new float[2];
        spacing -= correction;
        float fraction = spacing - (float)Math.Floor(spacing);
        float remainder = (float)Math.Ceiling(spacing) - spacing;
        float lower = (float)Math.Floor(spacing) / 100f;
        float upper = (float)Math.Ceiling(spacing) / 100f;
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
        int split = (int)Math.Ceiling(gapCount * share);
        // When the first part would take the whole text, or all of it but a trailing carriage
        // return, a single part is returned and spacings[0] applies.
        if (split + 1 == text.Length || split + 1 == text.Length - 1 && text[text.Length - 1] == '\r')
        {
            return new string[] { text };
        }
        return new string[] { text.Substring(0, split + 1), text.Substring(split + 1) };
    }

    /// <summary>
    /// Decides whether a whole-percent letter spacing plus adjusted word spacing can render the
    /// run; false tells the caller to split with SplitForSpacing. Without LetterSpacing it returns
    /// true with zero spacing. Example: 1.5 at size 12 gives 12.5 percent, whole 12. "ab cd" has 4
    /// gaps, so excess = 0.5 × 4 / 100 = 0.02; its one space takes 0.02, and it returns true with
    /// letterSpacing 0.12.
    /// </summary>
    private static bool TryComputeSpacing(string text, float fontSize, float correction, AttributeSet attributes, out float letterSpacing, out int gapCount, out int spaceCount, out float excess, out float percent)
    {
        letterSpacing = 0f;
        gapCount = 0;
        spaceCount = 0;
        excess = 0f;
        percent = 0f;
        if (attributes.Contains(PropertyKey.LetterSpacing))
        {
            float spacing = (float)attributes[PropertyKey.LetterSpacing];
            letterSpacing = spacing / fontSize;
            percent = letterSpacing * 100f;
            float whole = (float)Math.Floor(percent);
            // A trailing carriage return is not counted as a gap.
            gapCount = text.Length > 1 && text[text.Length - 1] == '\r' ? text.Length - 2 : text.Length - 1;
            excess = (percent - whole - correction) * gapCount / 100f;
            foreach (char c in text)
            {
                if (c == ' ')
                {
                    spaceCount = spaceCount + 1;
                }
            }
            // With no spaces, the fractional remainder has nowhere to go in word spacing.
            if (spaceCount == 0)
            {
                return false;
            }
            float wordSpacing = 0f;
            if (attributes.Contains(PropertyKey.WordSpacing))
            {
                float value = (float)attributes[PropertyKey.WordSpacing];
                wordSpacing = value / fontSize;
            }
            if (!excess.Equals(0f))
            {
                float perSpace = excess / spaceCount;
                // More than 0.1 per space, or a total word spacing below 0.01, is rejected and
                // left to splitting.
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
            letterSpacing = whole / 100f;
        }
        return true;
    }

    /// <summary>
    /// Writes a run with absolute positioning and precise spacing. For each bidi run, the font size
    /// is rounded down to a whole percent of unscaled units, and the width lost is folded into
    /// letter spacing. The run may be split into two parts with different letter spacing.
    /// </summary>
    private void WriteFineText(string text, StyledFont font, Color color, AttributeSet attributes)
    {
        float overflow = 0f;
        if (attributes.Contains(PropertyKey.OverflowHeight))
        {
            overflow = (float)attributes[PropertyKey.OverflowHeight];
        }
        List<BidiUtil.BidiRun> runs = BidiUtil.SplitRuns(text);
        string fontFamily = GetFontFamily(font);
        foreach (BidiUtil.BidiRun run in runs)
        {
            if (run.GetText().Length == 0)
            {
                continue;
            }
            // Right-to-left runs get their own section with a direction attribute; a matching
            // SaveState closes it after the run.
            if (run.IsRtl())
            {
                mWriter.BeginSection();
                mWriter.WriteOperand(AttributeKind.Dir, StringTable5.Lookup(-844748568));
                mWriter.StrokePath().WriteParameter(ItemKey.BorderStyle, StringTable5.Lookup(-844748546)).Finish();
            }
            string[] parts = new string[] { run.GetText() };
            float size = font.Size();
            if (attributes.Contains(PropertyKey.Superscript))
            {
                // The superscript level and the enum's default value enlarge the size by 1.24
                // here, against 1.2 in WriteText.
                if ((ScriptLevel)attributes[PropertyKey.Superscript] == default(ScriptLevel) || (ScriptLevel)attributes[PropertyKey.Superscript] == ScriptLevel.Superscript)
                {
                    size = size * 1.24f;
                }
            }
            // The size is snapped to whole hundredths of unscaled units: 1.2345 gives 123.45,
            // floored to 123, so 1.23 is converted back to scaled units.
            float unscaled = mWriter.ToUnscaled(size);
            float sizePercent = unscaled * 100f;
            float roundedPercent = (float)Math.Floor(sizePercent);
            float scaledSize = mWriter.ToScaled(roundedPercent / 100f);
            // Width lost through the rounding, per character of the whole text and as a percent of
            // the rounded size; it lowers the letter spacing computed below.
            float correction = (font.Font().MeasureText(text, size) - font.Font().MeasureText(text, scaledSize)) / text.Length / scaledSize * 100f;
            float[] spacings;
            float letterSpacing;
            int gapCount;
            int spaceCount;
            float excess;
            float spacingPercent;
            // A false result replaces the single part with the split parts and drops the excess,
            // so word spacing is not adjusted.
            if (!TryComputeSpacing(run.GetText(), scaledSize, correction, attributes, out letterSpacing, out gapCount, out spaceCount, out excess, out spacingPercent))
            {
                parts = SplitForSpacing(run.GetText(), gapCount, correction, spacingPercent, out spacings);
                excess = 0f;
            }
            else
            {
                spacings = new float[] { letterSpacing };
            }
            if (!overflow.Equals(0f))
            {
                mWriter.BeginSection();
            }
            else
            {
                mWriter.SetTextMatrix();
            }
            float firstWordSpacing = 0f;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (string.IsNullOrEmpty(part))
                {
                    continue;
                }
                StringBuilder classes = new StringBuilder();
                StringBuilder style = new StringBuilder();
                bool exists;
                // Font, color, line height, offset and decoration are written only with the first
                // part; later parts start with SetTextMatrix and carry only spacing.
                if (i == 0)
                {
                    if (mOptions.UseTransparentInvisibleText() && attributes.Contains(PropertyKey.Invisible) && (bool)attributes[PropertyKey.Invisible])
                    {
                        color = Color.FromArgb(0, color);
                    }
                    mWriter.StrokePath().WriteParameter(ItemKey.FontSize, mWriter.FormatUnscaled(size)).WriteParameter(ItemKey.FontFamily, fontFamily).WriteParameter(ItemKey.Color, ImageHelpers.ToCssColor(color));
                    // The writer scale stays at the rounded size until the run ends, when it is
                    // set back to 12.
                    mWriter.SetScale(scaledSize);
                    AppendCorrection(style, attributes);
                    float lineHeight = GetLineHeight(font, attributes);
                    if (!lineHeight.Equals(0f))
                    {
                        mWriter.WriteParameter(ItemKey.LineHeight, mWriter.FormatNumber(lineHeight));
                    }
                    if (!overflow.Equals(0f))
                    {
                        float relative = overflow / size;
                        style.Append(StringTable5.Lookup(-844748671)).AppendFormat(StringTable5.Lookup(-844746977), relative.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
                    }
                    classes.Append(mWriter.ReadText(out exists)).Append(' ');
                    // System fonts add bold and italic only when the family name lacks the style
                    // word, and also consult the font's own style. Embedded fonts use only the
                    // StyledFont flags. Weight bits 4 and 8 add the two decoration styles.
                    if (mOptions.GetFontFormats() == BaseElement.FontFormat2.SystemOnly || mOptions.GetSystemFontNames().Contains(StripSubsetPrefix(font.FontName())))
                    {
                        if (!fontFamily.ToLower().Contains(StringTable5.Lookup(-844748619)))
                        {
                            if (font.Font().GetStyle() == FontStyle.Bold || font.IsBold())
                            {
                                style.AppendFormat(StringTable5.Lookup(-844748614), StringTable5.Lookup(-844748619));
                            }
                        }
                        if (!fontFamily.ToLower().Contains(StringTable5.Lookup(-844748461)))
                        {
                            if (font.Font().GetStyle() == FontStyle.Italic || font.IsItalic())
                            {
                                style.AppendFormat(StringTable5.Lookup(-844748442), StringTable5.Lookup(-844748461));
                            }
                        }
                        if (font.Font().GetStyle() == FontStyle.Underline || (font.GetWeight() & 4) != 0)
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748523));
                        }
                        if (font.Font().GetStyle() == FontStyle.Strikeout || (font.GetWeight() & 8) != 0)
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748507));
                        }
                    }
                    else
                    {
                        if (font.IsBold())
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748614), StringTable5.Lookup(-844748619));
                        }
                        if (font.IsItalic())
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748442), StringTable5.Lookup(-844748461));
                        }
                        if ((font.GetWeight() & 4) != 0)
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748523));
                        }
                        if ((font.GetWeight() & 8) != 0)
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748507));
                        }
                    }
                    if (!mOptions.UseTransparentInvisibleText() && attributes.Contains(PropertyKey.Invisible) && (bool)attributes[PropertyKey.Invisible])
                    {
                        style.Append(StringTable5.Lookup(-844748494));
                    }
                }
                else
                {
                    mWriter.SetTextMatrix();
                }
                // Letter spacing gets its own class when the run was split or the spacing is
                // non-zero.
                if (parts.Length > 1 || !spacings[i].Equals(0f))
                {
                    mWriter.StrokePath().WriteParameter(ItemKey.LetterSpacing, spacings[i].ToString(StringTable5.Lookup(-844748343), ImageHelpers.GetInvariantCulture()));
                    classes.Append(' ');
                    string spacingClass = mWriter.ReadText(out exists);
                    classes.Append(spacingClass);
                }
                if (classes.Length > 0)
                {
                    mWriter.WriteComment(classes.ToString());
                }
                if (attributes.Contains(PropertyKey.WordSpacing))
                {
                    float value = (float)attributes[PropertyKey.WordSpacing];
                    float wordSpacing = value / mWriter.GetScale();
                    if (spaceCount != 0)
                    {
                        wordSpacing += excess / spaceCount;
                    }
                    // The word-spacing style is written only when it differs from the first part's
                    // value. firstWordSpacing starts at 0, so the first part writes it only when
                    // non-zero, and later parts with the same value do not repeat it.
                    if (!firstWordSpacing.Equals(wordSpacing))
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748324), wordSpacing.ToString(StringTable5.Lookup(-844748302), ImageHelpers.GetInvariantCulture()));
                    }
                    if (i == 0)
                    {
                        firstWordSpacing = wordSpacing;
                    }
                }
                if (style.Length > 0)
                {
                    mWriter.WriteOperand(AttributeKind.Style, style.ToString().TrimEnd());
                }
                // One fixed lookup string is written with BeginText instead of escaped text,
                // whether matched by the part or, for a non-zero weight, by the run.
                if (font.GetWeight() != 0 && run.GetText() == StringTable5.Lookup(-844756260) || part == StringTable5.Lookup(-844756260))
                {
                    mWriter.BeginText();
                }
                else
                {
                    mWriter.WriteEscapedText(part, true, !mOptions.SimplifyDecoratedText() || font.GetWeight() == 0);
                }
                // Parts after the first are closed by their own SaveState.
                if (i > 0)
                {
                    mWriter.SaveState();
                }
            }
            mWriter.SaveState();
            // The scale returns to 12 after each bidi run, the value the other writers also
            // restore.
            mWriter.SetScale(12f);
            if (run.IsRtl())
            {
                mWriter.SaveState();
            }
        }
    }

    /// <summary>
    /// Height for the line-height parameter: ascent plus a chosen descent; zero makes callers skip
    /// it. A negative StyledFont descent is compared with the font's descender at this size, and
    /// the more negative one is used; ascent 9 with -3 and -2.5 gives 6.
    /// </summary>
    private static float GetLineHeight(StyledFont font, AttributeSet attributes)
    {
        float descent = font.Descent();
        float fontDescent = font.Font().ScaleUnits(font.Font().GetDescender(), font.Size());
        if (fontDescent < 0f)
        {
            if (descent < 0f)
            {
                descent = Math.Min(fontDescent, descent);
            }
            else if (descent.Equals(-fontDescent) && font.Font().GetLineGap() > 0 && attributes.Contains(PropertyKey.CorrectionY))
            {
                // A positive descent equal to the font's descender is extended by
                // LineHeightCorrection, if given, when the font has a line gap and CorrectionY is
                // present.
                descent += attributes.Contains(PropertyKey.LineHeightCorrection) ? (float)attributes[PropertyKey.LineHeightCorrection] : 0f;
            }
            else if (font.Font().GetLineGap() == 0 && font.Font().GetTypoLineGap() == 0 && font.Font().GetWinDescent() > 0)
            {
                if (attributes.Contains(PropertyKey.LineHeightCorrection))
                {
                    // With no line gaps and a positive GetWinDescent value, a LineHeightCorrection
                    // attribute makes the font size itself the line height.
                    return font.Size();
                }
                descent = font.Descent();
            }
        }
        return font.Ascent() + descent;
    }

    /// <summary>
    /// Adds a style entry from CorrectionY, formatted with the invariant culture, when that
    /// attribute exists.
    /// </summary>
    private void AppendCorrection(StringBuilder style, AttributeSet attributes)
    {
        if (attributes.Contains(PropertyKey.CorrectionY))
        {
            float correction = (float)attributes[PropertyKey.CorrectionY];
            style.AppendFormat(StringTable5.Lookup(-844748409), correction.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
        }
    }

    /// <summary>
    /// Writes a run with class-based styling, one element per bidi run. It returns the class list
    /// of the last run written, or null if none was; WriteLabel reuses that list for its lines.
    /// </summary>
    private string WriteText(string text, StyledFont font, Color color, AttributeSet attributes)
    {
        string classText = null;
        float overflow = 0f;
        if (attributes.Contains(PropertyKey.OverflowHeight))
        {
            overflow = (float)attributes[PropertyKey.OverflowHeight];
        }
        IList<BidiUtil.BidiRun> runs = BidiUtil.SplitRuns(text);
        string fontFamily = GetFontFamily(font);
        foreach (BidiUtil.BidiRun run in runs)
        {
            if (string.IsNullOrEmpty(run.GetText()))
            {
                continue;
            }
            StringBuilder classes = new StringBuilder();
            StringBuilder style = new StringBuilder();
            // Overflow height takes precedence: such runs get a section with a relative height
            // style even when right-to-left. Right-to-left runs without it get a section with a
            // fixed style, and all others only SetTextMatrix.
            if (!overflow.Equals(0f))
            {
                mWriter.BeginSection();
                float relative = overflow / font.Size();
                style.Append(StringTable5.Lookup(-844748671)).AppendFormat(StringTable5.Lookup(-844746977), relative.ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
            }
            else if (run.IsRtl())
            {
                mWriter.BeginSection();
                style.Append(StringTable5.Lookup(-844748382));
            }
            else
            {
                mWriter.SetTextMatrix();
            }
            if (mOptions.UseTransparentInvisibleText() && attributes.Contains(PropertyKey.Invisible) && (bool)attributes[PropertyKey.Invisible])
            {
                color = Color.FromArgb(0, color);
            }
            float size = font.Size();
            bool raised = attributes.Contains(PropertyKey.Superscript) && ((ScriptLevel)attributes[PropertyKey.Superscript] == default(ScriptLevel) || (ScriptLevel)attributes[PropertyKey.Superscript] == ScriptLevel.Superscript);
            // The 1.2 enlargement affects only the font-size parameter; the size is divided back
            // before SetScale, so scaling uses the base size.
            if (raised)
            {
                size *= 1.2f;
            }
            mWriter.StrokePath().WriteParameter(ItemKey.FontSize, mWriter.FormatNumber(size)).WriteParameter(ItemKey.FontFamily, fontFamily).WriteParameter(ItemKey.Color, ImageHelpers.ToCssColor(color));
            bool exists;
            classes.Append(mWriter.ReadText(out exists)).Append(' ');
            if (raised)
            {
                size /= 1.2f;
            }
            // The finally block sets the scale back to 12 even when writing the run throws.
            try
            {
                mWriter.SetScale(size);
                if (mOptions.GetFontFormats() == BaseElement.FontFormat2.SystemOnly || mOptions.GetSystemFontNames().Contains(StripSubsetPrefix(font.FontName())))
                {
                    if (!fontFamily.ToLower().Contains(StringTable5.Lookup(-844748619)))
                    {
                        if (font.Font().GetStyle() == FontStyle.Bold || font.IsBold())
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748614), StringTable5.Lookup(-844748619));
                        }
                    }
                    if (!fontFamily.ToLower().Contains(StringTable5.Lookup(-844748461)))
                    {
                        if (font.Font().GetStyle() == FontStyle.Italic || font.IsItalic())
                        {
                            style.AppendFormat(StringTable5.Lookup(-844748442), StringTable5.Lookup(-844748461));
                        }
                    }
                    if (font.Font().GetStyle() == FontStyle.Underline || (font.GetWeight() & 4) != 0)
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748523));
                    }
                    if (font.Font().GetStyle() == FontStyle.Strikeout || (font.GetWeight() & 8) != 0)
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748507));
                    }
                }
                else
                {
                    if (font.IsBold())
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748614), StringTable5.Lookup(-844748619));
                    }
                    if (font.IsItalic())
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748442), StringTable5.Lookup(-844748461));
                    }
                    if ((font.GetWeight() & 4) != 0)
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748523));
                    }
                    if ((font.GetWeight() & 8) != 0)
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748432), StringTable5.Lookup(-844748507));
                    }
                    // In this method the invisible style is added only in the embedded-font
                    // branch.
                    if (!mOptions.UseTransparentInvisibleText() && attributes.Contains(PropertyKey.Invisible) && (bool)attributes[PropertyKey.Invisible])
                    {
                        style.Append(StringTable5.Lookup(-844748494));
                    }
                }
                if (mOptions.UseAbsolutePositioning() && attributes.Contains(PropertyKey.WordSpacing))
                {
                    float wordSpacing = (float)attributes[PropertyKey.WordSpacing];
                    if (!wordSpacing.Equals(0f))
                    {
                        style.AppendFormat(StringTable5.Lookup(-844748324), (wordSpacing / mWriter.GetScale()).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()));
                    }
                }
                if (mOptions.UseAbsolutePositioning())
                {
                    AppendCorrection(style, attributes);
                    float lineHeight = GetLineHeight(font, attributes);
                    if (!lineHeight.Equals(0f))
                    {
                        mWriter.StrokePath().WriteParameter(ItemKey.LineHeight, mWriter.FormatNumber(lineHeight));
                        classes.Append(mWriter.ReadText(out exists)).Append(' ');
                    }
                }
                if (run.IsRtl())
                {
                    mWriter.WriteOperand(AttributeKind.Dir, StringTable5.Lookup(-844748568));
                }
                // Adds a letter-spacing class. When ReadText reports the class as new, a further
                // rule is written at level 1 under a selector made of the prefix and that class,
                // with the spacing multiplied by 1.3333333 (3 becomes 4).
                if (mOptions.UseAbsolutePositioning() && attributes.Contains(PropertyKey.LetterSpacing))
                {
                    float spacing = (float)attributes[PropertyKey.LetterSpacing];
                    mWriter.StrokePath().WriteParameter(ItemKey.LetterSpacing, (spacing / mWriter.GetScale()).ToString(StringTable5.Lookup(-844748356), ImageHelpers.GetInvariantCulture()));
                    classes.Append(' ');
                    string spacingClass = mWriter.ReadText(out exists);
                    classes.Append(spacingClass);
                    if (!exists)
                    {
                        StringBuilder css = new StringBuilder();
                        css.AppendFormat(StringTable5.Lookup(-844748211), mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.'), spacingClass)
                           .Append(StringTable5.Lookup(-844748199))
                           .AppendFormat(StringTable5.Lookup(-844748192), (spacing * 1.3333333f).ToString(StringTable5.Lookup(-844746912), ImageHelpers.GetInvariantCulture()))
                           .Append(StringTable5.Lookup(-844748287));
                        mBlockWriter.WriteText(css.ToString(), 1);
                    }
                }
                classText = classes.ToString();
                mWriter.WriteComment(classText);
                if (style.Length > 0)
                {
                    mWriter.WriteOperand(AttributeKind.Style, style.ToString().TrimEnd());
                }
                // The one fixed lookup string gets BeginText. Anything else is escaped, with the
                // third argument true unless decorated text is simplified and the weight is
                // non-zero.
                if (run.GetText() == StringTable5.Lookup(-844756260))
                {
                    mWriter.BeginText().SaveState();
                }
                else
                {
                    mWriter.WriteEscapedText(run.GetText(), true, !mOptions.SimplifyDecoratedText() || font.GetWeight() == 0).SaveState();
                }
            }
            finally
            {
                mWriter.SetScale(12f);
            }
        }
        return classText;
    }

    /// <summary>
    /// Builds the font-family value. System fonts list the installed name from FindSystemFontName
    /// and the default font if installed, joined by a lookup separator, or a fallback family when
    /// neither exists. Embedded fonts use one of two formats around the font name, chosen by
    /// whether the glyph table has an entry for a space.
    /// </summary>
    private string GetFontFamily(StyledFont font)
    {
        if (mOptions.GetFontFormats() == BaseElement.FontFormat2.SystemOnly || mOptions.GetSystemFontNames().Contains(StripSubsetPrefix(font.FontName())))
        {
            StringBuilder family = new StringBuilder();
            string systemName = FindSystemFontName(font);
            if (systemName != null)
            {
                family.Append('"').Append(systemName).Append('"');
            }
            if (!string.IsNullOrEmpty(mOptions.GetDefaultFontName()) && FontFactory.GetDefault().FindFont(mOptions.GetDefaultFontName(), font.Font().GetStyle()) != null)
            {
                if (family.Length > 0)
                {
                    family.Append(StringTable5.Lookup(-844758424));
                }
                family.Append('"').Append(mOptions.GetDefaultFontName()).Append('"');
            }
            if (family.Length == 0)
            {
                family.Append(StringTable5.Lookup(-844748280));
            }
            return family.ToString();
        }
        bool noSpaceGlyph = font != null && font.Font().GetGlyphs()[' '] == null;
        return noSpaceGlyph ? string.Format(StringTable5.Lookup(-844748236), font.FontName()) : string.Format(StringTable5.Lookup(-844748256), font.FontName());
    }

    /// <summary>
    /// Returns an installed name for the font: the name without subset prefix, or, when the full
    /// name contains a fixed separator and the style's name, the part before the separator. It
    /// returns null when neither is installed.
    /// </summary>
    private string FindSystemFontName(StyledFont font)
    {
        string name = StripSubsetPrefix(font.FontName());
        if (FontFactory.GetDefault().FindFont(name, font.Font().GetStyle()) != null)
        {
            return name;
        }
        string fullName = StripSubsetPrefix(font.Font().GetFullName());
        if (fullName.Contains(StringTable5.Lookup(-844748075)))
        {
            if (fullName.Contains(font.Font().GetStyle().ToString()))
            {
                name = fullName.Substring(0, fullName.IndexOf(StringTable5.Lookup(-844748075)));
                if (FontFactory.GetDefault().FindFont(name, font.Font().GetStyle()) != null)
                {
                    return name;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps the text after the last '+', so "ABCDEF+Serif" gives "Serif", and a name without '+'
    /// comes back unchanged.
    /// </summary>
    private string StripSubsetPrefix(string name)
    {
        string[] parts = name.Split('+');
        return parts[parts.Length - 1];
    }

    /// <summary>
    /// Draws the glyph's image at its point and size. The format flags and attributes are not used,
    /// and no quality is passed.
    /// </summary>
    public override void DrawGlyph(PointF point, SizeF size, byte[] imageData, bool isPNGImage, bool isJPGImage, bool optimizeMemory, AttributeSet attributes)
    {
        AddImage(imageData, point, size, null);
    }

    /// <summary>
    /// Embedded output writes the image data inline, with a format detected from the data.
    /// Otherwise the image is stored through the codec under a built name and referenced.
    /// </summary>
    private void AddImage(byte[] imageData, System.Drawing.PointF location, System.Drawing.SizeF size, int? quality)
    {
        ImageFormat2 imageType;
        if (mOptions.GetOutputMode().IsEmbedAll())
        {
            imageType = mNameBuilder.ResolveFormat(imageData, SequentialNameBuilder.ImageKind.Raster);
            mWriter.WriteEncodedImageAt(imageData, imageType, size, string.Empty, location, quality);
            return;
        }
        string imageName = mNameBuilder.BuildFileName(imageData, SequentialNameBuilder.ImageKind.Raster, out imageType);
        string imageObject = mCodec.Encode(imageData, imageType, imageName);
        mWriter.WriteImage(imageObject, size, string.Empty, location, quality);
    }

    private SequentialNameBuilder.ImageKind GetSvgImageKind()
    {
        if (mOptions.CompressSvgImages())
        {
            return SequentialNameBuilder.ImageKind.CompressedSvg;
        }
        return SequentialNameBuilder.ImageKind.Svg;
    }

    /// <summary>
    /// Works like DrawGlyph but passes a quality to the writer.
    /// </summary>
    public void RenderImageWithId(PointF point, SizeF size, byte[] imageData, int quality)
    {
        AddImage(imageData, point, size, quality);
    }

    /// <summary>
    /// Renders each direct child that is a group; other children are skipped. In precise absolute
    /// layout it first writes the pending page header.
    /// </summary>
    public override void Merge(GroupElement2 group, Dictionary<PathElement, int> indices)
    {
        if (mOptions.UseAbsolutePositioning() && mOptions.IsPreciseLayout() && mPageStarted)
        {
            WritePageHeader();
            mPageStarted = false;
        }
        for (int i = 0; i < group.GetCount(); i++)
        {
            GroupElement2 child = group[i] as GroupElement2;
            if (child != null)
            {
                RenderGroup(child, child.GetStyleValue());
            }
        }
    }

    /// <summary>
    /// Uses exact equality on all six entries, so a near-identity matrix counts as non-identity.
    /// </summary>
    private static bool IsIdentity(TransformMatrix2 matrix)
    {
        return matrix.GetM11().Equals(1f)
            && matrix.GetM22().Equals(1f)
            && matrix.GetM12().Equals(0f)
            && matrix.GetM21().Equals(0f)
            && matrix.GetDx().Equals(0f)
            && matrix.GetDy().Equals(0f);
    }

    /// <summary>
    /// Renders a group as one picture inside a positioned section. Nothing is written outside
    /// absolute positioning, for groups without a drawable element, or when raster mode is Skip.
    /// Vector mode produces SVG that is embedded, exported with its resources or stored as a file;
    /// other modes produce a raster image.
    /// </summary>
    private void RenderGroup(GroupElement2 group, string styleValue)
    {
        if (!mOptions.UseAbsolutePositioning() || !HasContent(group))
        {
            return;
        }
        if (mOptions.UseAbsolutePositioning() && mOptions.GetRasterImageMode() == RasterImageMode.Skip)
        {
            return;
        }
        mWriter.BeginSection().StrokePath().WriteParameter(ItemKey.Position, StringTable5.Lookup(-844750222));
        // Shifts the picture up by the top margin when margins are excluded, matching the text
        // positions.
        if (mOptions.ExcludeMargins())
        {
            mWriter.WriteParameter(ItemKey.Top, mWriter.FormatNumber(-(float)mPageAttributes[PropertyKey.TopMargin]));
        }
        if (!string.IsNullOrEmpty(styleValue) && mOptions.IsPreciseLayout())
        {
            mWriter.WriteParameter(ItemKey.Filter, styleValue);
        }
        mWriter.Finish();
        BoundsCalculator calculator = new BoundsCalculator();
        RectangleF bounds = calculator.Calculate(group);
        // Bounds are converted by UnitConverter2 before they are compared with the page size.
        float right = (float)UnitConverter2.Convert((double)bounds.Right);
        float bottom = (float)UnitConverter2.Convert((double)bounds.Bottom);
        float width = mPageWidth;
        float height = mPageHeight;
        if (mOptions.GetRasterImageMode() == RasterImageMode.Vector)
        {
            // Vector mode sizes the box to the content, clamped to the page. With a width of 612,
            // right 300 stays 300, while 700 or -5 become 612.
            width = right > mPageWidth ? mPageWidth : right <= 0f ? mPageWidth : right;
            height = bottom > mPageHeight ? mPageHeight : bottom <= 0f ? mPageHeight : bottom;
        }
        ResizableBox box;
        // Vector output always uses the full page and sets a clip size, which is cleared again
        // after the group.
        if (mOptions.GetOutputMode().IsVectorOutput())
        {
            box = new ResizableBox(mPageWidth, mPageHeight);
            mWriter.SetClipSize(new SizeF(mPageWidth, mPageHeight));
        }
        else
        {
            box = new ResizableBox(width, height);
        }
        box.SetLevel(GetMode());
        RectangleF region = bounds;
        if (mOptions.GetRasterImageMode() == RasterImageMode.Vector)
        {
            if (mOptions.IsPreciseLayout())
            {
                bounds.Inflate(0.5f, 0.5f);
            }
            TransformMatrix2 scaling = new TransformMatrix2();
            // Scales the group on each axis by converted over raw extent, using 1 where the raw
            // extent is 0, and prepends this to any existing transform.
            scaling.Scale(bounds.Right.Equals(0f) ? 1f : right / bounds.Right, bounds.Bottom.Equals(0f) ? 1f : bottom / bounds.Bottom);
            group.SetTransform(group.GetTransform() ?? new TransformMatrix2());
            group.GetTransform().Multiply(scaling, MatrixOrder.Prepend);
            // An identity result is dropped. A group without transform, clip or mask that wraps a
            // single group is then replaced by that inner group.
            if (IsIdentity(group.GetTransform()))
            {
                group.SetTransform(null);
            }
            if (group.GetTransform() == null)
            {
                if (group.GetClipPaths() == null || group.GetClipPaths().GetCount() == 0)
                {
                    if (group.GetMask() == null && group.GetCount() == 1 && group[0] is GroupElement2)
                    {
                        group = (GroupElement2)group[0];
                    }
                }
            }
            if (mOptions.IsPreciseLayout())
            {
                region = scaling.TransformRect(bounds);
            }
            else
            {
                // Without precise layout the bounds and region become empty, so the whole box is
                // rendered and placed without explicit bounds.
                bounds = region = RectangleF.Empty;
            }
        }
        box.Add(group);
        if (mOptions.GetRasterImageMode() == RasterImageMode.Vector)
        {
            if (mOptions.GetOutputMode().IsEmbedAll())
            {
                byte[] svgData = GraphicsExportHelper.RenderRegion(box, region, mOptions.GetResolution());
                mWriter.WriteEmbeddedShape(svgData, bounds, mOptions.GetOutputMode().GetShapeMode());
            }
            else if (mOptions.GetOutputMode().IsVectorOutput())
            {
                // The sink receives the resources the export produces and records the last SVG
                // target, which is read right after exporting.
                ImageResourceSink sink = new ImageResourceSink(mCodec, this, mOptions.CompressSvgImages());
                ExportOptions4 exportOptions = new ExportOptions4();
                exportOptions.SetPrettyPrint(false);
                exportOptions.SetResourceEncoder(sink);
                exportOptions.SetEmbedResources(true);
                exportOptions.SetStandalone(false);
                if (mOptions.GetOutputMode().UsesClipPath())
                {
                    SvgExporter.ExportWithOptions(ref box, exportOptions, region, true, mOptions.GetResolution());
                    mWriter.WriteClipPath(sink.GetHyperlinkTarget(), bounds);
                }
                else
                {
                    SvgExporter.ExportWithOptions(ref box, exportOptions, region, false, mOptions.GetResolution());
                    mWriter.WriteShape(sink.GetHyperlinkTarget(), bounds, mOptions.GetOutputMode().GetShapeMode());
                }
            }
            else
            {
                byte[] svgData = GraphicsExportHelper.RenderRegion(box, region, mOptions.GetResolution());
                ImageFormat2 svgFormat;
                string svgName = mNameBuilder.BuildFileName(svgData, GetSvgImageKind(), out svgFormat);
                string svgLink = mCodec.Encode(ImageResourceSink.DecodeImageBytes(svgData, svgFormat), svgFormat, svgName);
                mWriter.WriteShape(svgLink, bounds, mOptions.GetOutputMode().GetShapeMode());
            }
        }
        else
        {
            byte[] imageData = GraphicsExportHelper.RenderImage(box, mOptions);
            if (mOptions.GetOutputMode().IsEmbedAll())
            {
                ImageFormat2 embeddedFormat = GraphicsExportHelper.GetImageFormat(mOptions.GetRasterImageMode());
                mWriter.WriteEncodedImage(imageData, bounds, embeddedFormat, string.Empty, null);
            }
            else
            {
                ImageFormat2 imageFormat;
                string imageName = mNameBuilder.BuildFileName(imageData, SequentialNameBuilder.ImageKind.Raster, out imageFormat);
                string imageLink = mCodec.Encode(imageData, imageFormat, imageName);
                mWriter.WriteBorderedRect(imageLink, bounds, string.Empty, null);
            }
        }
        // One SaveState follows the picture, and the clip size is cleared.
        mWriter.SaveState();
        mWriter.SetClipSize(SizeF.Empty);
    }

    /// <summary>
    /// Saves a new 1×1 bitmap as PNG and stores it through the codec, returning the reference.
    /// </summary>
    private string CreateTransparentImage()
    {
        using (Bitmap bitmap = new Bitmap(1, 1))
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                byte[] data = stream.ToArray();
                ImageFormat2 format;
                string imageName = mNameBuilder.BuildFileName(data, SequentialNameBuilder.ImageKind.Raster, out format);
                return mCodec.Encode(data, format, imageName);
            }
        }
    }

    /// <summary>
    /// An angle layer only pushes its angle and writes nothing; AppendPath applies its rotation to
    /// the blocks inside. An ordinary layer pushes 0 and writes the pending page header, then a
    /// section with the prefixed layer class and an optional layer id.
    /// </summary>
    public override void BeginLayer(AttributeSet attributes)
    {
        if (attributes.Contains(PropertyKey.LayerAngle))
        {
            mLayerRotation.Push((float)attributes[PropertyKey.LayerAngle]);
            return;
        }
        mLayerRotation.Push(0f);
        if (mOptions.UseAbsolutePositioning() && mPageStarted)
        {
            WritePageHeader();
            mPageStarted = false;
        }
        mWriter.BeginSection().WriteOperand(AttributeKind.Class, mOptions.GetCssClassPrefix().GetText().TrimStart(' ', '.') + StringTable5.Lookup(-844748060));
        if (attributes.Contains(PropertyKey.LayerId))
        {
            mWriter.WriteOperand(AttributeKind.DataLayer, (string)attributes[PropertyKey.LayerId]);
        }
    }

    /// <summary>
    /// Only ordinary layers opened a section, so only a popped 0 writes SaveState. Each call needs
    /// a matching BeginLayer, because popping an empty stack throws InvalidOperationException.
    /// </summary>
    public override void EndLayer()
    {
        if (mLayerRotation.Pop().Equals(0f))
        {
            mWriter.SaveState();
        }
    }

    /// <summary>
    /// With no open layer there is no rotation.
    /// </summary>
    private float GetCurrentRotation()
    {
        if (mLayerRotation.Count > 0)
        {
            return mLayerRotation.Peek();
        }
        return 0f;
    }

    /// <summary>
    /// Resolves a link to a target string. URIs map to an empty string when empty and are wrapped
    /// by a format when they start with one prefix. Page jumps match an anchor rectangle by exact
    /// equality, and named, file, launch and script actions use their URI. Other kinds, and page
    /// links without a matching anchor, give null.
    /// </summary>
    private string GetLinkTarget(ActionReader link)
    {
        string target = null;
        if (link.GetKind() == ElementKind3.Uri)
        {
            target = link.GetUri();
            if (string.IsNullOrEmpty(target))
            {
                target = string.Empty;
            }
            else if (target.StartsWith(StringTable5.Lookup(-844748056), StringComparison.OrdinalIgnoreCase))
            {
                target = string.Format(StringTable5.Lookup(-844748035), target);
            }
        }
        else if (link.GetKind() == ElementKind3.Page)
        {
            // Only page-number jumps to pages that have anchors resolve. In multi-page mode the
            // page file name is prepended so the target points into that file.
            if (link.GetJumpType() == SlideJumpType.PageNum && mAnchors != null && mAnchors.Count > 0)
            {
                int page = link.GetPageNumber();
                List<RectangleF> anchors;
                if (mAnchors.TryGetValue(link.GetPageNumber(), out anchors))
                {
                    for (int i = 0; i < anchors.Count; i++)
                    {
                        if (anchors[i] == link.GetRect())
                        {
                            StringBuilder result = new StringBuilder();
                            string pageFileName;
                            if (mOptions.IsMultiPage() && mPageFileNames != null && mPageFileNames.TryGetValue(page, out pageFileName))
                            {
                                result.Append(pageFileName);
                            }
                            target = result.AppendFormat(StringTable5.Lookup(-844748148), page, i).ToString();
                            break;
                        }
                    }
                }
            }
        }
        else if (link.GetKind() == ElementKind3.Named || link.GetKind() == ElementKind3.File || link.GetKind() == ElementKind3.Launch || link.GetKind() == ElementKind3.Script)
        {
            target = link.GetUri();
            if (target == null)
            {
                target = string.Empty;
            }
        }
        return target;
    }

    /// <summary>
    /// The target is resolved at once, so Index must already have supplied anchors for page links
    /// to resolve.
    /// </summary>
    public override void BeginHyperlink(ActionReader link)
    {
        mCurrentLink = new TextLink(GetLinkTarget(link), link);
    }

    /// <summary>
    /// Writes nothing without a link; URI links also get a target attribute.
    /// </summary>
    private void BeginLink(TextLink link)
    {
        if (link == null)
        {
            return;
        }
        mWriter.WriteFontLine(link.GetText());
        if (link.GetLink().GetKind() == ElementKind3.Uri)
        {
            mWriter.WriteOperand(AttributeKind.Target, StringTable5.Lookup(-844746965));
        }
    }

    /// <summary>
    /// Clears the active link; runs already queued keep their own.
    /// </summary>
    public override void Transform()
    {
        mCurrentLink = null;
    }

    private void EndLink(TextLink link)
    {
        if (link != null)
        {
            mWriter.SaveState();
        }
    }

    /// <summary>
    /// The label stays active until Finish, so every run written in between is rendered through
    /// WriteLabel.
    /// </summary>
    public override void BeginLabel(LabelShape shape)
    {
        mCurrentLabel = new BookmarkHolder(shape);
    }

    /// <summary>
    /// Writes label text as nested sections with uniquely named classes: first the run text through
    /// WriteText, then one element per bookmark line with its matching secondary line and the run's
    /// classes, then more rules for both classes. GetSecondaryLines must have at least as many
    /// entries as GetLines.
    /// </summary>
    private void WriteLabel(BookmarkHolder holder, string text, StyledFont font, Color color, AttributeSet attributes)
    {
        if (holder == null)
        {
            return;
        }
        StringBuilder css;
        string innerName;
        string outerName = mBlockWriter.CreateUniqueName();
        css = new StringBuilder();
        css.AppendFormat(StringTable5.Lookup(-844748131), outerName).Append(StringTable5.Lookup(-844748126)).Append(StringTable5.Lookup(-844748120)).Append(StringTable5.Lookup(-844747959)).Append(StringTable5.Lookup(-844748287));
        mBlockWriter.WriteText(css.ToString(), 2);
        css = new StringBuilder();
        mWriter.BeginSection().WriteOperand(AttributeKind.Class, outerName);
        string textClasses = WriteText(text, font, color, attributes);
        innerName = mBlockWriter.CreateUniqueName();
        css.AppendFormat(StringTable5.Lookup(-844748131), innerName).Append(StringTable5.Lookup(-844748126)).Append(StringTable5.Lookup(-844747913)).Append(StringTable5.Lookup(-844748019)).Append(StringTable5.Lookup(-844747986)).Append(StringTable5.Lookup(-844747834)).Append(StringTable5.Lookup(-844747815)).Append(StringTable5.Lookup(-844747898)).Append(StringTable5.Lookup(-844748287));
        mBlockWriter.WriteText(css.ToString(), 2);
        css = new StringBuilder();
        mWriter.BeginSection().WriteOperand(AttributeKind.Class, innerName);
        for (int i = 0; i < holder.GetBookmark().GetLines().Count; i++)
        {
            mWriter.WriteFontLine(holder.GetBookmark().GetSecondaryLines()[i]).WriteOperand(AttributeKind.Class, textClasses);
            mWriter.WriteEscapedText(holder.GetBookmark().GetLines()[i], true, !mOptions.SimplifyDecoratedText() || font.GetWeight() == 0);
            mWriter.SaveState();
        }
        mWriter.SaveState();
        mWriter.SaveState();
        css.AppendFormat(StringTable5.Lookup(-844750276), innerName).Append(StringTable5.Lookup(-844748126)).Append(StringTable5.Lookup(-844747874)).Append(StringTable5.Lookup(-844747815)).Append(StringTable5.Lookup(-844747851)).Append(StringTable5.Lookup(-844745642)).Append(StringTable5.Lookup(-844745612)).Append(StringTable5.Lookup(-844748287));
        mBlockWriter.WriteText(css.ToString(), 2);
        css = new StringBuilder();
        css.AppendFormat(StringTable5.Lookup(-844748131), innerName).Append(StringTable5.Lookup(-844745719)).Append(StringTable5.Lookup(-844748126)).Append(StringTable5.Lookup(-844745702)).Append(StringTable5.Lookup(-844748287));
        mBlockWriter.WriteText(css.ToString(), 2);
        css = new StringBuilder();
        css.AppendFormat(StringTable5.Lookup(-844748131), outerName).AppendFormat(StringTable5.Lookup(-844745529), innerName).Append(StringTable5.Lookup(-844748126)).Append(StringTable5.Lookup(-844745515)).Append(StringTable5.Lookup(-844748287));
        mBlockWriter.WriteText(css.ToString(), 2);
    }

    /// <summary>
    /// Ends the label started by BeginLabel.
    /// </summary>
    public override void Finish()
    {
        mCurrentLabel = null;
    }

    /// <summary>
    /// Replaces the anchor table; null is accepted, and both readers check for it.
    /// </summary>
    public override void Index(IDictionary<int, List<RectangleF>> anchors)
    {
        mAnchors = anchors;
    }

    /// <summary>
    /// Fragments renumber their link pages after the current count. With mPageCount 4 and three
    /// pages of links, the keys are 5, 6 and 7, in the order Values enumerates.
    /// </summary>
    public override void IndexNested(IDictionary<int, IDictionary<ActionReader, RectangleF>> links)
    {
        if (!mIsFragment)
        {
            mLinks = links;
            return;
        }
        mLinks = new Dictionary<int, IDictionary<ActionReader, RectangleF>>();
        int offset = 0;
        foreach (IDictionary<ActionReader, RectangleF> pageLinks in links.Values)
        {
            mLinks.Add(mPageCount + 1 + offset++, pageLinks);
        }
    }

    /// <summary>
    /// Recursive; it returns true on the first non-group element at any depth, so groups holding
    /// only empty groups count as empty.
    /// </summary>
    private static bool HasContent(GroupElement2 group)
    {
        for (int i = 0; i < group.GetCount(); i++)
        {
            Element4 element = group[i];
            if (element is GroupElement2)
            {
                if (HasContent(element as GroupElement2))
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Closes and disposes once; the null check makes later calls do nothing.
    /// </summary>
    private void CloseSink()
    {
        if (mSink == null)
        {
            return;
        }
        mSink.Close();
        mSink.Dispose();
        mSink = null;
    }

    /// <summary>
    /// Same pattern as CloseSink; the cleared field also makes the next OpenPageStream create a new
    /// style buffer.
    /// </summary>
    private void CloseBlockWriter()
    {
        if (mBlockWriter == null)
        {
            return;
        }
        mBlockWriter.CloseWriter();
        mBlockWriter.Dispose();
        mBlockWriter = null;
    }

    /// <summary>
    /// Releases both the page sink and the style writer, whichever are still open.
    /// </summary>
    public void CloseAllStreams()
    {
        CloseSink();
        CloseBlockWriter();
    }

    /// <summary>
    /// Releases the streams and resets the SVG counter only on the disposing path.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            CloseAllStreams();
            SvgExporter.ResetGlobalCounter();
        }
    }

    /// <summary>
    /// Suppresses finalization after releasing resources.
    /// </summary>
    public override void Dispose()
    {
        DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Does nothing without a visitor; the second value passed is always 0.
    /// </summary>
    private void NotifyVisitor(int level, PageEvent.BreakKind kind)
    {
        if (mVisitor == null)
        {
            return;
        }
        mVisitor.Visit(new PageEvent(level, 0, kind));
    }

    /// <summary>
    /// Pairs the resolved target with its source link, so BeginLink can check the link kind.
    /// </summary>
    private sealed class TextLink
    {
        private string mText;
        private ActionReader mLink;

        internal TextLink(string text, ActionReader link)
        {
            mText = text;
            mLink = link;
        }

        internal string GetText()
        {
            return mText;
        }

        internal ActionReader GetLink()
        {
            return mLink;
        }
    }

    /// <summary>
    /// Holds the label shape between BeginLabel and Finish.
    /// </summary>
    private sealed class BookmarkHolder
    {
        private LabelShape mBookmark;

        internal BookmarkHolder(LabelShape bookmark)
        {
            mBookmark = bookmark;
        }

        internal LabelShape GetBookmark()
        {
            return mBookmark;
        }
    }

    /// <summary>
    /// Close is a no-op, and because Stream.Dispose calls Close, disposing does nothing either;
    /// CloseForReal releases the buffer.
    /// </summary>
    private sealed class NonClosingMemoryStream : MemoryStream
    {
        public override void Close()
        {
        }

        public void CloseForReal()
        {
            base.Close();
        }
    }

    /// <summary>
    /// Resource encoder for SVG export. It stores images through the codec, reuses a file for
    /// repeated bytes through the owner's hash tables, and remembers the target of the last SVG
    /// document.
    /// </summary>
    internal sealed class ImageResourceSink : IStringEncoder
    {
        private IStreamTextCodec mCodec;
        private string mHyperlinkTarget;
        private ReportPageRenderer mOwner;
        private readonly bool mCompress;

        public ImageResourceSink(IStreamTextCodec codec, ReportPageRenderer owner, bool compress)
        {
            mCodec = codec;
            mOwner = owner;
            mCompress = compress;
        }

        public string GetHyperlinkTarget()
        {
            return mHyperlinkTarget;
        }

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
        /// Hashes first; a match on both hash and bytes returns the stored name. Otherwise the kind
        /// sets the format and extension, with JPEG keeping the default extension and unknown kinds
        /// mapping to Unknown, and the data is stored under the builder's next name.
        /// </summary>
        public string Encode(byte[] data, ResourceKind kind, string name)
        {
            string hash = ReportPageRenderer.ComputeHashHex(new MemoryStream(data));
            byte[] known;
            if (!mOwner.mImageData.TryGetValue(hash, out known))
            {
                known = null;
            }
            if (known != null && BytesEqual(data, known))
            {
                string existing;
                mOwner.mImageNames.TryGetValue(hash, out existing);
                return existing;
            }
            ImageFormat2 format = ImageFormat2.Unknown;
            string extension = StringTable5.Lookup(-844750529);
            switch (kind)
            {
                case ResourceKind.Png:
                    format = ImageFormat2.Png;
                    extension = StringTable5.Lookup(-844750396);
                    break;
                case ResourceKind.Jpeg:
                    format = ImageFormat2.Jpeg;
                    break;
                case ResourceKind.Gif:
                    format = ImageFormat2.Gif;
                    extension = StringTable5.Lookup(-844750391);
                    break;
                case ResourceKind.Bmp:
                    format = ImageFormat2.Bmp;
                    extension = StringTable5.Lookup(-844750370);
                    break;
                case ResourceKind.Tiff:
                    format = ImageFormat2.Tiff;
                    extension = StringTable5.Lookup(-844750365);
                    break;
            }
            string fileName = mCodec.Decode(data, format, mOwner.mNameBuilder.NextName() + extension);
            mOwner.mImageData[hash] = data;
            mOwner.mImageNames[hash] = fileName;
            return fileName;
        }

        /// <summary>
        /// Reuses codec lookups keyed by hash, length and the name's extension, so each distinct
        /// content is stored once.
        /// </summary>
        public string EncodeWithCharset(byte[] data, string name)
        {
            string key = string.Format(StringTable5.Lookup(-844750345), ReportPageRenderer.ComputeHashHex(new MemoryStream(data)), data.Length);
            string fileName = name;
            if (!mCodec.TryLookup(string.Format(StringTable5.Lookup(-844750345), key, Path.GetExtension(name)), ref fileName))
            {
                fileName = mCodec.ReadText(new MemoryStream(data), name);
                mCodec.AddLookup(string.Format(StringTable5.Lookup(-844750345), key, Path.GetExtension(name)), fileName);
            }
            return fileName;
        }

        /// <summary>
        /// Only SVGZ data is decompressed; everything else is returned unchanged.
        /// </summary>
        internal static byte[] DecodeImageBytes(byte[] data, ImageFormat2 format)
        {
            if (format == ImageFormat2.Svgz)
            {
                return DecompressStream.Decompress(data);
            }
            return data;
        }

        /// <summary>
        /// The bytes are read as UTF-8 text, decoded by GraphicsExportHelper, decompressed when the
        /// compressed format is chosen, and stored under a new name with that format's extension.
        /// The name becomes the target RenderGroup writes.
        /// </summary>
        public string Decode(byte[] data, string name)
        {
            ImageFormat2 format = mCompress ? ImageFormat2.Svgz : ImageFormat2.Svg;
            string extension = mCompress ? StringTable5.Lookup(-844750450) : StringTable5.Lookup(-844750343);
            byte[] bytes = DecodeImageBytes(GraphicsExportHelper.DecodeData(Encoding.UTF8.GetString(data)), format);
            mHyperlinkTarget = mCodec.Encode(bytes, format, mOwner.mNameBuilder.NextName() + extension);
            return mHyperlinkTarget;
        }

        /// <summary>
        /// Converts the text and keeps the result as the target.
        /// </summary>
        public string Decode(string text, string name)
        {
            mHyperlinkTarget = GraphicsExportHelper.ConvertText(text);
            return mHyperlinkTarget;
        }
    }
}
