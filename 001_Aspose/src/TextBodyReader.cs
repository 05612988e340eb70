/*
 * Reads the XML of a shape's text body with a forward-only token reader and fills a font-setting
 * collection. Body alignment attributes and children go to the collection's text alignment, each
 * paragraph element becomes a TextParagraph, and each run, line break or equation inside it
 * becomes an entry whose start offset is a running character count. The instance methods share the
 * collection, a text builder holding the whole body's text and that offset counter, so
 * ReadTextBody must drive ReadParagraph in document order. The static helpers read paragraph and
 * run properties, tab stops, spacing, bullet fonts, geometry guides and word-art presets without
 * an instance. Most of them skip an empty element, otherwise step inside and loop over child start
 * tags, skipping unrecognised ones so the reader ends up past the element.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Instance state ties one reader position to one collection; n and t only ever grow, so a second
/// body read with the same instance would continue the offsets and text of the first.
/// </summary>
internal sealed class TextBodyReader
{
    [FieldFlag]
    XmlTokenReader _ps;
    [FieldFlag]
    FontSettingCollection cp;
    [FieldFlag]
    Hashtable pictures; //pictures and links by relationship id.

    /// <summary>
    /// Running character offset of the next entry in t; advanced by each run's text length and by
    /// one for every line break or paragraph separator.
    /// </summary>
    int n;
    /// <summary>
    /// Accumulates the plain text of the whole body, with newlines at paragraph boundaries and line
    /// breaks.
    /// </summary>
    StringBuilder t;

    [FieldFlag]
    WorksheetCollection wc;   // worksheets collection in excel
    [FieldFlag]
    object ww;

    /// <summary>
    /// Null until the first paragraph element is met; that first paragraph reuses cp.cerd() instead
    /// of a new object.
    /// </summary>
    TextParagraph w;		//use to operation the ActivedTextParagraph object .
    [FieldFlag]
    NamedStringBuffer di;
    /// <summary>
    /// When set, its Size is passed to cfel on every text options object the instance reads, before
    /// that element's attributes are applied.
    /// </summary>
    internal Font defaultFont; // default font

    /// <summary>
    /// Only captures the reader, target collection and relationship table; nothing is read until
    /// ReadTextBody is called.
    /// </summary>
    internal TextBodyReader(WorksheetCollection pc, XmlTokenReader _parser, Shape _shp, FontSettingCollection _font,
         Hashtable _hash)
    {
        wc = pc;
        _ps = _parser;
        cp = _font;
        pictures = _hash;
        t = new StringBuilder();
        ww = _font.ceqk;

        // A shape whose cegz is null leaves di null.
        di = _shp.cegz == null ? null : _shp.cegz.blae;
    }

    /// <summary>
    /// Make font property.
    /// </summary>
    internal void ReadTextBody()
    {
        string name = null;

        // An empty body element has no children, so it is skipped whole and the collection keeps
        // no text.
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        // Steps into the body; AdvanceToStart then yields each child start tag until the body's
        // end tag.
        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            name = _ps.GetQualifiedName();
            if (name == StringTable.xjd(-301160062))
            {
                // Body alignment attributes and children are written into the collection's shared
                // TextAlignment.
                ReadBodyAlignment(_ps, cp.TextAlignment);
                continue;
            }

            if (name == StringTable.xjd(-301146632))
            {
                // This child is not parsed here; its whole XML is kept as a string on the object
                // returned by cp.ceqw().
                cp.ceqw().bqub = _ps.ToXmlString();
                continue;
            }

            if (name == StringTable.xjd(-301225878))
            {
                if (w == null)
                {
                    // The first paragraph reuses cp.cerd() as is, so a body with a single
                    // paragraph adds no separator and its runs start at offset 0.
                    w = cp.cerd();
                }
                else
                {
                    // Each later paragraph is separated by a newline in t and by one offset
                    // position; for paragraphs "ab" and "c" the text becomes "ab\nc" and the
                    // second paragraph starts at 3.
                    t.Append('\n');
                    FontSetting tf = cp[cp.Count - 1];

                    // cffs, which ReadParagraph sets to a run's text length, grows by one so the
                    // separator counts as part of the entry added last.
                    tf.cffs++;

                    n += 1;
                    // If the previous paragraph got no runs it is still the last entry, and its
                    // ceug value is copied to cfft before w moves on.
                    if (tf == w && w.ceug != null)
                    {
                        w.cfft = w.ceug;
                    }

                    // The new paragraph starts just past the separator and is added before its
                    // content is read, so its runs follow it in the collection.
                    w = new TextParagraph(n, 0, wc.cjet(), cp);
                    cp.ceqs(w);
                }
                // Passing false marks the paragraph as read straight from the body: ReadParagraph
                // clears its ceud flag, which the font correction below checks.
                this.ReadParagraph(w, false);
                continue;
            }
            _ps.SkipElementContent();
        }

        //store the text information into FontSetting object.
        if (t.Length > 0)
        {
            // All text is stored once, after every paragraph has been read.
            cp.ceql = t.ToString(0, t.Length);
        }
        else if (cp.Count > 1)
        {
            // With no text but more than one entry, for example only empty runs or equations, an
            // empty string is stored; with a single entry ceql is left unset.
            cp.ceql = string.Empty;
        }

        // The same copy as in the loop, for the final paragraph when it ended without runs.
        if (w == cp[cp.Count - 1] && w.ceug != null)
        {
            w.cfft = w.ceug;
        }

        //correct the font
        int count = cp.Count;
        // Font correction: entry 0 takes the font of entry 1 when entry 1 is not a paragraph. With
        // exactly two entries cp[1].cfft must also be set; with more, the first paragraph's ceud
        // must be false, which ReadParagraph clears and ReadParagraphProperties may set again.
        if (count > 1)
        {
            if (count == 2)
            {
                if (!(cp[1].Type == TextNodeType.TextParagraph) && cp[1].cfft != null)
                {
                    cp[0].cfft = cp[1].Font;
                    return;
                }
            }
            else if (!(cp.cerd().ceud) && !(cp[1].Type == TextNodeType.TextParagraph))
            {
                cp[0].cfft = cp[1].Font;
                return;
            }
        }
    }

    /// <summary>
    /// Re-parses the XML string held in bqub with a fresh reader positioned on its root, so no
    /// caller's reader position is affected.
    /// </summary>
    internal static void ReadRunProperties(FontTarget _ps, FontSettingCollection _font)
    {
        XmlTokenReader dna = StreamHelper.OpenFile(_ps.bqub, false);
        dna.SetTextMode(ReaderFlag.None);

        dna.Read();
        ReadRunBody(dna, _ps, _font);
    }

    /// <summary>
    /// Every child matching one of the nine names is read as paragraph properties into its own new
    /// TextParagraph, which is then handed to bqud in document order. No relationship table or
    /// default font is passed, so picture bullets and the default size are not applied here.
    /// </summary>
    internal static void ReadRunBody(XmlTokenReader _ps, FontTarget _ps2, FontSettingCollection _font)
    {
        string name;

        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            name = _ps.GetQualifiedName();
            if (name == StringTable.xjd(-301146647)
                || name == StringTable.xjd(-301146661)
                || name == StringTable.xjd(-301146667)
                || name == StringTable.xjd(-301146681)
                || name == StringTable.xjd(-301146831)
                || name == StringTable.xjd(-301146845)
                || name == StringTable.xjd(-301146851)
                || name == StringTable.xjd(-301146865)
                || name == StringTable.xjd(-301146759))
            {
                // Created at offset 0 with length 0, since these paragraphs hold only properties
                // and no text.
                var txtPara = new TextParagraph(0, 0, _font.ceqj.cjet(), _font);
                ReadParagraphProperties(_ps, txtPara, null, null);
                _ps2.bqud(txtPara);

                continue;
            }
            _ps.SkipElementContent();
        }
    }

    /// <summary>
    /// Shape text alignment effect.
    /// </summary>
    /// <param name="_ps">Context reader.</param>
    /// <param name="_align">The text alignment object.</param>
    internal static void ReadBodyAlignment(XmlTokenReader _ps, ShapeTextAlignment _align)
    {
        string name;

        // Attributes are read first; ResetToRoot returns the reader from the attribute list to the
        // element so the emptiness check and the child loop below work.
        if (_ps.HasAttributes())
        {
            while (_ps.MoveToNextAttribute())
            {
                name = _ps.GetQualifiedName();
                if (name == StringTable.xjd(-301129090))
                {
                    _align.cesk(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301129109))
                {
                    _align.cesi(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301129120))
                {
                    _align.cesl(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301129123))
                {
                    _align.cesj(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301129071))
                {
                    _align.TextVerticalType = EnumStringConverter.ParseTextVertical(_ps.GetValue());
                }
                else if (name == StringTable.xjd(-301305134))
                {
                    // Wrapping is on when the value is empty or differs from the compared string;
                    // only that exact value turns it off.
                    _align.IsTextWrapped = _ps.IsValueEmpty() || !_ps.ValueEquals(StringTable.xjd(-301365065));
                }
                else if (name == StringTable.xjd(-301129170))
                {
                    _align.TextVerticalOverflow = EnumStringConverter.ParseTextOverflow(_ps.GetValue());
                }
                else if (name == StringTable.xjd(-301159939))
                {
                    _align.TextHorizontalOverflow = EnumStringConverter.ParseTextOverflow(_ps.GetValue());
                }
                else if (name == StringTable.xjd(-301129197))
                {
                    _align.cesi(EnumStringConverter.ParseVerticalAlignment(_ps.GetValue()));
                }
                else if (name == StringTable.xjd(-301159966))
                {
                    _align.NumberOfColumns = _ps.ReadValueInt(1);
                }
                else if (name == StringTable.xjd(-301159992))
                {
                    _align.cesi(_ps.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301159971))
                {
                    _align.cesm(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301129202))
                {
                    _align.cesh((TextAlignmentType)(_ps.ReadValueBool(false) ? 1802 : 257));
                }
                else if (name == StringTable.xjd(-301160133))
                {
                    // Stored inverted: a true attribute value sets RotateTextWithShape to false.
                    _align.RotateTextWithShape = !_ps.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301128985))
                {
                    int rotation = _ps.ReadValueInt(0);
                    if (_ps.IsNil())
                    {
                        _align.cers = rotation;
                    }
                }
                else if (name == StringTable.xjd(-301111776))
                {
                    _align.cesh(_ps.ReadValueBool(false));
                }
            }

            _ps.ResetToRoot();
        }

        // Without children, the attributes above are all that is read.
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        //other attributes.
        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            name = _ps.GetQualifiedName();
            if (name == StringTable.xjd(-301141849))
            {
                // These two marker children set the same cesk flag, to true here and false below;
                // if both appear the later one wins.
                _align.cesk(true);
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301146773))
            {
                _align.cesk(false);
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301146789))
            {
                // Passing the current cert and ceru as defaults keeps them when the attributes are
                // absent.
                _align.cesl(true);
                _align.cert = _ps.GetAttributeInt(StringTable.xjd(-301160177), null, _align.cert);
                _align.ceru = _ps.GetAttributeInt(StringTable.xjd(-301160065), null, _align.ceru);
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301146807))
            {
                // Parsed into the geometry from cesn(), which reads its preset type and guide
                // list.
                ReadShapeTextBody(_ps, _align.cesn());
                continue;
            }

            if (name == StringTable.xjd(-301151209))
            {
                // These two children are not parsed; their XML is kept as strings in cewj and cevu
                // of the ceso() object.
                _align.ceso().cewj = _ps.ToXmlString();
                continue;
            }

            if (name == StringTable.xjd(-301151092))
            {
                _align.ceso().cevu = _ps.ToXmlString();
                continue;
            }

            if (name == StringTable.xjd(-301149512))
            {
                // An absent attribute passes 0 to cesh.
                int value = _ps.GetAttributeInt(StringTable.xjd(-301382564), null, 0);
                _align.cesh(value);
                _ps.SkipElementContent();
                continue;
            }

            _ps.SkipElementContent();
        }
    }

    /// <summary>
    /// Parses geometry XML held as a string in cdrc with a new reader, then sets cdrc to null once
    /// it has been read.
    /// </summary>
    internal static void ReadShapeTextStyle(string _tag, PrimitiveGeometry _geom)
    {
        XmlTokenReader dna = StreamHelper.OpenFile(_geom.cdrc, false);

        dna.SetTextMode(ReaderFlag.None);

        dna.Read();
        ReadShapeTextBody(dna, _geom);

        _geom.cdrc = null;
    }

    internal static void ReadShapeTextBody(XmlTokenReader _ps, PrimitiveGeometry _geom)
    {
        string text;

        // The preset attribute sets shapeType; when it is missing the existing shapeType is kept.
        text = _ps.GetAttributeValue(StringTable.xjd(-301127190), null);

        if (text != null)
        {
            _geom.shapeType = EnumStringConverter.ParseAutoShapeType(text);
        }

        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            // Only one child kind is parsed, as a list of guides; everything else is skipped.
            if (_ps.GetQualifiedName() == StringTable.xjd(-301141142))
            {
                ReadShapeGuides(_ps, _geom);
            }
            else
            {
                _ps.SkipElementContent();
            }
        }
    }

    internal static void ReadShapeGuides(XmlTokenReader _ps, Geometry _geom)
    {
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            // Each matching child becomes a ShapeGuide built from its name and formula attributes,
            // either of which may be null, and is appended in document order.
            if (_ps.GetQualifiedName() == StringTable.xjd(-301453801))
            {
                string name = _ps.GetAttributeValue(StringTable.xjd(-301357850), null);

                string fmla = _ps.GetAttributeValue(StringTable.xjd(-301127376), null);

                ShapeGuide guide = new ShapeGuide(name, fmla);
                _geom.ShapeAdjustValues.celm(guide);
            }
            // Runs for matching children too, after their attributes are read, so the loop always
            // moves on to the next sibling.
            _ps.SkipElementContent();
        }
    }

    /// <summary>
    /// Reads a container whose matching children are each read into the same ptf with bComplete
    /// true, so their runs all join one paragraph and its ceud flag is left as it is.
    /// </summary>
    internal void ReadParagraphText(TextParagraph ptf, string tag)
    {
        // Like the other readers, this one returns after skipping an empty element.
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();

        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            if (_ps.GetQualifiedName() == StringTable.xjd(-301139639))
            {
                this.ReadParagraph(ptf, true);
            }
            else
            {
                _ps.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Parse the text paragraph element.
    /// </summary>
    /// <param name="ptf">The text paragraph object.</param>
    /// <param name="bComplete">Sets whether is an entier text paragraph.</param>
    internal void ReadParagraph(TextParagraph ptf, bool bComplete)
    {
        // Only paragraphs read straight from the body clear ceud; nested reads through
        // ReadParagraphText keep its current value.
        if (!bComplete)
        {
            ptf.ceud = false;
        }

        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            string name = _ps.GetQualifiedName();

            if (name == StringTable.xjd(-301160109))
            {
                // Paragraph properties are read with the instance's relationship table and default
                // font.
                ReadParagraphProperties(_ps, ptf, pictures, defaultFont);
                continue;
            }

            if (name == StringTable.xjd(-301455098))
            {
                // A line break becomes its own entry of length 1 at offset n; its properties are
                // read like a run's, its returned text is ignored, t gets a newline and n moves by
                // one.
                FontSetting lineBreak = new LegacyFontSetting(n, 1, cp.ceqj, cp);
                cp.ceqs(lineBreak);
                ReadRunText(_ps, lineBreak, pictures, defaultFont);
                t.Append('\n');
                n++;
                continue;
            }

            // A run matches the literal name "r" or one other name.
            if (name == "r" || name == StringTable.xjd(-301129542))
            {
                // The run entry is obtained from cp.ceqt at offset n before its text is known.
                FontSetting run = cp.ceqt(n, 0);
                string text = ReadRunText(_ps, run, pictures, defaultFont);
                // A run with null or empty text adds nothing to t or n, so the next entry starts
                // at the same offset.
                if (text == null || text.Length <= 0)
                {
                    continue;
                }
                // Otherwise the length is recorded and both t and n advance by it; runs "Hi" and
                // "!" starting at n=0 get offsets 0 and 2, leaving n at 3.
                run.cffs = text.Length;
                t.Append(text);
                n += text.Length;
                continue;
            }

            if (name == StringTable.xjd(-301141865))
            {
                // An element with neither attributes nor children carries nothing, so it is
                // skipped rather than applied.
                if (IsEndOfElement(_ps))
                {
                    _ps.SkipElementContent();
                    continue;
                }
                ReadTextOptions(_ps, ptf.TextOptions, pictures, false, defaultFont);
                continue;
            }

            if (name == StringTable.xjd(-301141886))
            {
                if (IsEndOfElement(_ps))
                {
                    _ps.SkipElementContent();
                    continue;
                }
                // Same as the branch above, but applied to the options object returned by
                // ptf.ceut().
                ReadTextOptions(_ps, ptf.ceut(), pictures, false, defaultFont);
                continue;
            }

            if (name == "m")
            {
                // An equation becomes an entry of length 0 at offset n tied to ptf, added before
                // its body is parsed; it advances neither t nor n.
                EquationNodeParagraph equation = new EquationNodeParagraph(n, 0, wc.cjet(), (FontSetting)null, ptf);
                cp.ceqs(equation);
                EquationNodeParser parser = new EquationNodeParser();
                parser.ReadEquationBody(_ps, equation, pictures, defaultFont);
                continue;
            }

            if (name == StringTable.xjd(-301139616))
            {
                // This child is read as a container of nested paragraphs, all merged into ptf.
                this.ReadParagraphText(ptf, StringTable.xjd(-301225878));
                continue;
            }

            _ps.SkipElementContent();
        }
    }

    /// <summary>
    /// True only for an element that has no attributes and no children, such as a bare self-closing
    /// tag.
    /// </summary>
    internal static bool IsEndOfElement(XmlTokenReader _ps)
    {
        return !_ps.HasAttributes() && _ps.IsEmptyElement();
    }

    /// <summary>
    /// Reads attributes into ptg first, then children. Returns true only when the child matched
    /// first in the loop has attributes or content, which also sets ptg.ceud. table and f1 may be
    /// null; a null table leaves picture bullets unset and a null f1 skips the default size.
    /// </summary>
    private static bool ReadParagraphProperties(XmlTokenReader _ps, TextParagraph ptg, Hashtable table, Font f1)
    {
        bool bHas = false;
        string name;
        if (_ps.HasAttributes())
        {
            while (_ps.MoveToNextAttribute())
            {
                name = _ps.GetQualifiedName();

                if (name == StringTable.xjd(-301128780))
                {
                    ptg.AlignmentType = EnumStringConverter.ParseHorizontalAlignment(_ps.GetValue());
                }
                else if (name == StringTable.xjd(-301158751))
                {
                    ptg.ceut(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301158754))
                {
                    ptg.ceus(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301160119))
                {
                    ptg.ceuw(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301158726))
                {
                    ptg.FontAlignType = EnumStringConverter.ParseTextFontAlign(_ps.GetValue());
                }
                else if (name == StringTable.xjd(-301158741))
                {
                    ptg.ceuv(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301264999))
                {
                    ptg.ceus(_ps.ReadValueBool(false));
                }
                else if (name == StringTable.xjd(-301113447))
                {
                    ptg.ceuu(_ps.ReadValueInt(0));
                }
                else if (name == StringTable.xjd(-301158773))
                {
                    ptg.IsHangingPunctuation = _ps.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301158664))
                {
                    ptg.IsEastAsianLineBreak = _ps.ReadValueBool(false);
                }
                else if (name == StringTable.xjd(-301158678))
                {
                    ptg.IsLatinLineBreak = _ps.ReadValueBool(false);
                }
            }

            // Moves back from the attributes to the element so the emptiness check and child loop
            // can run.
            _ps.ResetToRoot();
        }

        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return bHas;
        }

        //other functions.
        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            name = _ps.GetQualifiedName();

            if (name == StringTable.xjd(-301141865))
            {
                if (IsEndOfElement(_ps))
                {
                    _ps.SkipElementContent();
                    continue;
                }
                // Only this branch sets bHas, so it decides the return value.
                bHas = true;
                ptg.ceud = true;
                ReadTextOptions(_ps, ptg.TextOptions, table, false, f1);
                continue;
            }

            if (name == StringTable.xjd(-301149501))
            {
                // Auto-numbered bullet: StartAt and the scheme change only when their attributes
                // are present. The cast below expects setting Type to have made cepv an
                // AutoNumberedBulletValue.
                string startAt = _ps.GetAttributeValue(StringTable.xjd(-301158500), null);
                string scheme = _ps.GetAttributeValue(StringTable.xjd(-301357884), null);
                ptg.Bullet.Type = BulletType.AutoNumbered;
                AutoNumberedBulletValue autoNumber = (AutoNumberedBulletValue)ptg.Bullet.cepv;
                if (startAt != null)
                {
                    autoNumber.StartAt = byn.adbk(startAt);
                }
                if (scheme != null)
                {
                    autoNumber.AutonumberScheme = EnumStringConverter.ParseAutonumberScheme(scheme);
                }
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149525))
            {
                // Picture bullet: each inner child of the matching name is looked up by its
                // relationship id, and the bullet becomes a picture only when the id, the table
                // and the table entry all exist.
                if (_ps.IsEmptyElement())
                {
                    _ps.SkipElementContent();
                    continue;
                }
                _ps.Read();
                while (DocumentHelpers.AdvanceToStart(_ps))
                {
                    if (_ps.GetQualifiedName() == StringTable.xjd(-301116848))
                    {
                        string id = _ps.GetAttributeValue(StringTable.xjd(-301242147), StringTable.xjd(-301082292));
                        if (id != null && table != null)
                        {
                            object entry = table[id];
                            if (entry != null)
                            {
                                FilePathInfo picture = (FilePathInfo)entry;
                                // The type is set before the cast, so cepv is read as a
                                // PictureBulletValue and given the acquired picture.
                                ptg.Bullet.Type = BulletType.Picture;
                                ((PictureBulletValue)ptg.Bullet.cepv).cerp(picture.Acquire(true));
                            }
                        }
                    }
                    // Every inner child is skipped after its attributes are read, so the loop
                    // moves on.
                    _ps.SkipElementContent();
                }
                continue;
            }

            if (name == StringTable.xjd(-301149645))
            {
                // Bullet colour is parsed by BulletIdReader.bktl, which is left to advance the
                // reader past the element.
                CellColor2 color = BulletIdReader.bktl(_ps);
                ptg.Bullet.ceqc(color);
                continue;
            }

            if (name == StringTable.xjd(-301149669))
            {
                // Presence alone sets these flags; the element's content is skipped.
                ptg.Bullet.cepy = true;
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149530))
            {
                // The bullet font attributes are written into the object returned by ceqc(), cast
                // to BulletFormat.
                ReadBulletFormat(_ps, (BulletFormat)ptg.Bullet.ceqc());
                continue;
            }

            if (name == StringTable.xjd(-301149583))
            {
                ptg.Bullet.cepz = true;
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149551))
            {
                // Turns the bullet off; any later bullet child in the same element sets a type
                // again.
                ptg.Bullet.Type = BulletType.None;
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149556))
            {
                // Character bullet: only the first character of the attribute value is kept.
                string bulletChar = _ps.GetAttributeValue(StringTable.xjd(-301158479), null);
                ptg.Bullet.Type = BulletType.Character;
                ((CharacterBulletValue)ptg.Bullet.cepv).ceqh = bulletChar[0];
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149675))
            {
                string size = _ps.GetAttributeValue(StringTable.xjd(-301377566), null);
                // Size as a percentage or in points: the kind is set even when the value attribute
                // is missing, in which case ceqb keeps its value.
                ptg.Bullet.ceqa = AlignmentKind.Percentage;
                if (size != null)
                {
                    ptg.Bullet.ceqb = byn.adbk(size);
                }
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149689))
            {
                string size = _ps.GetAttributeValue(StringTable.xjd(-301377566), null);
                ptg.Bullet.ceqa = AlignmentKind.Points;
                if (size != null)
                {
                    ptg.Bullet.ceqb = byn.adbk(size);
                }
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149441))
            {
                ptg.Bullet.ceqa = AlignmentKind.FollowText;
                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149649))
            {
                // A null result (empty element or no recognised child) leaves the paragraph
                // unchanged; otherwise the type and value are copied and ceue is set, which the
                // space-after and space-before branches do not do.
                LineSpacing lineSpace = ReadLineSpacing(_ps);
                if (lineSpace == null)
                {
                    continue;
                }
                ptg.LineSpaceSizeType = lineSpace.sizeType;
                ptg.ceuh = lineSpace.spaceValue;
                ptg.ceue = true;
                continue;
            }

            if (name == StringTable.xjd(-301149462))
            {
                LineSpacing spaceAfter = ReadLineSpacing(_ps);
                if (spaceAfter == null)
                {
                    continue;
                }
                ptg.SpaceAfterSizeType = spaceAfter.sizeType;
                ptg.ceui = spaceAfter.spaceValue;
                continue;
            }

            if (name == StringTable.xjd(-301149467))
            {
                LineSpacing spaceBefore = ReadLineSpacing(_ps);
                if (spaceBefore == null)
                {
                    continue;
                }
                ptg.SpaceBeforeSizeType = spaceBefore.sizeType;
                ptg.ceuj = spaceBefore.spaceValue;
                continue;
            }

            if (name == StringTable.xjd(-301149488))
            {
                ReadTabStops(_ps, ptg);
                continue;
            }

            if (name == StringTable.xjd(-301125070))
            {
                // Kept as raw XML in ceul rather than parsed.
                ptg.ceul = _ps.ToXmlString();
                continue;
            }

            _ps.SkipElementContent();
        }

        return bHas;
    }

    /// <summary>
    /// Parse the tab node.
    /// </summary>
    /// <param name="_ps">Context reader.</param>
    /// <param name="ptf">The TextParagraph object.</param>
    internal static void ReadTabStops(XmlTokenReader _ps, TextParagraph ptf)
    {
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            // Each matching child adds one stop; alignment defaults to Center when its attribute
            // is absent and position to 0.
            if (_ps.GetQualifiedName() == StringTable.xjd(-301317353))
            {
                string val = _ps.GetAttributeValue(StringTable.xjd(-301128780), null);
                TextTabAlignmentType type = TextTabAlignmentType.Center;
                if (val != null)
                {
                    type = EnumStringConverter.ParseTabAlignment(val);
                }

                int pos = _ps.GetAttributeInt(StringTable.xjd(-301129266), null, 0);

                ptf.Stops.cevd(type, pos);
                _ps.SkipElementContent();
            }
            else
            {
                _ps.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Parse the spacing node.
    /// </summary>
    /// <param name="_ps">The context reader.</param>
    /// <returns>The spacing, or null.</returns>
    internal static LineSpacing ReadLineSpacing(XmlTokenReader _ps)
    {
        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return null;
        }

        // When several recognised children appear, the last one wins, because st is replaced each
        // time.
        LineSpacing st = null;
        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            string name = _ps.GetQualifiedName();
            if (name == StringTable.xjd(-301141775))
            {
                st = new LineSpacing();

                st.sizeType = LineSpaceSizeType.Percentage;

                string text = _ps.GetAttributeValue(StringTable.xjd(-301377566), null);
                if (text != null)
                {
                    // When the attribute is missing, spaceValue keeps the default of a new
                    // LineSpacing.
                    st.spaceValue = byn.adbi(text);
                }

                _ps.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301141780))
            {
                st = new LineSpacing();
                st.sizeType = LineSpaceSizeType.Points;
                // The current spaceValue, the default of a new LineSpacing, is the fallback when
                // the attribute is absent.
                st.spaceValue = _ps.GetAttributeDouble(StringTable.xjd(-301377566), null, st.spaceValue);

                _ps.SkipElementContent();
                continue;
            }

            _ps.SkipElementContent();
        }

        return st;
    }

    /// <summary>
    /// Returns the text of the run's text child, or null when the run is empty or has none; with
    /// several text children the last one is returned. Run properties go into fs.TextOptions.
    /// </summary>
    internal static string ReadRunText(XmlTokenReader _ps, FontSetting fs, Hashtable table, Font f1)
    {
        string text = null;

        if (_ps.IsEmptyElement())
        {
            _ps.SkipElementContent();
            return text;
        }

        _ps.Read();
        while (DocumentHelpers.AdvanceToStart(_ps))
        {
            string name = _ps.GetQualifiedName();
            if (name == StringTable.xjd(-301122464))
            {
                if (IsEndOfElement(_ps))
                {
                    _ps.SkipElementContent();
                    continue;
                }
                //Set font property. fill in FontSetting object.
                ReadTextOptions(_ps, fs.TextOptions, table, false, f1);
                continue;
            }

            if (name == StringTable.xjd(-301371552))
            {
                // Text mode is on only while the element text is read and is switched off again
                // right after.
                _ps.inTextMode = true;
                text = _ps.ReadElementText();
                _ps.inTextMode = false;
                continue;
            }
            _ps.SkipElementContent();
        }

        return text;
    }

    /// <summary>
    /// Parse the font.
    /// </summary>
    /// <param name="r">The Context reader.</param>
    /// <param name="fs">The text options object.</param>
    internal static void ReadTextOptions(XmlTokenReader r, Aspose.Cells.Drawing.Texts.TextOptions fs, Hashtable table, bool bInner, Font f1)
    {
        // Runs first, so any cfel call from the attributes below comes after this one.
        if (f1 != null)
            fs.cfel((double)f1.Size);

        // bInner true skips all attributes and reads children only; ApplyWordArtPreset passes its
        // isTextArch flag here.
        if (!bInner && r.HasAttributes())
        {
            string val;

            while (r.MoveToNextAttribute())
            {
                val = r.GetQualifiedName();
                if (val == StringTable.xjd(-301158552))
                {
                    // Culture names are converted to numeric locale ids.
                    fs.cetp(LocaleCodeMapper.CultureNameToLcid(r.GetValue()));
                }
                else if (val == StringTable.xjd(-301080801))
                {
                    fs.cetr(LocaleCodeMapper.CultureNameToLcid(r.GetValue()));
                }
                else if (val == StringTable.xjd(-301129477))
                {
                    fs.cety(r.ReadValueInt(0));
                }
                else if (val == "b")
                {
                    fs.IsBold = r.ReadValueBool(false);
                }
                else if (val == "i")
                {
                    fs.IsItalic = r.ReadValueBool(false);
                }
                else if (val == "u")
                {
                    fs.Underline = EnumStringConverter.ParseFontUnderline(r.GetValue());
                }
                else if (val == StringTable.xjd(-301318955))
                {
                    // Only two values are recognised; any other value leaves CapsType unchanged,
                    // and the strike attribute below works the same way.
                    if (r.ValueEquals(StringTable.xjd(-301264773)))
                    {
                        fs.CapsType = TextCapsType.Small;
                    }
                    else if (r.ValueEquals(StringTable.xjd(-301401191)))
                    {
                        fs.CapsType = TextCapsType.All;
                    }
                }
                else if (val == StringTable.xjd(-301158585))
                {
                    fs.cetr(r.ReadValueBool(false));
                }
                else if (val == StringTable.xjd(-301129488))
                {
                    fs.ceua(r.ReadValueInt(0));
                }
                else if (val == StringTable.xjd(-301311507))
                {
                    string baseline = r.GetValue();
                    // With the compared suffix the last character is removed, the rest parsed by
                    // byn.adbd, multiplied by 1000 and truncated, so 12.5 becomes 12500; any other
                    // value goes whole to byn.adbk.
                    if (baseline.EndsWith(StringTable.xjd(-301423968)))
                    {
                        double percent = byn.adbd(baseline.Substring(0, baseline.Length - 1));
                        fs.cfel((int)(percent * 1000d));
                    }
                    else
                    {
                        fs.cfel(byn.adbk(baseline));
                    }
                }
                else if (val == StringTable.xjd(-301158566))
                {
                    fs.cetp(r.ReadValueBool(false));
                }
                else if (val == StringTable.xjd(-301158581))
                {
                    fs.ceti(r.ReadValueBool(false));
                }
                else if (val == StringTable.xjd(-301129556))
                {
                    // Divided by 100 before it is passed, so 1100 becomes 11.0.
                    fs.cfel(r.ReadValueInt(0) / 100d);
                }
                else if (val == StringTable.xjd(-301242212))
                {
                    if (r.ValueEquals(StringTable.xjd(-301129573)))
                    {
                        fs.StrikeType = TextStrikeType.Single;
                    }
                    else if (r.ValueEquals(StringTable.xjd(-301129589)))
                    {
                        fs.StrikeType = TextStrikeType.Double;
                    }
                }
                else if (val == StringTable.xjd(-301129490))
                {
                    fs.IsNormalizeHeights = r.ReadValueBool(false);
                }
            }

            r.ResetToRoot();
        }

        if (r.IsEmptyElement())
        {
            r.SkipElementContent();
            return;
        }

        //other functions.
        r.Read();
        while (DocumentHelpers.AdvanceToStart(r))
        {
            string name = r.GetQualifiedName();

            if (name == StringTable.xjd(-301151020))
            {
                // Each fill child writes into the fill object from fs.cetu().bhne(); only the
                // texture fill gets the relationship table.
                ShapeXmlReader.ReadTextureFill(r, fs.cetu().bhne(), table);
                continue;
            }

            if (name == StringTable.xjd(-301151013))
            {
                ShapeXmlReader.ReadGradientFill(r, fs.cetu().bhne());
                continue;
            }

            if (name == StringTable.xjd(-301141953))
            {
                ShapeXmlReader.ReadNoFill(r, fs.cetu().bhne());
                continue;
            }

            if (name == StringTable.xjd(-301129522))
            {
                ShapeXmlReader.ReadSolidFill(r, fs.cetu().bhne());
                // Only the solid fill also records FontColor as modified.
                fs.cfeq(StyleModifyFlag.FontColor);
                continue;
            }

            if (name == StringTable.xjd(-301150998))
            {
                ShapeXmlReader.ReadPatternFill(r, fs.cetu().bhne());
                continue;
            }

            if (name == StringTable.xjd(-301418279))
            {
                // Line format goes into bhng() rather than the fill object.
                ShapeXmlReader.ReadLineFormat(r, fs.cetu().bhng());
                continue;
            }

            if (name == StringTable.xjd(-301151195))
            {
                // Group fill is a marker; the element's content is skipped.
                fs.cetu().bhnc(FillType.Group);
                r.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301151035))
            {
                ShapeXmlReader.ReadShapeEffects(r, fs.cetu());
                continue;
            }

            if (name == StringTable.xjd(-301151179))
            {
                ShapeXmlReader.ReadEffectGroups(r, fs.cetu().bhnm());
                continue;
            }

            if (name == StringTable.xjd(-301149273))
            {
                fs.cety(true);
                r.SkipElementContent();
                continue;
            }

            if (name == StringTable.xjd(-301149295))
            {
                fs.cetf = ShapeXmlReader.ReadOptionalNode(r);
                continue;
            }

            if (name == StringTable.xjd(-301425738)
                || name == StringTable.xjd(-301425747)
                || name == StringTable.xjd(-301425756)
                || name == StringTable.xjd(-301425776))
            {
                // Each of these four names selects its own bullet format from cett() by qualified
                // name, then fills it from the element's attributes.
                BulletFormat fontFormat = fs.cett().aamq(r.GetQualifiedName());
                ReadBulletFormat(r, fontFormat);
                continue;
            }

            if (name == StringTable.xjd(-301153513))
            {
                // A hyperlink is attached only when the options belong to a Shape and cfdz's
                // cjet() reports the Pptx format; otherwise the element is just skipped.
                if (fs.cfdz != null && fs.cfea is Shape && fs.cfdz.cjet().FileFormat == FileFormatType.Pptx)
                {
                    string id = r.GetAttributeValue(StringTable.xjd(-301379500), null);
                    string tooltip = r.GetAttributeValue(StringTable.xjd(-301107112), null);
                    if (!string.IsNullOrEmpty(id))
                    {
                        object entry = table[id];
                        if (entry == null)
                        {
                            return;
                        }
                        FilePathInfo target = (FilePathInfo)entry;
                        if (string.IsNullOrEmpty(target.resolvedPath))
                        {
                            return;
                        }
                        string address = target.resolvedPath;
                        // A leading '#' is removed, then a fixed eight-character prefix when
                        // present; what remains becomes the address.
                        if (address[0] == '#')
                        {
                            address = address.Substring(1);
                        }
                        if (address != null && address.StartsWith(StringTable.xjd(-301439085)))
                        {
                            address = address.Substring(8);
                        }
                        Hyperlink link = (fs.cfea as Shape).AddHyperlink(address);
                        if (tooltip != null)
                        {
                            // The screen tip is set only when the tooltip attribute exists.
                            link.ScreenTip = tooltip;
                        }
                    }
                }
                r.SkipElementContent();
                continue;
            }

            r.SkipElementContent();
        }
    }

    /// <summary>
    /// Parse the attributes of a typeface element.
    /// </summary>
    /// <param name="r">The context reader.</param>
    /// <param name="baseColor">The format to fill in.</param>
    internal static void ReadBulletFormat(XmlTokenReader r, BulletFormat baseColor)
    {
        // Resets wbz to 0 and wca to 1 so values from an earlier read do not survive when this
        // element omits them; wby and wcb change only when their attributes are present.
        baseColor.wbz = 0;
        baseColor.wca = 1;
        while (r.MoveToNextAttribute())
        {
            string name = r.GetQualifiedName();
            if (name == StringTable.xjd(-301129666))
            {
                baseColor.wby = r.ReadValueString();
            }
            else if (name == StringTable.xjd(-301159273))
            {
                baseColor.wcb = r.ReadValueString();
            }
            else if (name == StringTable.xjd(-301159294))
            {
                // Cast to byte, so values above 255 wrap; 300 becomes 44.
                baseColor.wbz = (byte)r.ReadValueInt(0);
            }
            else if (name == StringTable.xjd(-301426256))
            {
                baseColor.wca = r.ReadValueInt(0);
            }
        }

        // Returns to the element from its attributes so SkipElementContent can move past it.
        r.ResetToRoot();
        r.SkipElementContent();
    }

    /// <summary>
    /// Parse the preset word art styles
    /// </summary>
    /// <param name="prtValue">Constant value matched with each kind of shapes.</param>
    /// <param name="txt">The font setting collection.</param>
    /// <param name="to">The text options object.</param>
    /// <param name="isTextArch">Is text arch?</param>
    internal static void ApplyWordArtPreset(PresetWordArtStyle prtValue, Aspose.Cells.Drawing.Texts.FontSettingCollection txt, Aspose.Cells.Drawing.Texts.TextOptions to, bool isTextArch)
    {
        // The preset's integer value is used as a 1-based line number in the resource text.
        int constVal = (int)prtValue;

        int n = 1;

        //set horizontal alignment to center.
        if (txt != null)
        {
            // Entry 0 is centred first whenever a collection is given.
            txt[0].cfgb(TextAlignmentType.Center);
        }

        StreamReader sr = new StreamReader(ResourceLoader3.bmwt());
        string line = null;
        // After this loop line holds line constVal and n is constVal + 1; a value below 1 reads
        // nothing and leaves line null.
        for (; n <= constVal; n++)
        {
            line = sr.ReadLine();
        }

        // That line is parsed as XML into the options, with bInner set from isTextArch and no
        // table or default font.
        XmlTokenReader vmlReder = XmlTokenReader.Create(line, false);
        vmlReder.Read();

        ReadTextOptions(vmlReder, to, null, isTextArch, null);

        if (txt == null)
        {
            return;
        }

        if (constVal == 5)
        {
            constVal = 21;
        }
        else if (constVal == 10)
        {
            constVal = 23;
        }
        else
        {
            return;
        }

        while (n <= constVal)
        {
            line = sr.ReadLine();
            n++;
        }

        string sceneXml = line;
        string shapeXml = sr.ReadLine();

        ThreeDFormat threeD;
        // Both lines are stored unparsed in cewj and cevu of the collection alignment's cesp()
        // object.
        threeD = txt.TextAlignment.cesp();
        threeD.cewj = sceneXml;
        threeD.cevu = shapeXml;
    }
}
