/*
 * Represents a text run. It stores origin, em size, Unicode string, bidi level, sideways flag,
 * style simulations, a Brush fill reference and a sorted map of per-position glyph indices. It can
 * be built from values or parsed from XML. When parsed, the font is loaded from a stream found by
 * its font URI, after the URI is passed through mxk.dkbc with the value from the felz.czai entry.
 * Indices are read from a semicolon-separated attribute and written back in the same form. Copies
 * either share the font and fill or clone them, and release frees the fill, indices and font.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Aspose.Page.XPS.XpsModel;

/// <summary>
/// An entity that draws text.
/// </summary>
internal sealed partial class GlyphsElement : XpsElement
{
    internal GlyphsElement(XpsContext xpsDocument, XpsFont glyphsFont, float originX, float originY,
                       float fontRenderingEmSize, string unicodeString)
        : base(xpsDocument)
    {
        // ebzw is called on the font each time it is stored by this constructor or returned by
        // GetFont; ReleaseResources calls ebzx once.
        glyphsFont.ebzw();
        this.font = glyphsFont;

        this.originX = originX;
        this.originY = originY;
        this.fontRenderingEmSize = fontRenderingEmSize;
        this.unicodeString = unicodeString;
    }

    internal GlyphsElement(XmlElement xElement, XpsParentNode parentPage)
        : base(parentPage.felz)
    {
        // The element registers with its parent page through edmn before any attribute is read.
        parentPage.edmn<GlyphsElement>(this);
        this.ReadAttributes(xElement);
        KeyValuePair<int, aqa> entry = felz.czai();
        // The raw attribute value read by ReadAttributes is replaced by the result of mxk.dkbc.
        // GetFontUri then returns this combined value, which is used both to find the stream and
        // to load the font.
        this.fontUri = mxk.dkbc(entry.Value.agap(), this.fontUri);
        this.font = XpsFont.dycj(felz, (Stream)felz.cyzr(GetFontUri()).dwdx(), GetFontUri(), false);
    }

    internal override void ReadAttributes(XmlElement xElement)
    {
        // The bidi level is read as a float with default 0 and truncated to int; for example, 1.7
        // becomes 1.
        this.bidiLevel = (int)XmlAttributeReader.eqhf(xElement, StringResources.wuy(923074903), 0f, false);
        felz.cyyh.ebui<Brush>(this, xElement, ref this.fill, StringResources.wuy(923067555));
        // OriginX, fontUri, originY and em size are read with the final argument true; the other
        // attributes use false.
        this.originX = XmlAttributeReader.eqhf(xElement, StringResources.wuy(923067566), 0f, true);
        this.fontUri = XmlAttributeReader.eqhh(xElement, StringResources.wuy(923069256), true);
        this.originY = XmlAttributeReader.eqhf(xElement, StringResources.wuy(923067635), 0f, true);
        this.fontRenderingEmSize = XmlAttributeReader.eqhf(xElement, StringResources.wuy(923067521), 0f, true);
        this.isSideways = XmlAttributeReader.eqhj(xElement, StringResources.wuy(923074919), false);
        // The index attribute text is passed to ParseIndices, which adds one entry per non-null
        // part.
        ParseIndices(XmlAttributeReader.eqhh(xElement, StringResources.wuy(923069305), false));
        this.unicodeString = XmlAttributeReader.eqhi(xElement, StringResources.wuy(923067535), false);
        this.styleSimulations = XmlAttributeReader.eqhk<XpsStyleSimulations>(xElement, StringResources.wuy(923069270), false);
        base.ReadAttributes(xElement);
    }

    internal override void Accept(XpsVisitor x)
    {
        x.__nba718f1388501d32e6ad6571(this);
        // Traverse visits the base children first and then the fill, if there is one.
        this.Traverse(x);
        x.__ne7f2d0a1b274e9b5ce867f08(this);
    }

    internal override void Traverse(XpsVisitor x)
    {
        base.Traverse(x);
        if (this.fill != null)
        {
            this.fill.ctge(x);
        }
    }

    internal override void AttachTo(XpsParentNode parentPage, bool recursive = true)
    {
    }

    internal override void Refresh(bool recursive = true)
    {
        // This call only resolves the fill through cyyh; its result is discarded.
        GetFill();
        base.Refresh(recursive);
    }

    public int GetBidiLevel()
    {
        return this.bidiLevel;
    }

    public void SetBidiLevel(int value)
    {
        this.bidiLevel = value;
    }

    public Brush GetFill()
    {
        return felz.cyyh.ebuj<Brush>(this.fill);
    }

    public void SetFill(Brush value)
    {
        // The attribute key is the same one ReadAttributes uses for the fill reference.
        felz.cyyh.ebul<Brush>(this, ref this.fill, StringResources.wuy(923067555), value);
    }

    public XpsFont GetFont()
    {
        femg();
        this.font.ebzw();
        return this.font;
    }

    internal void SetFont(XpsFont value)
    {
        this.font = value;
    }

    public float GetOriginX()
    {
        return this.originX;
    }

    public void SetOriginX(float value)
    {
        this.originX = value;
    }

    internal string GetFontUri()
    {
        return this.fontUri;
    }

    internal void SetFontUri(string value)
    {
        this.fontUri = value;
    }

    public float GetOriginY()
    {
        return this.originY;
    }

    public void SetOriginY(float value)
    {
        this.originY = value;
    }

    public float GetFontRenderingEmSize()
    {
        return this.fontRenderingEmSize;
    }

    public void SetFontRenderingEmSize(float value)
    {
        this.fontRenderingEmSize = value;
    }

    public bool GetIsSideways()
    {
        return this.isSideways;
    }

    public void SetIsSideways(bool value)
    {
        this.isSideways = value;
    }

    public string GetUnicodeString()
    {
        return this.unicodeString;
    }

    public void SetUnicodeString(string value)
    {
        this.unicodeString = value;
    }

    internal SortedList<int, GlyphIndex> GetIndices()
    {
        // The map is created on first use, so callers never get null.
        if (this.indices == null)
        {
            this.indices = new SortedList<int, GlyphIndex>();
        }
        return this.indices;
    }

    internal void SetIndices(SortedList<int, GlyphIndex> value)
    {
        this.indices = value;
    }

    internal void ParseIndices(string value)
    {
        // The value is split on ';' only when it contains the resource marker; otherwise the whole
        // value is one part. Each part's position becomes its key, and parts that dbir turns into
        // null are skipped, so keys can have gaps. For example, "a;;c" with a null middle part
        // gives keys 0 and 2. Add throws on a key already present, so the map must not already
        // hold these positions.
        string[] parts = value.Contains(StringResources.wuy(922897660)) ? value.Split(new char[] { ';' }) : new string[] { value };
        for (int i = 0; i < parts.Length; i++)
        {
            GlyphIndex index = GlyphIndex.dbir(parts[i]);
            if (index != null)
            {
                GetIndices().Add(i, index);
            }
        }
    }

    internal string SerializeIndices()
    {
        // A null or empty map gives an empty string.
        if (this.indices == null || this.indices.Count == 0)
        {
            return string.Empty;
        }
        StringBuilder builder = new StringBuilder();
        // The loop runs from 0 to the highest key. It writes each present index, with one ';' per
        // position, so gaps become empty slots. For example, keys 0 and 2 holding A and C give
        // "A;;C;", which becomes "A;;C" after trailing semicolons are trimmed.
        int last = this.indices.Keys[this.indices.Keys.Count - 1];
        for (int i = 0; i <= last; i++)
        {
            if (this.indices.ContainsKey(i))
            {
                builder.Append(this.indices[i].ToString());
            }
            builder.Append(';');
        }
        return builder.ToString().TrimEnd(new char[] { ';' });
    }

    public XpsStyleSimulations GetStyleSimulations()
    {
        return this.styleSimulations;
    }

    public void SetStyleSimulations(XpsStyleSimulations value)
    {
        this.styleSimulations = value;
    }

    public GlyphsElement Duplicate()
    {
        bool copyAnnotations = true;
        // The copy includes annotations, has no parent and uses index -1.
        return (GlyphsElement)this.__n4e0370979fa1b01ea8f18545(copyAnnotations, this.felz, null, -1);
    }

    internal override XpsParentNode CreateCopy(bool copyAnnotations, XpsContext xpsDocument, XpsParentNode parent, int index)
    {
        femg();
        GlyphsElement result = new GlyphsElement(xpsDocument);
        // The copy is registered with the parent before its content is filled in. Index -1 selects
        // edmn; any other index is passed to edmr.
        if (parent != null)
        {
            if (index == -1)
            {
                parent.edmn<GlyphsElement>(result);
            }
            else
            {
                parent.edmr<GlyphsElement>(index, result);
            }
        }
        if (copyAnnotations)
        {
            result.__n16ccac849125f1ede73fb834(this);
        }
        else
        {
            result.CopyShallow(this);
        }
        result.CopyFields(this);
        return result;
    }

    internal override void CopyShallow(XpsCopySource an)
    {
        GlyphsElement other = (GlyphsElement)an;
        // A shallow copy shares the same font object and Brush as the source.
        SetFont(other.GetFont());
        SetFill(other.GetFill());
        base.CopyShallow(an);
    }

    internal override void __n16ccac849125f1ede73fb834(XpsCopySource an)
    {
        GlyphsElement other = (GlyphsElement)an;
        // A deep copy maps the font into felz through qja.ebzn and clones the fill only when the
        // source has one.
        SetFont(qja.ebzn<XpsFont>(felz, other.GetFont()));
        if (other.GetFill() != null)
        {
            SetFill((Brush)other.GetFill().__n4e0370979fa1b01ea8f18545(true, felz));
        }
        base.__n16ccac849125f1ede73fb834(an);
    }

    internal override void CopyFields(XpsCopySource an)
    {
        GlyphsElement other = (GlyphsElement)an;
        this.bidiLevel = other.bidiLevel;
        this.originX = other.originX;
        this.fontUri = other.fontUri;
        this.originY = other.originY;
        this.fontRenderingEmSize = other.fontRenderingEmSize;
        this.isSideways = other.isSideways;
        // Each glyph index is copied with dbiq into a new map, so the two elements do not share
        // it. If the source has no map, this element's map is left as it was.
        if (other.indices != null)
        {
            this.indices = new SortedList<int, GlyphIndex>();
            foreach (KeyValuePair<int, GlyphIndex> pair in other.indices)
            {
                this.indices.Add(pair.Key, pair.Value.dbiq());
            }
        }
        this.unicodeString = other.unicodeString;
        this.styleSimulations = other.styleSimulations;
        base.CopyFields(an);
    }

    internal override void ReleaseResources()
    {
        if (this.fill != null)
        {
            this.fill.ctgg();
        }
        if (this.indices != null)
        {
            this.indices.Clear();
        }
        // The font is released unconditionally, balancing the ebzw calls made when it was stored.
        this.font.ebzx();
        base.ReleaseResources();
    }
}
