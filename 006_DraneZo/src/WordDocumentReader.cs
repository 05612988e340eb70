using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Reads the contents of a word-processing document into a
/// collection of pages, building styled text runs from the
/// character properties of the document.
/// </summary>
internal sealed class WordDocumentReader
{
    private SectionParser _image;
    private GroupElement2 _builder;
    private PackageArchive _word = new PackageArchive();
    private Document8 _pdfdoc = new Document8();
    private List<ResizableBox> _page = new List<ResizableBox>();
    private ColorValue6 _text_color = ColorValue6.goyz;
    private TextMeasurer5 _shapef = new TextMeasurer5();
    private PointF _currPoint = new PointF(0, 0);

    /// <summary>
    /// Instantiates a new reader for the document held in the provided stream.
    /// </summary>
    /// <param name="stream">The stream containing the document.</param>
    internal WordDocumentReader(Stream stream)
    {
        _word.Open(stream);
        _pdfdoc.eaqn(_word);
    }

    /// <summary>
    /// Starts a new page for a section of the document. Driven by the call to
    /// <see cref="BuildLines"/>.
    /// </summary>
    /// <param name="record">The section record to add.</param>
    internal void AddSection(PageRecord record)
    {
        _image = new SectionParser(record);
        ResizableBox p = new ResizableBox(_image.ejdk(), _image.ejdl());
        _builder = new GroupElement2();
        p.__n0e5adb02bc38ca699b6bf8d1(_builder);

        _page.Add(p);
        _currPoint = new PointF(_image.ejdm(), _image.ejdo());
    }

    /// <summary>
    /// Tells whether a toggle property value switches the property on.
    /// </summary>
    /// <param name="value">The property value.</param>
    /// <returns>True for the values that switch the property on.</returns>
    private static bool checkbit(byte value)
    {
        return value == 1 || value == 129;
    }

    /// <summary>
    /// Maps an RGB color property to a color. A black color flagged as
    /// automatic maps to the default text color.
    /// </summary>
    /// <param name="color">The bytes of the color property.</param>
    /// <returns>The resulting color.</returns>
    private ColorValue6 GetColor(byte[] color)
    {
        int R = color[0];
        int G = color[1];
        int B = color[2];
        if (color[3] == (byte)255 && R == 0 && G == 0 && B == 0)
            return _text_color;
        return new ColorValue6(R, G, B);
    }

    /// <summary>
    /// Maps an indexed color property to a color.
    /// </summary>
    /// <param name="textColorIndex">The color index.</param>
    /// <returns>The resulting color; the default text color for unknown indexes.</returns>
    private ColorValue6 GetColor(byte textColorIndex)
    {
        switch (textColorIndex)
        {
            case 0:
                return _text_color;
            case 1:
                return new ColorValue6(0, 0, 0);
            case 2:
                return new ColorValue6(0, 0, 255);
            case 3:
                return new ColorValue6(0, 255, 255);
            case 4:
                return new ColorValue6(0, 255, 0);
            case 5:
                return new ColorValue6(255, 0, 255);
            case 6:
                return new ColorValue6(255, 0, 0);
            case 7:
                return new ColorValue6(255, 255, 0);
            case 8:
                return new ColorValue6(255, 255, 255);
            case 9:
                return new ColorValue6(0, 0, 128);
            case 10:
                return new ColorValue6(0, 128, 128);
            case 11:
                return new ColorValue6(0, 128, 0);
            case 12:
                return new ColorValue6(128, 0, 128);
            case 13:
                return new ColorValue6(128, 0, 0);
            case 14:
                return new ColorValue6(128, 128, 0);
            case 15:
                return new ColorValue6(128, 128, 128);
            case 16:
                return new ColorValue6(192, 192, 192);
            default:
                return _text_color;
        }
    }

