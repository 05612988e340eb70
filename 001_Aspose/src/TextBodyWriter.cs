/*
 * Serializes a shape's text into XML through an XmlStreamWriter: the body element, its body
 * properties, and then a flat FontSettingCollection turned into nested paragraphs and runs. The
 * collection is an ordered sequence of paragraph, run and equation nodes. A paragraph node opens a
 * paragraph element that stays open until the next paragraph node or the end. Each run takes its
 * characters from the collection's shared Text by StartIndex and Length. Instance methods use the
 * writer, namespace prefix, drawing context and workbook captured by the constructor, while the
 * static ...For methods take the same inputs from a ShapeWriter and repeat the same logic.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Writes the text body of a shape.
/// </summary>
internal sealed class TextBodyWriter
{
    [FieldFlag]
    private XmlStreamWriter _writer;

    [FieldFlag]
    private WorksheetCollection _sheets;

    /// <summary>
    /// The node sequence that WriteParagraphs, WriteParagraphProperties and WriteTextRun all index
    /// into; its Text holds the characters of every run, and the nodes only point into it.
    /// </summary>
    [FieldFlag]
    private FontSettingCollection _fontSettingCollection;

    /// <summary>
    /// Prefix passed to WriteStartElementRaw for the body-properties, paragraph-properties and run
    /// elements; the paragraph element itself is opened with a fixed prefix in WriteParagraphStart.
    /// </summary>
    private string _ns;

    [FieldFlag]
    private DrawingContext _drawingContext;

    [FieldFlag]
    private ShapeContext _shapeContext;

    /// <summary>
    /// Only chooses the body element name, and only when WriteTextBody is called with a null name.
    /// </summary>
    private bool _isTextBox;
    /// <summary>
    /// Source shape; its cehm collection and its ceja() result feed the other fields.
    /// </summary>
    private Shape _shape;

    /// <summary>
    /// Every value except the writer, prefix and drawing context is read from context.bhsb. _shape
    /// is therefore assigned before the fields derived from it. The writer and drawing context are
    /// kept as given and shared by every later write.
    /// </summary>
    internal TextBodyWriter(XmlStreamWriter writer, ShapeContext context, string ns, DrawingContext drawingContext)
    {
        _shapeContext = context;
        _shape = context.bhsb;
        _isTextBox = _shape.cejd();
        _writer = writer;
        _sheets = _shape.ceja();
        _fontSettingCollection = _shape.cehm;
        _ns = ns;
        _drawingContext = drawingContext;
    }

    /// <summary>
    /// Writes the complete body: the opening element, body properties, any raw extra XML from ceqo,
    /// every paragraph, and then the closing tag. The paragraph left open by WriteParagraphs is
    /// closed here before the body is closed, so the nesting stays balanced.
    /// </summary>
    internal void WriteTextBody(string name)
    {
        // A caller-supplied name wins; otherwise the element name depends on whether the shape is
        // a text box.
        if (name != null)
        {
            _writer.WriteSimpleElement(name);
        }
        else
        {
            _writer.WriteSimpleElement(_isTextBox ? StringTable.xjd(-301160014) : StringTable.xjd(-301160381));
        }
        // Body properties are written first so they become the first child of the body element.
        this.OutputAlignment(_fontSettingCollection.TextAlignment);
        this.OutputElement(_fontSettingCollection.ceqo);
        TextParagraph paragraph = this.WriteParagraphs();
        // When the collection holds no paragraph node, null comes back and nothing extra is
        // closed; any runs are then written directly under the body.
        if (paragraph != null)
        {
            this.WriteEndParagraph(paragraph);
        }

        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a body whose properties are a fixed raw fragment instead of being computed by
    /// OutputAlignment. Paragraphs and the closing tag follow the same path as in WriteTextBody.
    /// </summary>
    internal void WriteEmptyTextBody()
    {
        _writer.WriteSimpleElement(StringTable.xjd(-301137500));
        _writer.WriteRawString(StringTable.xjd(-301160031));
        TextParagraph paragraph = this.WriteParagraphs();
        if (paragraph != null)
        {
            this.WriteEndParagraph(paragraph);
        }

        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Walks the collection once, in order. Each paragraph node closes the previous paragraph and
    /// opens a new one, and runs and equations go into whichever paragraph is open. For example,
    /// nodes P1, R, R, P2, R write P1 opened, two runs, P1 closed, P2 opened, one run, and return
    /// P2 still open for the caller to close.
    /// </summary>
    private TextParagraph WriteParagraphs()
    {
        TextParagraph lastParagraph = null;
        for (int index = 0; index < _fontSettingCollection.Count; index++)
        {
            FontSetting fontSetting = _fontSettingCollection[index];

            // Node types other than these three are skipped without output.
            switch (fontSetting.Type)
            {
                case TextNodeType.TextParagraph:
                    if (lastParagraph != null)
                    {
                        this.WriteEndParagraph(lastParagraph);
                    }
                    lastParagraph = (TextParagraph)fontSetting;
                    this.WriteParagraphStart(lastParagraph, index);

                    break;
                case TextNodeType.Equation:
                    // Equation nodes are cast to EquationNodeParagraph and written by
                    // EquationWriter.afnz with the shared writer.
                    EquationWriter.afnz(_writer, (EquationNodeParagraph)fontSetting);
                    break;
                case TextNodeType.TextRun:
                    // The index must refer to _fontSettingCollection, because WriteTextRun looks
                    // at neighbouring nodes in that collection.
                    this.WriteTextRun(_writer, fontSetting, index);
                    break;
            }
        }
        return lastParagraph;
    }

    /// <summary>
    /// Static counterpart of WriteParagraphs that reads the collection from shapeWriter.Shape.cehm
    /// and passes ns to every helper. It uses the same open/close pattern and also returns the last
    /// paragraph still open, so the caller must close it with WriteEndParagraphFor.
    /// </summary>
    internal static TextParagraph WriteParagraphsFor(XmlStreamWriter writer, string ns, ShapeWriter shapeWriter)
    {
        TextParagraph lastParagraph = null;

        FontSettingCollection fontSettingCollection = shapeWriter.Shape.cehm;

        for (int index = 0; index < fontSettingCollection.Count; index++)
        {
            FontSetting fontSetting = fontSettingCollection[index];

            switch (fontSetting.Type)
            {
                case TextNodeType.TextParagraph:
                    if (lastParagraph != null)
                    {
                        WriteEndParagraphFor(writer, ns, shapeWriter, lastParagraph);
                    }
                    lastParagraph = (TextParagraph)fontSetting;
                    WriteLineBreakFor(writer, ns, shapeWriter, lastParagraph, index);

                    break;
                case TextNodeType.Equation:
                    EquationWriter.afnz(writer, (EquationNodeParagraph)fontSetting);
                    break;
                case TextNodeType.TextRun:
                    WriteTextRunFor(writer, ns, shapeWriter, fontSetting, index);
                    break;
            }
        }
        return lastParagraph;
    }

    /// <summary>
    /// Writes the body-properties element. A non-null cerq is treated as ready-made XML and written
    /// verbatim, which skips every flag below. Otherwise each attribute appears only when ceso
    /// reports its bit, so unset values are left out rather than written as defaults.
    /// </summary>
    private void OutputAlignment(ShapeTextAlignment alignment)
    {
        if (alignment.cerq != null)
        {
            _writer.WriteRawString(alignment.cerq);
            return;
        }

        // The start tag is opened without being closed so that attributes can be added; all
        // attributes below come before the first child element, since an attribute cannot follow
        // child content.
        _writer.WriteStartElementRaw(this._ns, StringTable.xjd(-301160062), false);

        if (alignment.ceso(4096))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301111776), alignment.cesi() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (alignment.ceso(1024))
        {
            // Bit 1024 controls four values that are written together as a group.
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129090), EnumStringConverter.adba(alignment.cest()));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129109), EnumStringConverter.adba(alignment.cesr()));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129120), EnumStringConverter.adba(alignment.cesu()));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129123), EnumStringConverter.adba(alignment.cess()));
        }

        if (alignment.ceso(64))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129170), EnumStringConverter.FormatTextOverflow(alignment.TextVerticalOverflow));
        }

        if (alignment.ceso(32))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301159939), EnumStringConverter.FormatTextOverflow(alignment.TextHorizontalOverflow));
        }

        if (alignment.ceso(16))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129071), EnumStringConverter.FormatTextVertical(alignment.TextVerticalType));
        }

        if (alignment.ceso(1))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301305134), alignment.IsTextWrapped ? StringTable.xjd(-301354261) : StringTable.xjd(-301365065));
        }

        if (alignment.ceso(8192))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301159966), EnumStringConverter.adba(alignment.cesd));
        }

        if (alignment.ceso(32768))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301159971), EnumStringConverter.adba(alignment.cese));
        }

        if (alignment.ceso(16384))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301159992), alignment.cesj() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        // The first entry comes from cesv() and the second from cesw(); the attributes for bits 8
        // and 4 read this array, so any rotation applied next is what ends up in the output.
        TextAlignmentType[] type = new TextAlignmentType[] { alignment.cesv(), alignment.cesw() };

        // When the owner cerr.ceqk is non-null and its cehc is set, both entries are replaced by
        // GetRotatedAlignments using cesx(). A non-null ceqk must be a Shape for the cast to
        // succeed.
        if (alignment.cerr.ceqk != null && ((Shape)alignment.cerr.ceqk).cehc)
        {
            type = CellGeometryHelpers.GetRotatedAlignments(alignment.cesx(), type[0], type[1]);
        }
        if (alignment.ceso(8))
        {
            // The second array entry goes through VerticalAlignmentName.
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129197), EnumStringConverter.VerticalAlignmentName(type[1]));
        }

        if (alignment.ceso(4))
        {
            // Only Center maps to the true value; every other value of the first entry writes the
            // false value.
            _writer.WriteEscapedAttribute(StringTable.xjd(-301129202), type[0] == TextAlignmentType.Center ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (alignment.cesk())
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301160133), StringTable.xjd(-301362082));
        }

        // Zero counts as unset and is omitted.
        if (alignment.cers != 0)
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301128985), EnumStringConverter.adba(alignment.cers));
        }

        // Child elements start here. A non-null cerv geometry is written first, through
        // WriteGeometry.
        if (alignment.cerv != null)
        {
            WriteGeometry(_writer, StringTable.xjd(-301111786), alignment.cerv);
        }

        // Bit 128 yields an empty element whose name depends on cesl().
        if (alignment.ceso(128))
        {
            _writer.WriteSimpleElement(alignment.cesl() ? StringTable.xjd(-301129142) : StringTable.xjd(-301160139));
            _writer.WriteFullEndElement();
        }

        if (alignment.ceso(256))
        {
            // Bit 256 yields one element carrying both cert and ceru as attributes.
            _writer.WriteSimpleElement(StringTable.xjd(-301160165));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301160177), EnumStringConverter.adba(alignment.cert));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301160065), EnumStringConverter.adba(alignment.ceru));
            _writer.WriteFullEndElement();
        }

        // cerw is passed to both ShapeSerializer helpers regardless of any ceso bit.
        ShapeSerializer.WriteTextThreeD(_writer, alignment.cerw);
        ShapeSerializer.WriteShape3D(_writer, alignment.cerw);

        if (alignment.ceso(2048))
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301160094));
            _writer.WriteEscapedAttribute(StringTable.xjd(-301382564), EnumStringConverter.adba(alignment.cesq()));
            _writer.WriteFullEndElement();
        }

        // Closes the body-properties element opened above.
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Raw XML stored on the target is written unchanged after the body properties; a null element
    /// or a null bqub writes nothing.
    /// </summary>
    private void OutputElement(FontTarget element)
    {
        if (element != null && element.bqub != null)
        {
            _writer.WriteRawString(element.bqub);
        }
    }

    /// <summary>
    /// Writes a geometry element. Stored raw XML in cdrc takes priority. A TextBox shape type
    /// writes nothing at all. Otherwise the element carries the name from GetAutoShapeName and,
    /// when cdre() yields at least one guide, an adjustment list holding each guide.
    /// </summary>
    internal static void WriteGeometry(XmlStreamWriter writer, string geometryType, PrimitiveGeometry geometryPaths)
    {
        if (geometryPaths.cdrc != null)
        {
            writer.WriteRawString(geometryPaths.cdrc);
            return;
        }

        if (geometryPaths.shapeType == AutoShapeType.TextBox)
        {
            return;
        }

        writer.WriteSimpleElement(StringTable.xjd(-301111786));
        writer.WriteEscapedAttribute(StringTable.xjd(-301127190), EnumStringConverter.GetAutoShapeName(geometryPaths.shapeType));

        ShapeGuideCollection adjs = null;
        if (geometryPaths != null)
        {
            adjs = geometryPaths.cdre();
        }

        // A null or empty guide collection leaves out the list element entirely instead of writing
        // an empty one.
        if (geometryPaths != null && adjs != null && adjs.Count > 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301127193));
            foreach (ShapeGuide tmpAdj in adjs)
            {
                OutputShapeGuide(writer, tmpAdj);
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// A guide whose cdib() or cdic() is null is skipped without output, so the list can hold fewer
    /// entries than adjs.Count, or none.
    /// </summary>
    private static void OutputShapeGuide(XmlStreamWriter writer, ShapeGuide adj)
    {
        if (adj.cdib() == null || adj.cdic() == null)
        {
            return;
        }

        writer.WriteSimpleElement(StringTable.xjd(-301127365));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), adj.cdib());
        writer.WriteEscapedAttribute(StringTable.xjd(-301127376), adj.cdic());
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the paragraph-properties element for the paragraph at index. It runs right after the
    /// paragraph element opens, so these properties become the paragraph's first child. The order
    /// is: attributes gated by ceuy bits, the three spacing children, bullet children, tab stops,
    /// and finally a paragraph-level font.
    /// </summary>
    private void WriteParagraphProperties(TextParagraph paragraph, int index)
    {
        Bullet bullet;
        // customizeTabStop starts true when ceud is set and the paragraph has a cfft font. It is
        // cleared when the next node is another paragraph holding the very same font object. A
        // different object, a run as the next node, or the paragraph being last leaves it set.
        bool customizeTabStop = paragraph.ceud && paragraph.cfft != null;
        if (customizeTabStop && index + 1 < _fontSettingCollection.Count && _fontSettingCollection[index + 1].Type == TextNodeType.TextParagraph)
        {
            customizeTabStop = !object.ReferenceEquals(_fontSettingCollection[index + 1].cfft, paragraph.cfft);
        }

        //If it has nothing to export, just return.
        if (paragraph.ceur == 0 && paragraph.ceuf == null)
        {
            // The method returns with no output only when all of these hold: ceur is zero, there
            // is no bullet, cfft is null or the same object as ceug, customizeTabStop is false,
            // ceul is null, and there are no tab stops. If any one of them fails, the element is
            // written, even when every ceuy bit is clear.
            if (paragraph.cfft == null || object.ReferenceEquals(paragraph.cfft, paragraph.ceug))
            {
                if (!customizeTabStop && paragraph.ceul == null)
                {
                    if (paragraph.ceuk == null || paragraph.ceuk.Count == 0)
                    {
                        return;
                    }
                }
            }
        }

        _writer.WriteStartElementRaw(_ns, StringTable.xjd(-301160109), false);
        // Each attribute from bit 4096 down to bit 8 is written only when its ceuy bit is set;
        // bits 1, 4 and 2 below select child elements instead.
        if (paragraph.ceuy(4096))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301128780), EnumStringConverter.HorizontalAlignmentName(paragraph.AlignmentType));
        }

        if (paragraph.ceuy(2048))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301160119), EnumStringConverter.adba(paragraph.ceuz()));
        }

        if (paragraph.ceuy(1024))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158726), EnumStringConverter.FormatTextFontAlign(paragraph.FontAlignType));
        }

        if (paragraph.ceuy(8192))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301113447), EnumStringConverter.adba(paragraph.ceux()));
        }

        if (paragraph.ceuy(512))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158741), EnumStringConverter.adba(paragraph.ceuy()));
        }

        if (paragraph.ceuy(256))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158751), EnumStringConverter.adba(paragraph.ceuw()));
        }

        if (paragraph.ceuy(128))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158754), EnumStringConverter.adba(paragraph.ceuv()));
        }

        if (paragraph.ceuy(64))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158773), paragraph.IsHangingPunctuation ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(32))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158664), paragraph.IsEastAsianLineBreak ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(16))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301158678), paragraph.IsLatinLineBreak ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(8))
        {
            _writer.WriteEscapedAttribute(StringTable.xjd(-301264999), paragraph.ceuu() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        // Spacing children follow a fixed order: bit 1, then bit 4, then bit 2. Each one wraps a
        // single WriteLineSpacing value taken from ceuh, ceuj or ceui.
        if (paragraph.ceuy(1))
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301158695));
            WriteLineSpacing(this._writer, paragraph.LineSpaceSizeType, paragraph.ceuh);
            _writer.WriteFullEndElement();
        }

        if (paragraph.ceuy(4))
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301158709));
            WriteLineSpacing(this._writer, paragraph.SpaceBeforeSizeType, paragraph.ceuj);
            _writer.WriteFullEndElement();
        }

        if (paragraph.ceuy(2))
        {
            _writer.WriteSimpleElement(StringTable.xjd(-301158716));
            WriteLineSpacing(this._writer, paragraph.SpaceAfterSizeType, paragraph.ceui);
            _writer.WriteFullEndElement();
        }

        // Bullet children follow a fixed order: colour, size, font, and then the bullet kind. For
        // colour and font, the flag checked first (cepy or cepz) writes an empty element and takes
        // precedence over any explicit value.
        bullet = paragraph.ceuf;
        if (bullet != null)
        {
            if (bullet.cepy)
            {
                _writer.WriteElement(StringTable.xjd(-301158859), null);
            }
            else if (bullet.cepx != null)
            {
                _writer.WriteSimpleElement(StringTable.xjd(-301158875));
                // The colour is written with -1 as the tint argument, together with the workbook
                // from _sheets.cjet().
                ShapeSerializer.WriteColorWithTint(_writer, bullet.cepx, -1, _sheets.cjet());
                _writer.WriteFullEndElement();
            }

            // FollowText writes an empty element. Percent and Points each write their own element
            // holding ceqb as the value attribute. Any other kind writes nothing.
            switch (bullet.ceqa)
            {
                case AlignmentKind.FollowText:
                    _writer.WriteElement(StringTable.xjd(-301158889), null);
                    break;
                case AlignmentKind.Percent:
                    _writer.WriteSimpleElement(StringTable.xjd(-301158912));
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(bullet.ceqb));
                    _writer.WriteFullEndElement();
                    break;
                case AlignmentKind.Points:
                    _writer.WriteSimpleElement(StringTable.xjd(-301158800));
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(bullet.ceqb));
                    _writer.WriteFullEndElement();
                    break;
            }

            if (bullet.cepz)
            {
                _writer.WriteElement(StringTable.xjd(-301158816), null);
            }
            else if (bullet.cepw != null)
            {
                // cepw is cast to BulletFormat and written by WriteOutline, which writes nothing
                // for schemes it does not list.
                WriteOutline(_writer, (BulletFormat)bullet.cepw);
            }

            switch (bullet.Type)
            {
                case BulletType.None:
                    _writer.WriteElement(StringTable.xjd(-301158825), null);
                    break;
                case BulletType.Character:
                    _writer.WriteSimpleElement(StringTable.xjd(-301158848));
                    // The character bullet's ceqh is turned into text with ToString(); the ??
                    // fallback applies only if that call returns null.
                    _writer.WriteEscapedAttribute(StringTable.xjd(-301158479), ((CharacterBulletValue)bullet.BulletValue).ceqh.ToString() ?? string.Empty);
                    _writer.WriteFullEndElement();
                    break;
                case BulletType.AutoNumbered:
                    {
                        _writer.WriteSimpleElement(StringTable.xjd(-301158482));
                        AutoNumberedBulletValue value = (AutoNumberedBulletValue)bullet.cepv;
                        // The start value is written only when it differs from 1, and the type
                        // attribute only when FormatAutonumberScheme returns a non-null string.
                        if (value.StartAt != 1)
                        {
                            _writer.WriteEscapedAttribute(StringTable.xjd(-301158500), EnumStringConverter.adba(value.StartAt));
                        }
                        string atu = EnumStringConverter.FormatAutonumberScheme(value.AutonumberScheme);
                        if (atu != null)
                        {
                            _writer.WriteEscapedAttribute(StringTable.xjd(-301357884), atu);
                        }
                        _writer.WriteFullEndElement();
                    }
                    break;
                case BulletType.Picture:
                    _writer.WriteSimpleElement(StringTable.xjd(-301158514));
                    {
                        PictureBulletValue value = (PictureBulletValue)bullet.cepv;
                        _writer.WriteSimpleElement(StringTable.xjd(-301112104));

                        _writer.WriteEscapedAttribute(StringTable.xjd(-301104747), StringTable.xjd(-301082292));

                        // cerp() is shifted by one before indexing bhso.viv. A cerp() of -1 gives
                        // r = 0, which skips the lookup, so the inner element is written without
                        // the path attribute. For example, cerp() = 2 reads viv[3].
                        int r = value.cerp() + 1;

                        string path = null;
                        if (r > 0)
                        {
                            path = (string)this._shapeContext.bhso.viv[r];
                        }

                        if (path != null)
                        {
                            _writer.WriteEscapedAttribute(StringTable.xjd(-301112117), path);
                        }

                        _writer.WriteFullEndElement();
                        // Two closes: one for the inner element opened above and one for the
                        // picture-bullet element.
                        _writer.WriteFullEndElement();
                    }
                    break;
            }
        }
        // A non-null tab-stop collection is written even when empty, which produces an empty list
        // element.
        if (paragraph.ceuk != null)
        {
            OutputTabStops(_writer, paragraph.ceuk);
        }
        // The paragraph-level font is written only when customizeTabStop survived the checks above
        // and cfft is a different object from ceug, which WriteEndParagraph writes separately.
        if (customizeTabStop && !object.ReferenceEquals(paragraph.ceug, paragraph.cfft) && paragraph.cfft != null)
        {
            WriteFontProperties(_writer, StringTable.xjd(-301128799), paragraph.cfft, _drawingContext, _sheets.cjet());
        }
        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Static mirror of WriteParagraphProperties. The collection comes from shapeWriter.Shape.cehm,
    /// the picture lookup from shapeWriter.Context.bhso.viv, the drawing context from
    /// shapeWriter.ahec and the workbook from Shape.ceja().cjet(). name is the prefix of the
    /// properties element. Its rules, order and early return match the instance version, so a
    /// change to one belongs in the other too.
    /// </summary>
    internal static void WriteParagraphPropertiesFor(XmlStreamWriter writer, string name, ShapeWriter shapeWriter, TextParagraph paragraph, int index)
    {
        Bullet bullet;
        bool customizeTabStop;
        FontSettingCollection _fontSettingCollection = shapeWriter.Shape.cehm;
        customizeTabStop = paragraph.ceud && paragraph.cfft != null;
        if (customizeTabStop && index + 1 < _fontSettingCollection.Count && _fontSettingCollection[index + 1].Type == TextNodeType.TextParagraph)
        {
            customizeTabStop = !object.ReferenceEquals(_fontSettingCollection[index + 1].cfft, paragraph.cfft);
        }

        //If it has nothing to export, just return.
        if (paragraph.ceur == 0 && paragraph.ceuf == null)
        {
            if (paragraph.cfft == null || object.ReferenceEquals(paragraph.cfft, paragraph.ceug))
            {
                if (!customizeTabStop && paragraph.ceul == null)
                {
                    if (paragraph.ceuk == null || paragraph.ceuk.Count == 0)
                    {
                        return;
                    }
                }
            }
        }

        writer.WriteStartElementRaw(name, StringTable.xjd(-301160109), false);
        if (paragraph.ceuy(4096))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301128780), EnumStringConverter.HorizontalAlignmentName(paragraph.AlignmentType));
        }

        if (paragraph.ceuy(2048))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301160119), EnumStringConverter.adba(paragraph.ceuz()));
        }

        if (paragraph.ceuy(1024))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158726), EnumStringConverter.FormatTextFontAlign(paragraph.FontAlignType));
        }

        if (paragraph.ceuy(8192))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301113447), EnumStringConverter.adba(paragraph.ceux()));
        }

        if (paragraph.ceuy(512))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158741), EnumStringConverter.adba(paragraph.ceuy()));
        }

        if (paragraph.ceuy(256))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158751), EnumStringConverter.adba(paragraph.ceuw()));
        }

        if (paragraph.ceuy(128))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158754), EnumStringConverter.adba(paragraph.ceuv()));
        }

        if (paragraph.ceuy(64))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158773), paragraph.IsHangingPunctuation ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(32))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158664), paragraph.IsEastAsianLineBreak ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(16))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158678), paragraph.IsLatinLineBreak ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(8))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301264999), paragraph.ceuu() ? StringTable.xjd(-301362082) : StringTable.xjd(-301355666));
        }

        if (paragraph.ceuy(1))
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158695));
            WriteLineSpacing(writer, paragraph.LineSpaceSizeType, paragraph.ceuh);
            writer.WriteFullEndElement();
        }

        if (paragraph.ceuy(4))
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158709));
            WriteLineSpacing(writer, paragraph.SpaceBeforeSizeType, paragraph.ceuj);
            writer.WriteFullEndElement();
        }

        if (paragraph.ceuy(2))
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158716));
            WriteLineSpacing(writer, paragraph.SpaceAfterSizeType, paragraph.ceui);
            writer.WriteFullEndElement();
        }

        bullet = paragraph.ceuf;
        if (bullet != null)
        {
            if (bullet.cepy)
            {
                writer.WriteElement(StringTable.xjd(-301158859), null);
            }
            else if (bullet.cepx != null)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301158875));
                ShapeSerializer.WriteColorWithTint(writer, bullet.cepx, -1, shapeWriter.Shape.ceja().cjet());
                writer.WriteFullEndElement();
            }

            switch (bullet.ceqa)
            {
                case AlignmentKind.FollowText:
                    writer.WriteElement(StringTable.xjd(-301158889), null);
                    break;
                case AlignmentKind.Percent:
                    writer.WriteSimpleElement(StringTable.xjd(-301158912));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(bullet.ceqb));
                    writer.WriteFullEndElement();
                    break;
                case AlignmentKind.Points:
                    writer.WriteSimpleElement(StringTable.xjd(-301158800));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(bullet.ceqb));
                    writer.WriteFullEndElement();
                    break;
            }

            if (bullet.cepz)
            {
                writer.WriteElement(StringTable.xjd(-301158816), null);
            }
            else if (bullet.cepw != null)
            {
                WriteOutline(writer, (BulletFormat)bullet.cepw);
            }

            switch (bullet.Type)
            {
                case BulletType.None:
                    writer.WriteElement(StringTable.xjd(-301158825), null);
                    break;
                case BulletType.Character:
                    writer.WriteSimpleElement(StringTable.xjd(-301158848));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301158479), ((CharacterBulletValue)bullet.BulletValue).ceqh.ToString() ?? string.Empty);
                    writer.WriteFullEndElement();
                    break;
                case BulletType.AutoNumbered:
                    {
                        writer.WriteSimpleElement(StringTable.xjd(-301158482));
                        AutoNumberedBulletValue value = (AutoNumberedBulletValue)bullet.cepv;
                        if (value.StartAt != 1)
                        {
                            writer.WriteEscapedAttribute(StringTable.xjd(-301158500), EnumStringConverter.adba(value.StartAt));
                        }
                        string atu = EnumStringConverter.FormatAutonumberScheme(value.AutonumberScheme);
                        if (atu != null)
                        {
                            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), atu);
                        }
                        writer.WriteFullEndElement();
                    }
                    break;
                case BulletType.Picture:
                    writer.WriteSimpleElement(StringTable.xjd(-301158514));
                    {
                        PictureBulletValue value = (PictureBulletValue)bullet.cepv;
                        writer.WriteSimpleElement(StringTable.xjd(-301112104));

                        writer.WriteEscapedAttribute(StringTable.xjd(-301104747), StringTable.xjd(-301082292));

                        int r = value.cerp() + 1;

                        string path = null;
                        if (r > 0)
                        {
                            path = (string)shapeWriter.Context.bhso.viv[r];
                        }

                        if (path != null)
                        {
                            writer.WriteEscapedAttribute(StringTable.xjd(-301112117), path);
                        }

                        writer.WriteFullEndElement();
                        writer.WriteFullEndElement();
                    }
                    break;
            }
        }
        if (paragraph.ceuk != null)
        {
            OutputTabStops(writer, paragraph.ceuk);
        }
        if (customizeTabStop && !object.ReferenceEquals(paragraph.ceug, paragraph.cfft) && paragraph.cfft != null)
        {
            WriteFontProperties(writer, StringTable.xjd(-301128799), paragraph.cfft, shapeWriter.ahec, shapeWriter.Shape.ceja().cjet());
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the tab-stop list with one child per stop, in collection order. Each child carries
    /// cevb formatted by FormatTabAlignment and cevc written through adba.
    /// </summary>
    private static void OutputTabStops(XmlStreamWriter writer, TextTabStopCollection tabStops)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301158401));
        foreach (TextTabStop tabStop in tabStops)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158424));
            writer.WriteEscapedAttribute(StringTable.xjd(-301128780), EnumStringConverter.FormatTabAlignment(tabStop.cevb));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129266), EnumStringConverter.adba(tabStop.cevc));
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Opens the paragraph element and leaves it open until WriteEndParagraph closes it. The
    /// properties are written immediately so that they become its first child.
    /// </summary>
    private void WriteParagraphStart(TextParagraph paragraph, int index)
    {
        _writer.WriteStartQualifiedElement(StringTable.xjd(-301288514), StringTable.xjd(-301225878), null);
        this.WriteParagraphProperties(paragraph, index);
    }

    /// <summary>
    /// Static counterpart of WriteParagraphStart: it opens the paragraph element under the name
    /// prefix, writes its properties, and leaves it open for WriteEndParagraphFor.
    /// </summary>
    internal static void WriteLineBreakFor(XmlStreamWriter writer, string name, ShapeWriter shapeWriter, TextParagraph paragraph, int index)
    {
        writer.WriteStartQualifiedElement(name, StringTable.xjd(-301225878), null);
        WriteParagraphPropertiesFor(writer, name, shapeWriter, paragraph, index);
    }

    /// <summary>
    /// Writes one spacing child. Points selects one element name, and every other size type selects
    /// the other. size is written unchanged as the value attribute.
    /// </summary>
    internal static void WriteLineSpacing(XmlStreamWriter writer, LineSpaceSizeType sizeType, int size)
    {
        if (sizeType == LineSpaceSizeType.Points)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158428));
        }
        else
        {
            writer.WriteSimpleElement(StringTable.xjd(-301158443));
        }

        writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(size));

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Closes the paragraph opened by WriteParagraphStart. When ceug is present, it is first cast
    /// to Font and written as the paragraph's trailing font properties.
    /// </summary>
    private void WriteEndParagraph(TextParagraph paragraph)
    {
        if (paragraph.ceug != null)
        {
            WriteFontProperties(_writer, StringTable.xjd(-301128709), (Font)paragraph.ceug, _drawingContext, _sheets.cjet());
        }

        _writer.WriteFullEndElement();
    }

    /// <summary>
    /// Static counterpart of WriteEndParagraph; the name of the properties element is built by
    /// appending a fixed suffix to ns.
    /// </summary>
    internal static void WriteEndParagraphFor(XmlStreamWriter writer, string ns, ShapeWriter shapeWriter, TextParagraph paragraph)
    {
        if (paragraph.ceug != null)
        {
            WriteFontProperties(writer, ns + StringTable.xjd(-301158458), (Font)paragraph.ceug, shapeWriter.ahec, shapeWriter.Shape.ceja().cjet());
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one run, or one field, for fontSetting. The characters come from the collection's
    /// shared Text, starting at StartIndex for Length characters, minus one when the next node is a
    /// paragraph. For example, StartIndex 10 and Length 6 with a paragraph next writes
    /// Text.Substring(10, 5). A run that is the last node keeps its full length.
    /// </summary>
    internal void WriteTextRun(XmlStreamWriter writer, FontSetting fontSetting, int index)
    {
        object sheetOrChart;
        FontSetting tempSetting;
        int tempI;
        int k = fontSetting.Length;
        string fieldType;
        MsoDrawingType drawingType;
        Font font;
        int begk = fontSetting.StartIndex;
        if (index + 1 < _fontSettingCollection.Count && _fontSettingCollection[index + 1].Type == TextNodeType.TextParagraph)
        {
            k--;
        }
        fieldType = null;
        // A field element replaces the run when the collection's owner ceqk is a Shape with a
        // non-null cehk whose drawing type is not Button, CheckBox or RadioButton.
        sheetOrChart = _fontSettingCollection.ceqk;
        if (sheetOrChart != null && sheetOrChart is Shape && ((Shape)sheetOrChart).cehk != null)
        {
            drawingType = ((Shape)sheetOrChart).MsoDrawingType;
            if (drawingType != MsoDrawingType.Button && drawingType != MsoDrawingType.CheckBox && drawingType != MsoDrawingType.RadioButton)
            {
                fieldType = StringTable.xjd(-301158604);
            }
        }
        // A LegacyFontSetting uses a different run element name. In the field branch, a new braced
        // GUID is written as the id on every call, so repeated output differs.
        if (fieldType == null)
        {
            if (fontSetting is LegacyFontSetting)
            {
                writer.WriteStartElementRaw(_ns, StringTable.xjd(-301455098), false);
            }
            else
            {
                writer.WriteStartElementRaw(_ns, StringTable.xjd(-301432573), false);
            }
        }
        else
        {
            writer.WriteStartElementRaw(_ns, StringTable.xjd(-301129542), false);
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), ChartWriter3.NewBracedGuid());
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), fieldType);
        }
        // When the run has no font of its own, the loop walks backward to the nearest preceding
        // paragraph and uses that paragraph's Font. If no paragraph precedes the run, tempSetting
        // ends at the node at index 0 and that node's Font is used. At index 0 nothing is visited,
        // font stays null, and WriteFontProperties writes nothing.
        font = fontSetting.cfft;
        if (fontSetting.cfft == null)
        {
            tempSetting = null;
            for (tempI = index - 1; tempI > -1; tempI--)
            {
                tempSetting = _fontSettingCollection[tempI];
                if (tempSetting.Type == TextNodeType.TextParagraph)
                {
                    break;
                }
            }
            if (tempSetting != null)
            {
                font = tempSetting.Font;
            }
        }
        // The run properties come before the text element inside the run.
        WriteFontProperties(writer, StringTable.xjd(-301129552), font, _drawingContext, _sheets.cjet());
        WriteStringElement(writer, _ns, _fontSettingCollection.Text.Substring(begk, k));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes an equation text run as a run element containing the cdqn() font, with no drawing
    /// context or workbook, followed by its text from WriteEquationText.
    /// </summary>
    internal static void WriteEquationRun(XmlStreamWriter writer, TextRunEquationNode textRun)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301158617));
        WriteFontProperties(writer, StringTable.xjd(-301129552), (Font)textRun.cdqn(), null, null);
        WriteEquationText(writer, StringTable.xjd(-301457268), textRun);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// When cdqj is set, the text is wrapped in a field element with a fixed id, cdqj as the type,
    /// the node's font and textRun.Text. Otherwise only cdqk is written as plain text. Both paths
    /// sit inside an element under the name prefix.
    /// </summary>
    internal static void WriteEquationText(XmlStreamWriter writer, string name, TextRunEquationNode textRun)
    {
        writer.WriteStartElementRaw(name, StringTable.xjd(-301371552), false);
        if (textRun.cdqj != null)
        {
            writer.WriteStartElementRaw(StringTable.xjd(-301288514), StringTable.xjd(-301129542), false);
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301158627));
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), textRun.cdqj);
            WriteFontProperties(writer, StringTable.xjd(-301129552), (Font)textRun.cdqn(), null, null);
            WriteStringElement(writer, StringTable.xjd(-301288514), textRun.Text);
            writer.WriteFullEndElement();
        }
        else
        {
            writer.WriteText(textRun.cdqk);
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Static counterpart of WriteTextRun with the same substring, field and element-name rules. It
    /// has no fallback to an earlier paragraph's font, so a null cfft writes no properties. The
    /// drawing context and workbook come from shapeWriter.
    /// </summary>
    internal static void WriteTextRunFor(XmlStreamWriter writer, string ns, ShapeWriter shapeWriter, FontSetting fontSetting, int index)
    {
        FontSettingCollection _fontSettingCollection = shapeWriter.Shape.cehm;
        object sheetOrChart;
        int k = fontSetting.Length;
        string fieldType;
        MsoDrawingType drawingType;
        int begk = fontSetting.StartIndex;
        if (index + 1 < _fontSettingCollection.Count && _fontSettingCollection[index + 1].Type == TextNodeType.TextParagraph)
        {
            k--;
        }
        fieldType = null;
        sheetOrChart = _fontSettingCollection.ceqk;
        if (sheetOrChart != null && sheetOrChart is Shape && ((Shape)sheetOrChart).cehk != null)
        {
            drawingType = ((Shape)sheetOrChart).MsoDrawingType;
            if (drawingType != MsoDrawingType.Button && drawingType != MsoDrawingType.CheckBox && drawingType != MsoDrawingType.RadioButton)
            {
                fieldType = StringTable.xjd(-301158604);
            }
        }
        if (fieldType == null)
        {
            if (fontSetting is LegacyFontSetting)
            {
                writer.WriteStartElementRaw(ns, StringTable.xjd(-301455098), false);
            }
            else
            {
                writer.WriteStartElementRaw(ns, StringTable.xjd(-301432573), false);
            }
        }
        else
        {
            writer.WriteStartElementRaw(ns, StringTable.xjd(-301129542), false);
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), ChartWriter3.NewBracedGuid());
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), fieldType);
        }
        WriteFontProperties(writer, StringTable.xjd(-301129552), fontSetting.cfft, shapeWriter.ahec, shapeWriter.Shape.ceja().cjet());
        WriteStringElement(writer, ns, _fontSettingCollection.Text.Substring(begk, k));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes run properties in an element named by ns. A null font writes nothing. A font whose
    /// cetj() is false is handed whole to ChartXmlWriter.sdt. Otherwise the font is cast to
    /// TextOptions and each attribute appears only when cfel reports its StyleModifyFlag, followed
    /// by fill and outline children and then the closing tag.
    /// </summary>
    internal static void WriteFontProperties(XmlStreamWriter writer, string ns, Font font, DrawingContext norm_fac, Workbook workbook)
    {
        if (font == null)
        {
            return;
        }

        if (!font.cetj())
        {
            ChartXmlWriter.sdt(writer, font, ns, workbook, null);
            return;
        }

        TextOptions textOptions = (TextOptions)font;
        string value = null;

        writer.WriteSimpleElement(ns);

        // Both language attributes come from codes cast to short and mapped through
        // LocaleCodeMapper; a null or empty result leaves the attribute out.
        value = LocaleCodeMapper.GetCultureName((short)textOptions.ceto());

        if (!string.IsNullOrEmpty(value))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158552), value);
        }

        value = LocaleCodeMapper.GetCultureName((short)textOptions.cetq());
        if (!string.IsNullOrEmpty(value))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301080801), value);
        }

        //If the font size is customized, set the font size.
        if (textOptions.cfel(StyleModifyFlag.FontSize))
        {
            // The stored size is multiplied by 5 before it is written; for example, cfet() = 24
            // writes 120.
            writer.WriteEscapedAttribute(StringTable.xjd(-301129556), EnumStringConverter.adba(textOptions.cfet() * 5));
        }

        //If the font underline is customized, set the font underline.
        if (textOptions.cfel(StyleModifyFlag.FontUnderline))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301285214), EnumStringConverter.FormatUnderline(textOptions.Underline));
        }

        if (textOptions.cfel(StyleModifyFlag.FontWeight))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301371544), EquationFormulaConverter.BoolToText(textOptions.IsBold));
        }

        //If the font italic is customized, set the font italic.
        if (textOptions.cfel(StyleModifyFlag.FontItalic))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301453147), EquationFormulaConverter.BoolToText(textOptions.IsItalic));
        }

        //If the font strike type is customized, set the font strike type.
        if (textOptions.cfel(StyleModifyFlag.FontStrike))
        {
            // Only Single and Double are written; any other strike type with the flag set adds no
            // attribute.
            if (textOptions.StrikeType == TextStrikeType.Single)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129573));
            }
            else if (textOptions.StrikeType == TextStrikeType.Double)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129589));
            }
        }

        //If the font caps type is customized, set the font caps type.
        if (textOptions.cfel(StyleModifyFlag.FontCap))
        {
            // Small and All each map to their own value, and any other caps type writes a third
            // value, so the attribute is present whenever the flag is set.
            if (textOptions.CapsType == TextCapsType.Small)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301264773));
            }
            else if (textOptions.CapsType == TextCapsType.All)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301401191));
            }
            else
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301318955), StringTable.xjd(-301365065));
            }
        }

        //If the font kerning is customized, set the font kerning.
        if (textOptions.cfel(StyleModifyFlag.FontKerning))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129477), EnumStringConverter.adba(textOptions.cetx()));
        }

        //If the font spacing is customized, set the font spacing.
        if (textOptions.cfel(StyleModifyFlag.FontSpacing))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129488), EnumStringConverter.adba(textOptions.cetz()));
        }

        //If the font script is customized, set the font script.
        if (textOptions.cfel(StyleModifyFlag.FontScript))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301311507), EnumStringConverter.adba(textOptions.cfeq()));
        }

        if (textOptions.cfel(StyleModifyFlag.FontEqualize))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129490), EquationFormulaConverter.BoolToText(textOptions.IsNormalizeHeights));
        }

        if (textOptions.cfel(StyleModifyFlag.FontVerticalText))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158566), EquationFormulaConverter.BoolToText(textOptions.cetp()));
        }

        if (textOptions.cfel(StyleModifyFlag.FontDirty))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158581), EquationFormulaConverter.BoolToText(textOptions.ceti()));
        }

        if (textOptions.cfel(StyleModifyFlag.FontSpellingError))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301158585), EquationFormulaConverter.BoolToText(textOptions.cetr()));
        }

        //Output the fill of font
        if (textOptions.cete != null)
        {
            // The fill goes through a new ShapeSerializer bound to this writer and norm_fac, which
            // is null when WriteEquationRun or WriteEquationText is the caller.
            ShapeSerializer serializer = new ShapeSerializer(writer, textOptions.cete, norm_fac);
            serializer.WriteShapeProperties();
        }

        // Each entry of cett() goes through WriteOutline, which skips entries whose scheme it does
        // not list.
        for (int i = 0; i < textOptions.cett().Count; i++)
        {
            WriteOutline(writer, textOptions.cett()[i]);
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Wraps value in a single text element under the prefix name.
    /// </summary>
    internal static void WriteStringElement(XmlStreamWriter writer, string name, string value)
    {
        writer.WriteStartElementRaw(name, StringTable.xjd(-301371552), false);
        writer.WriteText(value);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one element chosen by wcd(): five schemes map to five element names. Any other scheme
    /// returns before anything is opened, so nothing needs closing and nothing is written. Optional
    /// attributes follow: wby and wcb when non-null, wbz when non-zero (through adaz), and wca when
    /// it is not 1.
    /// </summary>
    internal static void WriteOutline(XmlStreamWriter writer, BulletFormat val)
    {
        switch (val.wcd())
        {
            case AutoNumberScheme.Click:
                writer.WriteSimpleElement(StringTable.xjd(-301111613));
                break;
            case AutoNumberScheme.Hover:
                writer.WriteSimpleElement(StringTable.xjd(-301111747));
                break;
            case AutoNumberScheme.HyperlinkMouseOver:
                writer.WriteSimpleElement(StringTable.xjd(-301159235));
                break;
            case AutoNumberScheme.HyperlinkRange:
                writer.WriteSimpleElement(StringTable.xjd(-301159254));
                break;
            case AutoNumberScheme.HyperlinkClear:
                writer.WriteSimpleElement(StringTable.xjd(-301159258));
                break;
            default: return;
        }

        if (val.wby != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129666), val.wby);
        }

        if (val.wcb != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301159273), val.wcb);
        }

        if (val.wbz != 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301159294), EnumStringConverter.adaz(val.wbz));
        }

        if (val.wca != 1)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301426256), EnumStringConverter.adba(val.wca));
        }

        writer.WriteFullEndElement();
    }
}
