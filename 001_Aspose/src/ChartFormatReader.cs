/*
 * Reads chart shape-formatting XML from an XmlTokenReader into the fill, line, effect and 3-D
 * objects of a ShapePropertyCollection, or into a FillFormat, GradientFill or Line that the caller
 * passes in. ReadFill handles a whole properties element. It sends each child to ReadPatternFill,
 * ReadGradientFill, ReadFillFormat or ReadLine, and these call the smaller private readers. Most
 * readers follow one pattern: read the current element's attributes, skip and return if the
 * element is empty, otherwise step inside and handle each child element by name until the end tag,
 * then consume that end tag with SkipNode. Children that match no name are skipped. Unless
 * skipDefaults is set, ReadFill and ReadLine apply defaults before reading, so values in the XML
 * override them.
 */
using System;

internal sealed class ChartFormatReader
{
    /// <summary>
    /// Load context taken from the sheet context. When it is null, ReadBlip skips every image
    /// reference and the texture gets no image data.
    /// </summary>
    [FieldFlagAttribute]
    private WorkbookLoadContext loadContext;

    /// <summary>
    /// Chart being loaded. ReadLine applies series and style defaults only when this is not null.
    /// </summary>
    [FieldFlagAttribute]
    private Aspose.Cells.Charts.Chart chart;

    /// <summary>
    /// Supplies the Line, effect, 3-D and Area targets that ReadFill fills in. The second
    /// constructor does not set it.
    /// </summary>
    [FieldFlagAttribute]
    private Aspose.Cells.Drawing.ShapePropertyCollection shapeProperties;

    /// <summary>
    /// Maps a relationship id to an object that ReadBlip casts to FilePathInfo. If the table is
    /// null or has no entry for the id, the texture gets no image data.
    /// </summary>
    private global::System.Collections.Hashtable imageParts;

    [FieldFlagAttribute]
    private Aspose.Cells.Workbook workbook;

    /// <summary>
    /// When true, ReadFill and ReadLine skip every default step and only apply what the XML states.
    /// </summary>
    private bool skipDefaults;

    /// <summary>
    /// The workbook comes from the sheet context when one is given, otherwise from the chart's
    /// worksheet. With neither, workbook stays null.
    /// </summary>
    internal ChartFormatReader(Aspose.Cells.Drawing.ShapePropertyCollection properties, SheetContext3 context, Aspose.Cells.Charts.Chart chart, global::System.Collections.Hashtable parts, bool skipDefaults)
    {
        this.shapeProperties = properties;
        this.chart = chart;
        this.imageParts = parts;
        if (context != null)
        {
            this.loadContext = context.mao;
            this.workbook = context.mac.Workbook;
        }
        else if (chart != null)
        {
            this.workbook = chart.Worksheet.Workbook;
        }
        this.skipDefaults = skipDefaults;
    }

    /// <summary>
    /// Builds a reader with no chart and no shape properties. The workbook is the load context's
    /// SourceWorkbook.
    /// </summary>
    internal ChartFormatReader(SheetContext3 context, global::System.Collections.Hashtable parts)
    {
        this.imageParts = parts;
        if (context != null)
        {
            this.loadContext = context.mao;
        }
        this.workbook = this.loadContext.SourceWorkbook;
    }