    /// <summary>
    /// Builds a text element for the given text from the character
    /// properties that define its font, size, style and color.
    /// </summary>
    /// <param name="text">The text of the run.</param>
    /// <param name="properties">The properties that define the text appearance.</param>
    /// <returns>The styled text element.</returns>
    internal TextElement CreateRun(string text, LengthPrefixedBlock properties)
    {
        FontStyle style = default(FontStyle);
        ColorValue6 color = _text_color;
        FontEntry filename = null;
        float size = 10;
        style = FontStyle.Regular;
        foreach (BlockItem item in properties.GetItems())
        {
            SprmCode opCode = (SprmCode)item.cidc().ezvn();
            switch (opCode)
            {
                case SprmCode.sprmCFBold:
                    if (checkbit(item.cide()[0]))
                        style |= FontStyle.Bold;
                    break;
                case SprmCode.sprmCFItalic:
                    if (checkbit(item.cide()[0]))
                        style |= FontStyle.Italic;
                    break;
                case SprmCode.sprmCFStrike:
                    if (checkbit(item.cide()[0]))
                        style |= FontStyle.Strikeout;
                    break;
                case SprmCode.sprmCCv:
                    color = GetColor(item.cide());
                    break;
                case SprmCode.sprmCIco:
                    color = GetColor(item.cide()[0]);
                    break;
                case SprmCode.sprmCRgFtc0:
                    {
                        int fid = BitConverter.ToInt16(item.cide(), 0);
                        filename = _pdfdoc.eaqj().dwjb().dtct.ajoa()[fid];
                    }
                    break;
                case SprmCode.sprmCHps:
                    size = BitConverter.ToInt16(item.cide(), 0) / 2f;
                    break;
                case SprmCode.sprmCKul:
                    break;
            }
        }

        StyledFont f;
        if (filename != null)
            f = FontFactory.GetDefault().CreateFont(filename.bxdc(), size, style);
        else
            f = FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844735122), size, style);

        return new TextElement(f, color, color, new PointF(0, 0), text, _shapef.euyt(text, f), 0);
    }

    /// <summary>
    /// Normalizes the line break characters of the input.
    /// </summary>
    /// <param name="input">The input to normalize.</param>
    /// <returns>The output.</returns>
    private static string Normalize(string input)
    {
        return input.Replace(StringTable5.Lookup(-844753803), StringTable5.Lookup(-844736347));
    }

    /// <summary>
    /// Splits the document text into runs at every paragraph and character
    /// property boundary and lays them out on pages.
    /// </summary>
    /// <returns>A collection of pages; one per section and page break.</returns>
    internal List<ResizableBox> BuildLines()
    {
        int f = 1, f1 = 1;
        long indexStart = 0, indexEnd;
        for (int i = 0; i < _pdfdoc.eaqk().cezf().Count; i++)
        {
            AddSection(_pdfdoc.eaqk().cezf()[i]);
            var ps = new List<long>();

            var f2n = new List<int>();
            var n2c = new List<int>();
            ps.Add(indexStart);
            indexEnd = _pdfdoc.eaqk().cezg()[i + 1];

            long f2, c;
            while (true)
            {
                f2 = _pdfdoc.eaqj().dwiy()[f];
                c = _pdfdoc.eaqi().asxl()[f1];

                f2n.Add(_pdfdoc.eaqj().dwiz()[f - 1]);
                n2c.Add(_pdfdoc.eaqi().asxm()[f1 - 1]);

                if (indexEnd <= f2 && indexEnd <= c)
                    break;

                if (f2 < c)
                {
                    indexStart = f2;
                    f++;
                }
                else if (f2 > c)
                {
                    indexStart = c;
                    f1++;
                }
                else
                {
                    indexStart = f2;
                    f++;
                    f1++;
                }

                ps.Add(indexStart);
            }

            if (indexEnd == f2)
                f++;
            if (indexEnd == c)
                f1++;
            indexStart = indexEnd;
            ps.Add(indexStart);

            for (int j = 0; j < ps.Count - 1; j++)
            {
                string s = Normalize(_pdfdoc.eaql().cihk((int)ps[j], (int)(ps[j + 1] - ps[j])));
                if (s.Length == 1 && s == StringTable5.Lookup(-844736342))
                {
                    AddSection(_pdfdoc.eaqk().cezf()[i]);
                    continue;
                }

                CreateRun(s, _pdfdoc.eaqj().dwja()[f2n[j]]);
            }
        }

        return _page;
    }
}
