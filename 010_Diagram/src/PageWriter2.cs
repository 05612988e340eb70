/*
 * Gathers pages for output and hands out 16-bit ids from a single counter. BeginPage opens the
 * current page, and AddPageContent gives it geometry and appends it to the page list. When its
 * flag is true, Finish writes the default font entry and a property report, then every page body
 * in list order with its index. Fonts and GUID byte arrays share the id counter, and label and
 * shape locations embed the number of pages added so far. LoadFonts sets defaultFont, which
 * Finish(true) writes, so LoadFonts comes first.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Drawing;
using System.IO;

internal sealed class PageWriter2
{
    private SwfSettings settings;
    private SumHelper writer;
    private EmbeddedDataWriter currentPage;
    private Int32 pageCount;
    private SortedEntryWriter entryWriter;
    private FontFace defaultFont;
    /// <summary>
    /// NextId pre-increments, so the first id is 301. Fonts and GUIDs draw from this one counter,
    /// so their ids do not collide until the unchecked Int16 cast wraps from 32767 to -32768.
    /// </summary>
    private Int16 lastId = 300;
    /// <summary>
    /// Maps a font to its boxed Int16 id; styleObjects then maps that id to the font's
    /// GlyphMetrics.
    /// </summary>
    private Hashtable styleIds = new Hashtable();
    private Hashtable styleObjects = new Hashtable();
    private Hashtable guidIds = new Hashtable();
    private Hashtable labels = new Hashtable();
    private ArrayList pages = new ArrayList();

    public PageWriter2(Stream e, SwfSettings f)
    {
        writer = new SumHelper(e);
        settings = f;
        entryWriter = new SortedEntryWriter(settings.vkl());
    }

    public void BeginPage(Int16 e, SizeF f)
    {
        currentPage = new EmbeddedDataWriter(this, e, f);
    }

    /// <summary>
    /// pageCount rises only here, so locations registered before AddPageContent carry the current
    /// page's zero-based index.
    /// </summary>
    public void AddPageContent(EntryTable e)
    {
        currentPage.AddGeometry(e);
        pages.Add(currentPage);
        pageCount++;
    }

    public Boolean HasStyle(FontFace e)
    {
        return styleIds[e] != null;
    }

    public Int16 GetStyleId(FontFace e)
    {
        Object f = styleIds[e];
        if (f != null)
        {
            return Convert.ToInt16(f);
        }
        Int16 i = NextId();
        styleIds[e] = i;
        return i;
    }

    /// <summary>
    /// The GlyphMetrics is built once per font id, seeded with a fixed character string and then
    /// reused; GetStyleId creates the id if needed, so HasStyle is true afterwards.
    /// </summary>
    public GlyphMetrics GetStyleObject(FontFace e)
    {
        Int16 f = GetStyleId(e);
        GlyphMetrics i = (GlyphMetrics)styleObjects[f];
        if (i == null)
        {
            i = new GlyphMetrics(e);
            i.AddChars(StringTable.GetString2(-231421870));
            styleObjects[f] = i;
        }
        return i;
    }

    public Boolean HasGuid(Byte[] e)
    {
        return guidIds[gv.fia(e)] != null;
    }

    public Int16 GetGuidId(Byte[] e)
    {
        Guid f = gv.fia(e);
        Object i = guidIds[f];
        if (i != null)
        {
            return Convert.ToInt16(i);
        }
        Int16 v = NextId();
        guidIds[f] = v;
        return v;
    }

    /// <summary>
    /// The location is always stored in labels under e.vcq(), but it goes to entryWriter only when
    /// settings.vkm() is positive and e.vcr() is false.
    /// </summary>
    public void RegisterLabel(cbz e)
    {
        String f = FormatLocation(e.vcp());
        labels[e.vcq()] = f;
        Int32 i = settings.vkm();
        if (i > 0 && !e.vcr())
        {
            entryWriter.Add(i, e.vcq(), f);
        }
    }

    /// <summary>
    /// Only shapes whose source index is below settings.vkk() are recorded, e.g. a limit of 0
    /// records none.
    /// </summary>
    public void RegisterShape(ControlPoint2 e)
    {
        String f = FormatLocation(e.GetLocation());
        Int32 i = settings.vkk();
        if (e.GetSourceIndex() < i)
        {
            entryWriter.Add(e.GetSourceIndex(), e.GetSourceName(), f);
        }
    }

    public void LoadFonts()
    {
        defaultFont = FontCatalog.GetInstance().TryCreateFont(settings.vlb(), FontStyle.Regular, StringTable.GetString2(-231461047), null);
        GlyphMetrics e = GetStyleObject(defaultFont);
        AddTextChars(settings.vlc(), e);
        AddTextChars(settings.vld(), e);
        AddTextChars(settings.vle(), e);
    }

    public Int16 NextId()
    {
        return lastId = (Int16)(lastId + 1);
    }

    public void Finish(Boolean e)
    {
        if (e)
        {
            BinaryChunkWriter f = new BinaryChunkWriter(this);
            f.WriteEntry(defaultFont);
            PropertyReportWriter i = new PropertyReportWriter(this);
            i.WriteReport();
            GetReader().iic(EntryFlag2.Enabled, 0);
        }
        for (Int32 v = 0; v < pages.Count; v++)
        {
            EmbeddedDataWriter @as = (EmbeddedDataWriter)pages[v];
            @as.WriteBody(v, e);
        }
    }

    /// <summary>
    /// Only the values are used, each cast to String, so a non-string value throws
    /// InvalidCastException.
    /// </summary>
    private static void AddTextChars(Hashtable e, GlyphMetrics f)
    {
        foreach (DictionaryEntry i in e)
        {
            String v = (String)i.Value;
            f.AddChars(v);
        }
    }

    private String FormatLocation(PointF e)
    {
        return String.Format(StringTable.GetString2(-231346675), pageCount, UnitConverter2.PointsToTwentieths(e.X), UnitConverter2.PointsToTwentieths(e.Y));
    }

    public SwfSettings GetDocument()
    {
        return settings;
    }

    public SumHelper GetReader()
    {
        return writer;
    }

    public ArrayList GetPages()
    {
        return pages;
    }

    public EmbeddedDataWriter GetCurrentPage()
    {
        return currentPage;
    }

    public FontFace GetDefaultFont()
    {
        return defaultFont;
    }

    public Hashtable GetLabels()
    {
        return labels;
    }

    public SortedEntryWriter GetWriter()
    {
        return entryWriter;
    }
}