    /// <summary>
    /// Reads a whole shape-properties element into a new Area for the chart and owner. Line, effect
    /// and 3-D children go to the matching members of shapeProperties.
    /// </summary>
    internal void ReadFill(XmlTokenReader reader, object owner)
    {
        // An empty element changes nothing, and the default steps below are not run either.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        Aspose.Cells.Drawing.Area area = new Aspose.Cells.Drawing.Area(this.chart, owner);
        // Before any child is read, the line from ceni() is reset to Automatic, so markup with no
        // line child leaves the line automatic. A null line is left alone.
        if (!this.skipDefaults)
        {
            Aspose.Cells.Drawing.Line line = this.shapeProperties.ceni();
            if (line != null)
            {
                line.cdth(Aspose.Cells.Charts.ChartLineFormattingType.Automatic);
            }
        }
        reader.Read();
        // The loop runs for as long as AdvanceToStart reports another child to handle.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            // This child turns formatting off: Formatting becomes None and the element's content
            // is skipped.
            if (reader.GetQualifiedName() == StringTable.xjd(-301141953))
            {
                area.Formatting = Aspose.Cells.Charts.FormattingType.None;
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301129522) && !reader.IsEmptyElement())
            {
                // An automatic color leaves the fill type unchanged. Any other color makes the
                // fill Solid with that color. An empty element with this name fails the test above
                // and ends in the final else, which skips it.
                CellColor2 color = BulletIdReader.bktl(reader);
                if (!color.IsAutomatic())
                {
                    area.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Solid;
                    area.FillFormat.SolidFill.ceom = color;
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301150998) && !reader.IsEmptyElement())
            {
                ReadPatternFill(reader, area.FillFormat);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151013) && !reader.IsEmptyElement())
            {
                // The fill type is set before the gradient content is read, so a non-empty
                // gradient child always makes the fill a gradient, even if it holds no stops.
                area.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Gradient;
                Aspose.Cells.Drawing.GradientFill gradient = area.FillFormat.GradientFill;
                ReadGradientFill(reader, gradient);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151020) && !reader.IsEmptyElement())
            {
                ReadFillFormat(reader, area.FillFormat);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151195))
            {
                // A group fill only records its type; the element's content is not read.
                area.FillFormat.FillType = Aspose.Cells.Drawing.FillType.Group;
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301418279))
            {
                // Line markup is written to the Line returned by cenj(), not to the Area being
                // built here.
                ReadLine(reader, this.shapeProperties.cenj());
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151209))
            {
                if (reader.IsEmptyElement())
                {
                    reader.SkipElementContent();
                }
                else
                {
                    ShapeXmlReader.ReadEffectGroups(reader, this.shapeProperties.cenb());
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151092))
            {
                // Two different 3-D elements are read by the same method but into separate
                // targets, cemy() and cend().
                ShapeXmlReader.ReadThreeDProperties(reader, this.shapeProperties.cemy());
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151179))
            {
                ShapeXmlReader.ReadThreeDProperties(reader, this.shapeProperties.cend());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Runs after all children are read. An Area whose final Formatting is not Automatic is
        // copied into the cenh() target through cdhr, if that target exists. cenk() is called
        // whenever defaults are not skipped, whatever the Formatting.
        if (!this.skipDefaults)
        {
            if (area.Formatting != Aspose.Cells.Charts.FormattingType.Automatic)
            {
                Aspose.Cells.Drawing.Area target = this.shapeProperties.cenh();
                if (target != null)
                {
                    target.cdhr(area, null);
                }
            }
            this.shapeProperties.cenk();
        }
    }

    /// <summary>
    /// Reads a texture fill. The type is set to Texture before the element is checked, so even an
    /// empty element switches the fill to Texture.
    /// </summary>
    internal void ReadFillFormat(XmlTokenReader reader, Aspose.Cells.Drawing.FillFormat fill)
    {
        fill.FillType = Aspose.Cells.Drawing.FillType.Texture;
        Aspose.Cells.Drawing.TextureFill texture = fill.TextureFill;
        // The current cevk value is the default, so a missing attribute keeps it.
        texture.cevk = reader.GetAttributeBool(StringTable.xjd(-301116042), null, texture.cevk);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Non-element nodes such as whitespace or text are skipped one at a time until the end tag
        // is reached.
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301116848))
            {
                ReadBlip(reader, texture);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301321023))
            {
                ReadStretchOptions(reader, texture);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154171))
            {
                ReadTileOptions(reader, texture);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    private void ReadTileOptions(XmlTokenReader reader, Aspose.Cells.Drawing.TextureFill texture)
    {
        // Each call replaces any earlier TilePicOption. Attributes missing here therefore take the
        // new object's defaults, not values from a previous read.
        texture.TilePicOption = new Aspose.Cells.Drawing.TilePicOption();
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301159909))
                {
                    texture.TilePicOption.OffsetX = reader.ReadValueDouble(0.0);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301159918))
                {
                    texture.TilePicOption.OffsetY = reader.ReadValueDouble(0.0);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301111667))
                {
                    // Scale attributes are divided by 1000: 100000 becomes 100.0 and 50000 becomes
                    // 50.0. Offsets are stored as read.
                    texture.TilePicOption.ScaleX = reader.ReadValueDouble(0.0) / 1000.0;
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301111676))
                {
                    texture.TilePicOption.ScaleY = reader.ReadValueDouble(0.0) / 1000.0;
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301159927))
                {
                    // The same table entry names the attribute that ReadGradientFill stores as
                    // text in cdrn.
                    texture.TilePicOption.MirrorType = EnumStringConverter.ParseMirror(reader.GetValue());
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301128780))
                {
                    texture.TilePicOption.AlignmentType = EnumStringConverter.ParseRectangleAlignment(reader.GetValue());
                }
            }
            // ResetToRoot ends the attribute walk so that SkipElementContent then skips the
            // element itself.
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    private void ReadBlip(XmlTokenReader reader, Aspose.Cells.Drawing.TextureFill texture)
    {
        // Without a load context, the blip and all its children are skipped.
        if (this.loadContext == null)
        {
            reader.SkipElementContent();
            return;
        }
        // The relationship id is read using a namespace argument. A blip without it is skipped,
        // children included.
        string relationId = reader.GetAttributeValue(StringTable.xjd(-301242147), StringTable.xjd(-301082292));
        if (relationId == null)
        {
            reader.SkipElementContent();
            return;
        }
        // The stream handed to cevm comes from Acquire(true) on the matching FilePathInfo. An
        // unknown id sets no image, but the children are still read.
        if (this.imageParts != null)
        {
            object part = this.imageParts[relationId];
            if (part != null)
            {
                FilePathInfo pathInfo = (FilePathInfo)part;
                texture.cevm(pathInfo.Acquire(true));
            }
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301150319))
            {
                // The attribute node is fetched before SkipElementContent moves past the element.
                // cevr is called with bgqp(0) only when that attribute exists.
                ContextState node = reader.GetAttributeNode(StringTable.xjd(-301112284), null);
                reader.SkipElementContent();
                if (node != null)
                {
                    texture.cevr(node.bgqp(0));
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    private void ReadStretchOptions(XmlTokenReader reader, Aspose.Cells.Drawing.TextureFill texture)
    {
        // A fresh PicFormatOption replaces any earlier one, so an empty element leaves it at its
        // defaults.
        texture.PicFormatOption = new Aspose.Cells.Drawing.PicFormatOption();
        Aspose.Cells.Drawing.PicFormatOption option = texture.PicFormatOption;
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154062))
            {
                // Only the four recognised attributes are stored, each through its own setter from
                // cedc to cedf. Other attributes are ignored.
                if (reader.HasAttributes())
                {
                    while (reader.MoveToNextAttribute())
                    {
                        string name = reader.GetQualifiedName();
                        if (name == StringTable.xjd(-301432565))
                        {
                            option.cedc(reader.ReadValueInt(0));
                        }
                        else if (name == StringTable.xjd(-301371552))
                        {
                            option.cedd(reader.ReadValueInt(0));
                        }
                        else if (name == StringTable.xjd(-301432573))
                        {
                            option.cede(reader.ReadValueInt(0));
                        }
                        else if (name == StringTable.xjd(-301371544))
                        {
                            option.cedf(reader.ReadValueInt(0));
                        }
                    }
                    reader.ResetToRoot();
                }
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    internal void ReadGradientFill(XmlTokenReader reader, Aspose.Cells.Drawing.GradientFill gradient)
    {
        // cdrn is overwritten only by a non-empty value, so an absent or empty attribute keeps the
        // earlier text.
        string flip = reader.GetAttributeValue(StringTable.xjd(-301159927), null);
        if (!string.IsNullOrEmpty(flip))
        {
            gradient.cdrn = flip;
        }
        // The current cdro value is the default, so a missing attribute keeps it.
        gradient.cdro = reader.GetAttributeBool(StringTable.xjd(-301116042), null, gradient.cdro);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154077) && !reader.IsEmptyElement())
            {
                ReadGradientStops(reader, gradient);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301417100))
            {
                // A new GradientRect replaces cdrl. The object from cdrw() then gets an integer
                // attribute (0 when missing) and a boolean attribute (false when missing).
                gradient.cdrl = new GradientRect();
                GradientRect linear = gradient.cdrw();
                linear.bgyn = reader.GetAttributeInt(StringTable.xjd(-301452496), null, 0);
                linear.bgyo = reader.GetAttributeBool(StringTable.xjd(-301159864), null, false);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301288942))
            {
                // A new FillRect replaces cdrl before ReadPathGradient reads into cdrx().
                gradient.cdrl = new FillRect();
                ReadPathGradient(reader, gradient);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301159510))
            {
                // This child's rectangle attributes go to cdry(), not to the path rectangle.
                ReadFillRect(reader, gradient.cdry());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    private void ReadPathGradient(XmlTokenReader reader, Aspose.Cells.Drawing.GradientFill gradient)
    {
        // The path attribute is parsed with ParseTriState only when present; otherwise aoir keeps
        // its value.
        FillRect rect = gradient.cdrx();
        string path = reader.GetAttributeValue(StringTable.xjd(-301288942), null);
        if (path != null)
        {
            rect.aoir = EnumStringConverter.ParseTriState(path);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301159493))
            {
                ReadFillRect(reader, rect);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    /// <summary>
    /// Reads up to four integer attributes into aois, aoit, aoiv and aoiu, ignores any others, then
    /// skips the element's content.
    /// </summary>
    private void ReadFillRect(XmlTokenReader reader, FillRect rect)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.xjd(-301432565))
                {
                    rect.aois = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301371552))
                {
                    rect.aoit = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301432573))
                {
                    rect.aoiv = reader.ReadValueInt(0);
                }
                else if (name == StringTable.xjd(-301371544))
                {
                    rect.aoiu = reader.ReadValueInt(0);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    [BoolFlagAttribute(true)]
    private void ReadGradientStops(XmlTokenReader reader, Aspose.Cells.Drawing.GradientFill gradient)
    {
        // An empty list returns before Clear, so the existing stops survive. A non-empty list
        // replaces all of them, even if it holds no stop children.
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        gradient.GradientStops.Clear();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154081))
            {
                Aspose.Cells.Drawing.GradientStop stop = new Aspose.Cells.Drawing.GradientStop(gradient.GradientStops);
                // Position is stored in thousandths: 25000 becomes 25.0, and a missing attribute
                // gives 0.
                stop.Position = reader.GetAttributeInt(StringTable.xjd(-301129266), null, 0) / 1000.0;
                stop.cdsl = BulletIdReader.bktl(reader);
                global::System.Drawing.Color stopColor = stop.CellsColor.Color;
                // Stops are added through cdsq in document order.
                gradient.GradientStops.cdsq(stop);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    internal void ReadPatternFill(XmlTokenReader reader, Aspose.Cells.Drawing.FillFormat fill)
    {
        // The fill becomes Pattern before anything else. The pattern value is changed only when
        // the attribute is present.
        fill.FillType = Aspose.Cells.Drawing.FillType.Pattern;
        string pattern = reader.GetAttributeValue(StringTable.xjd(-301127190), null);
        Aspose.Cells.Drawing.PatternFill patternFill = fill.PatternFill;
        if (pattern != null)
        {
            patternFill.Pattern = EnumStringConverter.TextToFillPattern(pattern);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154090) && !reader.IsEmptyElement())
            {
                // The two color children set ceco and cecn. Empty ones end in the final else and
                // are skipped.
                patternFill.ceco = BulletIdReader.bktl(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154110) && !reader.IsEmptyElement())
            {
                patternFill.cecn = BulletIdReader.bktl(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    internal void ReadLine(XmlTokenReader reader, Aspose.Cells.Drawing.Line line)
    {
        if (!this.skipDefaults)
        {
            Aspose.Cells.Drawing.LineFormat defaultFormat = null;
            if (this.chart != null)
            {
                // The chart's default line format is used when there is a chart. The workbook's
                // default is looked up only when there is none.
                defaultFormat = this.chart.cbxl().axme();
            }
            else if (this.workbook != null)
            {
                defaultFormat = this.workbook.cisw().axme();
            }
            if (this.chart != null && defaultFormat != null)
            {
                Aspose.Cells.Charts.Series series = null;
                // The series is found from cemq: for a series kind, cemp is the series itself; for
                // a data point, the series comes from ccdc(). Any other kind gives no series and
                // gets the plain default through cdth.
                if (this.shapeProperties.cemq == SeriesKind.Series || this.shapeProperties.cemq == SeriesKind.ExtendedSeries)
                {
                    series = (Aspose.Cells.Charts.Series)this.shapeProperties.cemp;
                }
                else if (this.shapeProperties.cemq == SeriesKind.DataPoint)
                {
                    series = ((Aspose.Cells.Charts.ChartPoint)this.shapeProperties.cemp).ccdc();
                }
                if (series != null)
                {
                    Aspose.Cells.Charts.ChartType chartType = series.Type;
                    switch (chartType)
                    {
                        // ParetoLine and Histogram series receive no default at all.
                        case Aspose.Cells.Charts.ChartType.ParetoLine:
                        case Aspose.Cells.Charts.ChartType.Histogram:
                            break;
                        case Aspose.Cells.Charts.ChartType.Line:
                        case Aspose.Cells.Charts.ChartType.LineStacked:
                        case Aspose.Cells.Charts.ChartType.Line100PercentStacked:
                        case Aspose.Cells.Charts.ChartType.LineWithDataMarkers:
                        case Aspose.Cells.Charts.ChartType.LineStackedWithDataMarkers:
                        case Aspose.Cells.Charts.ChartType.Line100PercentStackedWithDataMarkers:
                        case Aspose.Cells.Charts.ChartType.Radar:
                        case Aspose.Cells.Charts.ChartType.RadarWithDataMarkers:
                        case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithDataMarker:
                        case Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker:
                        case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker:
                        case Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker:
                        {
                            // Line-like series take the default through cdti, with a weight scaled
                            // by chart style: styles 9–24 and 33–48 multiply it by 5, styles 25–32
                            // by 7, and all others by 3. For Style 30 and a default Weight of
                            // 0.75, cdtj receives 5.25.
                            line.cdti(defaultFormat);
                            int widthFactor = 3;
                            if ((this.chart.Style >= 9 && this.chart.Style <= 24) || (this.chart.Style >= 33 && this.chart.Style <= 48))
                            {
                                widthFactor = 5;
                            }
                            else if (this.chart.Style >= 25 && this.chart.Style <= 32)
                            {
                                widthFactor = 7;
                            }
                            line.cdtj(widthFactor * defaultFormat.Weight);
                            break;
                        }
                        default:
                            line.cdth(defaultFormat);
                            break;
                    }
                }
                else
                {
                    line.cdth(defaultFormat);
                }
            }
        }
        // Attributes are read after the defaults so that they override them. The width value
        // passes through EmuToPoints before it reaches cdtj.
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301377936))
                {
                    line.cdtj(UnitConverter3.EmuToPoints(reader.ReadValueInt(0)));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301318955))
                {
                    line.cdth(EnumText.awfq(reader.GetValue()));
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301131118))
                {
                    line.cdth(EnumText.awfp(reader.GetValue()));
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301141953))
            {
                line.cdth(Aspose.Cells.Charts.ChartLineFormattingType.None);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301129522) && !reader.IsEmptyElement())
            {
                // A color child makes the line Solid, stores the color in cdtd and calls
                // cdth(true). An empty one ends in the final else and is skipped.
                line.cdth(Aspose.Cells.Charts.ChartLineFormattingType.Solid);
                line.cdtd = BulletIdReader.bktl(reader);
                line.cdth(true);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301151013) && !reader.IsEmptyElement())
            {
                // A gradient child makes the line Gradient, reads into the line's GradientFill and
                // also calls cdth(true).
                line.cdth(Aspose.Cells.Charts.ChartLineFormattingType.Gradient);
                ReadGradientFill(reader, line.GradientFill);
                line.cdth(true);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301150998))
            {
                // A pattern child makes the line Solid. Three pattern names select LightGray,
                // MediumGray or DarkGray. Any other name, or a missing attribute, gives
                // LineType.Solid.
                line.cdth(Aspose.Cells.Charts.ChartLineFormattingType.Solid);
                string pattern = reader.GetAttributeValue(StringTable.xjd(-301127190), null);
                if (pattern == StringTable.xjd(-301131246))
                {
                    line.cdth(Aspose.Cells.Drawing.LineType.LightGray);
                }
                else if (pattern == StringTable.xjd(-301131250))
                {
                    line.cdth(Aspose.Cells.Drawing.LineType.MediumGray);
                }
                else if (pattern == StringTable.xjd(-301131142))
                {
                    line.cdth(Aspose.Cells.Drawing.LineType.DarkGray);
                }
                else
                {
                    line.cdth(Aspose.Cells.Drawing.LineType.Solid);
                }
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301131121))
            {
                // A missing dash value leaves the dash unchanged. Otherwise the value is parsed
                // together with the current CapType, so a cap type set earlier affects the result.
                string dash = ReadDashValue(reader);
                if (dash != null)
                {
                    line.cdth(EnumText.awfp(dash, line.CapType));
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301132960))
            {
                line.cdth(Aspose.Cells.Drawing.LineJoinType.Miter);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301321971))
            {
                line.cdth(Aspose.Cells.Drawing.LineJoinType.Round);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301154242))
            {
                line.cdth(Aspose.Cells.Drawing.LineJoinType.Bevel);
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301131016))
            {
                // Both line-end children use ReadLineEnd. true sends their values to the cdth
                // overloads and false to the cdtj overloads.
                ReadLineEnd(reader, line, true);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301131030))
            {
                ReadLineEnd(reader, line, false);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlagAttribute(true)]
    private void ReadLineEnd(XmlTokenReader reader, Aspose.Cells.Drawing.Line line, bool isHead)
    {
        // Three attributes are each parsed by their own converter. isHead chooses between cdth and
        // cdtj for the result. Unknown attributes are ignored.
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301131053))
                {
                    if (isHead)
                    {
                        line.cdth(EnumText.awfu(reader.GetValue()));
                    }
                    else
                    {
                        line.cdtj(EnumText.awfu(reader.GetValue()));
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301357884))
                {
                    if (isHead)
                    {
                        line.cdth(EnumText.awfs(reader.GetValue()));
                    }
                    else
                    {
                        line.cdtj(EnumText.awfs(reader.GetValue()));
                    }
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301377936))
                {
                    if (isHead)
                    {
                        line.cdth(EnumText.awfv(reader.GetValue()));
                    }
                    else
                    {
                        line.cdtj(EnumText.awfv(reader.GetValue()));
                    }
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Returns the attribute value, or null when it is absent, after skipping the element so the
    /// caller's loop can move on.
    /// </summary>
    private static string ReadDashValue(XmlTokenReader reader)
    {
        string value = reader.GetAttributeValue(StringTable.xjd(-301377566), null);
        reader.SkipElementContent();
        return value;
    }
}
