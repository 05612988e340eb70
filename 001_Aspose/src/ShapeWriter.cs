/*
 * Serializes one drawing shape into an XmlStreamWriter. The constructor caches the shape, the
 * exporter and the DPI from a ShapeContext, and picks an element-name prefix from the anchor kind
 * (bhsf). WriteShape is the entry point: it may replay stored raw text, or else open an anchor
 * wrapper, write the position, pick a body writer by MsoDrawingType, and close with client data.
 * The body writers share helpers: WriteShapeAttributes and WriteShapeLocks with
 * WriteCommonProperties for the non-visual part, and WriteShapeStart with WriteTransform and
 * WriteGeometry for the visual part. Each element opened with WriteSimpleElement is closed by a
 * later WriteFullEndElement, so the order of calls sets the nesting. Group shapes recurse through
 * child ShapeWriter instances whose context has bhsp set, so the children write no anchors of
 * their own.
 */
using System;

internal class ShapeWriter
{
    /// <summary>
    /// Context set once by the constructor. It supplies the shape (bhsb), the exporter (bhso), the
    /// anchor kind (bhsf) and the flags and id strings (bhsd, bhse, bhsg, bhsj, bhsk, bhsp and
    /// others) that the writers below test.
    /// </summary>
    [FieldFlag]
    internal ShapeContext Context;
    /// <summary>
    /// DPI read once at construction and used by most unit conversions here. WriteTransform reads
    /// the DPI again for its vertical values and uses this cached value for horizontal ones.
    /// </summary>
    private int dpi;
    /// <summary>
    /// The shape being written. It is the same object as Context.bhsb, and some methods read it
    /// through the context instead.
    /// </summary>
    [FieldFlag]
    internal Aspose.Cells.Drawing.Shape Shape;
    /// <summary>
    /// Prefix added to the front of many element names. The constructor picks it from the anchor
    /// kind, and WriteCustomXmlShape swaps it out for a while and then restores it.
    /// </summary>
    internal string prefix;
    /// <summary>
    /// Exporter taken from Context.bhso. It supplies the imageIds table, the exportCustomXml
    /// option, and the context and sheetRef objects whose flags and save format decide which path
    /// is taken.
    /// </summary>
    [FieldFlag]
    internal DrawingExporter Workbook;
    /// <summary>
    /// Built once from the Context and passed to every ShapeSerializer and TextBodyWriter this
    /// instance creates.
    /// </summary>
    internal DrawingContext drawingContext;
    /// <summary>
    /// When false, WriteShape skips the anchor wrapper and client data, and WriteChartFrame writes
    /// only its graphic data. WriteShapeLocks then adds an extra empty element, and WriteAutoShape
    /// passes a text body element name.
    /// </summary>
    internal bool writeAnchor;

    /// <summary>
    /// Reads everything from the context up front. The DrawingContext is created last, and nothing
    /// after it changes the context.
    /// </summary>
    internal ShapeWriter(ShapeContext context, bool writeAnchor)
    {
        this.writeAnchor = writeAnchor;
        this.Context = context;
        this.dpi = UnitConverter3.GetDpi();
        this.Shape = this.Context.bhsb;
        this.Workbook = context.bhso;
        // The free and avlon kinds get one StringTable prefix and every other kind gets a second
        // one. WriteClientData, WriteTransform and WriteAnchorPosition also treat these two kinds
        // apart.
        if (this.Context.bhsf == ShapeKind2.free || this.Context.bhsf == ShapeKind2.avlon)
        {
            this.prefix = StringTable.xjd(-301110562);
        }
        else
        {
            this.prefix = StringTable.xjd(-301136575);
        }
        this.drawingContext = new DrawingContext(this.Context);
    }

    /// <summary>
    /// Writes WriteFallbackContent between one pair of raw strings, the same pair that WriteShape
    /// writes around its body when bhsd is set. WriteChartFrame is its only caller here, and only
    /// for supported charts with writeAnchor.
    /// </summary>
    private void WriteFallback(XmlStreamWriter writer, string content)
    {
        writer.WriteRawString(StringTable.xjd(-301110572));
        this.WriteFallbackContent(writer, content);
        writer.WriteRawString(StringTable.xjd(-301110727));
    }

    /// <summary>
    /// Writes a complete shape: optional raw wrapper strings, optional anchor wrapper and position,
    /// the body picked by drawing type, then client data. Callers can suppress the anchor part with
    /// writeAnchor false or with bhsp true in the context.
    /// </summary>
    internal void WriteShape(XmlStreamWriter writer)
    {
        // Stored raw markup in cegq.byaz, when present, may be written in place of a rebuilt
        // shape.
        string text = null;
        if (this.Context.bhsb.cegq != null)
        {
            text = this.Context.bhsb.cegq.byaz;
        }

        if (text != null)
        {
            // A slicer whose stored text contains a fixed marker substring, or any shape whose
            // AutoShapeType is Unknown, is written as that stored text alone and the method
            // returns. No anchor, body or client data is added around it.
            if (this.Context.bhsb.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Slicer && text.IndexOf(StringTable.xjd(-301110748)) != -1)
            {
                writer.WriteRawString(text);
                return;
            }

            if (this.Shape.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.Unknown)
            {
                writer.WriteRawString(text);
                return;
            }
        }

        // With bhsd, the whole output is bracketed by raw strings. The closing strings are written
        // at the end of this method under the same test, so the two checks must stay in step.
        if (this.Context.bhsd)
        {
            writer.WriteRawString(StringTable.xjd(-301110773));
            writer.WriteRawString(StringTable.xjd(-301110360));
        }

        // The anchor wrapper is written only for shapes whose context has bhsp false (group
        // children set it to true) and only when writeAnchor is true. The matching close after
        // WriteClientData uses the same condition, which keeps the nesting balanced.
        if (!this.Context.bhsp && this.writeAnchor)
        {
            // The anchor element name depends on the kind. free and avlon also get one fixed
            // attribute, and none shares the default element with any kind not listed.
            switch (this.Context.bhsf)
            {
            case ShapeKind2.free:
                writer.WriteSimpleElement(StringTable.xjd(-301110323));
                writer.WriteEscapedAttribute(StringTable.xjd(-301110475), StringTable.xjd(-301110491));
                break;
            case ShapeKind2.avlon:
                writer.WriteSimpleElement(StringTable.xjd(-301110439));
                writer.WriteEscapedAttribute(StringTable.xjd(-301110475), StringTable.xjd(-301110491));
                break;
            case ShapeKind2.single_cell:
                writer.WriteSimpleElement(StringTable.xjd(-301110463));
                break;
            case ShapeKind2.two_cells:
                writer.WriteSimpleElement(StringTable.xjd(-301111128));
                break;
            case ShapeKind2.none:
            default:
                writer.WriteSimpleElement(StringTable.xjd(-301111152));
                break;
            }

            // The placement attribute is written only for the none kind and only when cejl() is
            // not MoveAndSize, so MoveAndSize is never written out. FormatPlacement turns the enum
            // into its attribute text.
            if (this.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Chart || this.Context.bhsf != ShapeKind2.single_cell)
            {
                if (this.Context.bhsf == ShapeKind2.none && this.Shape.cejl() != Aspose.Cells.Drawing.PlacementType.MoveAndSize)
                {
                    string text2 = EnumStringConverter.FormatPlacement(this.Shape.cejl());
                    writer.WriteEscapedAttribute(StringTable.xjd(-301111048), text2);
                }
            }

            // Writes the position children that belong to the current anchor kind inside the open
            // anchor element.
            this.WriteAnchorPosition(writer);
        }

        // Picks the body writer by drawing type. Any type not listed, including plain auto shapes,
        // lines and text boxes, goes to WriteAutoShape.
        switch (this.Shape.MsoDrawingType)
        {
        case Aspose.Cells.Drawing.MsoDrawingType.Chart:
            this.WriteChartFrame(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.WebExtension:
            this.WriteWebExtension(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.SmartArt:
            this.WriteGraphicFrame(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Picture:
            // A picture without cehp is written as a plain picture. With cehp set, the
            // sheetRef.pqj.canr flag chooses between an auto shape (true) and a graphic frame
            // (false).
            if (this.Shape.cehp == null)
            {
                this.WritePicture(writer);
                break;
            }

            if (!this.Workbook.sheetRef.pqj.canr)
            {
                this.WriteGraphicFrame(writer);
                break;
            }

            this.WriteAutoShape(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Group:
            this.WriteGroupShape(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Slicer:
            this.WriteSlicer(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Timeline:
            this.WriteTimeline(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.CustomXml:
            this.WriteCustomXmlShape(writer);
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Model3D:
            this.WriteModel3D(writer);
            break;
        // All form-control types share one path. Workbook.context.canr, which is a different flag
        // from the one the picture case reads, selects WriteAutoShape when true and
        // WriteGraphicFrame when false.
        case Aspose.Cells.Drawing.MsoDrawingType.Button:
        case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
        case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
        case Aspose.Cells.Drawing.MsoDrawingType.Label:
        case Aspose.Cells.Drawing.MsoDrawingType.DialogBox:
        case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
        case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
        case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
        case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
        case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
            if (this.Workbook.context.canr)
            {
                this.WriteAutoShape(writer);
            }
            else
            {
                this.WriteGraphicFrame(writer);
            }
            break;
        default:
            this.WriteAutoShape(writer);
            break;
        }

        // Client data goes inside the anchor element, just before the anchor is closed.
        if (!this.Context.bhsp && this.writeAnchor)
        {
            this.WriteClientData(writer);
            writer.WriteFullEndElement();
        }

        // Closing raw strings that match the opening pair written when bhsd is set.
        if (this.Context.bhsd)
        {
            writer.WriteRawString(StringTable.xjd(-301110572));
            writer.WriteRawString(StringTable.xjd(-301111061));
            writer.WriteRawString(StringTable.xjd(-301110727));
        }
    }

    /// <summary>
    /// Writes a custom XML shape. When exportCustomXml is set, the shape is wrapped in raw strings
    /// and followed by a picture fallback. Otherwise a fixed attribute marks the element instead.
    /// </summary>
    private void WriteCustomXmlShape(XmlStreamWriter writer)
    {
        bool exportCustomXml = this.Workbook.exportCustomXml;
        if (exportCustomXml)
        {
            writer.WriteRawString(StringTable.xjd(-301110773));
            writer.WriteRawString(StringTable.xjd(-301111074));
        }

        // The outer element name depends on whether the shape is in a group.
        writer.WriteSimpleElement(this.Shape.IsInGroup ? StringTable.xjd(-301111211) : StringTable.xjd(-301111197));
        if (!exportCustomXml)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301110851), StringTable.xjd(-301110877));
        }

        // The context's bhsh string is written as an attribute value on the outer element.
        writer.WriteEscapedAttribute(StringTable.xjd(-301105037), this.Context.bhsh);
        writer.WriteSimpleElement(StringTable.xjd(-301110821));
        // Saves the current prefix. While the replacement is active, both WriteCommonProperties
        // and the CustomXml branch of WriteTransform build their element names from it.
        string text = this.prefix;
        this.prefix = StringTable.xjd(-301110841);
        this.WriteCommonProperties(writer, null, true, false);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301110989));
        // MacroName is read only when cegv.apaj is set and is written only when non-empty.
        // WriteShapeAttributes applies the same rule.
        if (this.Shape.cegv.apaj != null)
        {
            string macroName = this.Shape.MacroName;
            if (!string.IsNullOrEmpty(macroName))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301111006), macroName);
            }
        }

        writer.WriteFullEndElement();
        // For CustomXml, WriteTransform uses this.prefix, so the transform element still carries
        // the temporary prefix here.
        this.WriteTransform(writer, null);
        writer.WriteFullEndElement();
        // Puts the original prefix back before the fallback, so the picture written there uses the
        // constructor's prefix.
        this.prefix = text;
        if (exportCustomXml)
        {
            writer.WriteRawString(StringTable.xjd(-301110572));
            writer.WriteRawString(StringTable.xjd(-301111010));
            this.WritePicture(writer);
            writer.WriteRawString(StringTable.xjd(-301111038));
            writer.WriteRawString(StringTable.xjd(-301110727));
        }
    }

    /// <summary>
    /// Writes a slicer as a fixed nest: an outer wrapper, then a frame holding the shape
    /// attributes, the non-visual properties and the transform, then graphic data whose inner
    /// element carries the shape Name. The five closes before WriteFallbackContent undo the three
    /// data elements, the frame and the inner wrapper, in that order. The last close ends the outer
    /// wrapper after the fallback.
    /// </summary>
    private void WriteSlicer(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301080756));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
        writer.WriteSimpleElement(StringTable.xjd(-301081383));
        // Value from Workbook.context.caor.bpqd(). WriteBlipFill uses the same call for its first
        // extension.
        writer.WriteEscapedAttribute(StringTable.xjd(-301110923), this.Workbook.context.caor.bpqd());
        writer.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301131073));
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
        this.WriteShapeAttributes(writer);
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
        this.WriteCommonProperties(writer, null, true, false);
        writer.WriteElement(this.prefix + StringTable.xjd(-301109583), null);
        writer.WriteFullEndElement();
        // Passes the StringTable string that the constructor uses as prefix for kinds other than
        // free and avlon. The transform element therefore gets that prefix whatever this.prefix
        // holds.
        this.WriteTransform(writer, StringTable.xjd(-301136575));
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301109508));
        writer.WriteSimpleElement(StringTable.xjd(-301109698));
        writer.WriteEscapedAttribute(StringTable.xjd(-301109715), StringTable.xjd(-301109508));
        // OOXML mode is switched off only while the Name attribute is written. It is then set back
        // to true rather than to a saved earlier value, as WriteCommonProperties does.
        writer.SetOoxmlMode(false);
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), this.Shape.Name);
        writer.SetOoxmlMode(true);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // The fallback is written inside the outer wrapper, before its final close.
        this.WriteFallbackContent(writer, StringTable.xjd(-301109731));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a timeline with the same layout as WriteSlicer, plus an extra attribute on the
    /// wrapper. It writes its transform inline with one fixed StringTable value for all four offset
    /// and extent attributes instead of calling WriteTransform, and it uses its own graphic data
    /// element and fallback content.
    /// </summary>
    private void WriteTimeline(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301080756));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
        writer.WriteEscapedAttribute(StringTable.xjd(-301109450), StringTable.xjd(-301109467));
        writer.WriteSimpleElement(StringTable.xjd(-301081383));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301109413));
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
        this.WriteShapeAttributes(writer);
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
        this.WriteCommonProperties(writer, null, true, false);
        writer.WriteElement(this.prefix + StringTable.xjd(-301109583), null);
        writer.WriteFullEndElement();
        // The inline transform holds two children: one with the two offset attributes and one with
        // the two extent attributes.
        writer.WriteSimpleElement(StringTable.xjd(-301109424));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301109467));
        writer.WriteSimpleElement(StringTable.xjd(-301109439));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), this.Shape.Name);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // Fallback content for timelines. The close that follows ends the outer wrapper.
        this.WriteFallbackContent(writer, StringTable.xjd(-301110101));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a long fixed run of raw strings around three generated parts: an element with the
    /// shape id and Name, the shape transform, and the caller's content. The content is inserted as
    /// a raw string between the fixed strings, so its position within the run is set by the
    /// surrounding calls.
    /// </summary>
    private void WriteFallbackContent(XmlStreamWriter writer, string content)
    {
        writer.WriteRawString(StringTable.xjd(-301111010));
        writer.WriteRawString(StringTable.xjd(-301110038));
        writer.WriteRawString(StringTable.xjd(-301110066));
        writer.WriteSimpleElement(StringTable.xjd(-301110221));
        // Shape id comes from Context.bhsb.ceiz() as is, without the zero-to-one change
        // WriteCommonProperties makes for the first chart of a chart sheet.
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(this.Context.bhsb.ceiz()));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), this.Context.bhsb.Name);
        writer.WriteFullEndElement();
        writer.WriteRawString(StringTable.xjd(-301110237));
        writer.WriteRawString(StringTable.xjd(-301110249));
        writer.WriteRawString(StringTable.xjd(-301110155));
        writer.WriteRawString(StringTable.xjd(-301110184));
        writer.WriteRawString(StringTable.xjd(-301110196));
        // With a null elementPrefix, WriteTransform uses its fixed element name for most types.
        // Chart, SmartArt, web extension and custom XML shapes still get this.prefix in front.
        this.WriteTransform(writer, null);
        writer.WriteRawString(StringTable.xjd(-301109837));
        writer.WriteRawString(StringTable.xjd(-301109860));
        writer.WriteRawString(StringTable.xjd(-301109885));
        writer.WriteRawString(StringTable.xjd(-301109769));
        writer.WriteRawString(StringTable.xjd(-301109797));
        writer.WriteRawString(StringTable.xjd(-301109820));
        writer.WriteRawString(StringTable.xjd(-301109969));
        writer.WriteRawString(StringTable.xjd(-301109769));
        writer.WriteRawString(StringTable.xjd(-301109988));
        writer.WriteRawString(StringTable.xjd(-301109820));
        writer.WriteRawString(StringTable.xjd(-301109891));
        writer.WriteRawString(StringTable.xjd(-301109905));
        writer.WriteRawString(StringTable.xjd(-301109923));
        writer.WriteRawString(StringTable.xjd(-301109950));
        writer.WriteRawString(StringTable.xjd(-301112696));
        writer.WriteRawString(StringTable.xjd(-301112580));
        writer.WriteRawString(StringTable.xjd(-301112600));
        writer.WriteRawString(StringTable.xjd(-301112604));
        writer.WriteRawString(StringTable.xjd(-301112770));
        // The caller's content lands here, after the transform and the fixed strings that follow
        // it.
        writer.WriteRawString(content);
        writer.WriteRawString(StringTable.xjd(-301112790));
        writer.WriteRawString(StringTable.xjd(-301112795));
        writer.WriteRawString(StringTable.xjd(-301112816));
        writer.WriteRawString(StringTable.xjd(-301112829));
        writer.WriteRawString(StringTable.xjd(-301112713));
        writer.WriteRawString(StringTable.xjd(-301111038));
    }

    /// <summary>
    /// Writes a text-carrying group child in WordArt form. When bhsp is false it opens an anchor
    /// and writes the position, then writes WriteWordArtShape, then client data and the close.
    /// WriteGroupShape, its caller here, always sets bhsp to true, so only the shape body is
    /// written there. Unlike WriteShape, it ignores writeAnchor and bhsd and never replays stored
    /// raw text.
    /// </summary>
    internal void WriteShapeBodyOnly(XmlStreamWriter writer)
    {
        if (!this.Context.bhsp)
        {
            switch (this.Context.bhsf)
            {
            case ShapeKind2.free:
                writer.WriteSimpleElement(StringTable.xjd(-301110323));
                writer.WriteEscapedAttribute(StringTable.xjd(-301110475), StringTable.xjd(-301110491));
                break;
            case ShapeKind2.single_cell:
                writer.WriteSimpleElement(StringTable.xjd(-301110463));
                break;
            case ShapeKind2.two_cells:
                writer.WriteSimpleElement(StringTable.xjd(-301111128));
                break;
            case ShapeKind2.none:
            default:
                writer.WriteSimpleElement(StringTable.xjd(-301111152));
                break;
            }

            if (this.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Chart || this.Context.bhsf != ShapeKind2.single_cell)
            {
                if (this.Context.bhsf == ShapeKind2.none && this.Shape.cejl() != Aspose.Cells.Drawing.PlacementType.MoveAndSize)
                {
                    string text = EnumStringConverter.FormatPlacement(this.Shape.cejl());
                    writer.WriteEscapedAttribute(StringTable.xjd(-301111048), text);
                }
            }

            this.WriteAnchorPosition(writer);
        }

        // The body is always the WordArt shape, whatever the drawing type.
        this.WriteWordArtShape(writer);
        if (!this.Context.bhsp)
        {
            this.WriteClientData(writer);
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Writes a group: the group element, non-visual properties with group names, shape properties,
    /// then each grouped shape through a child writer. The group element is closed after the
    /// children, so they nest inside it.
    /// </summary>
    private void WriteGroupShape(XmlStreamWriter writer)
    {
        // Returns without writing for non-group shapes, so the GroupShape cast below runs only for
        // groups.
        if (this.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Group)
        {
            return;
        }

        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301112729));
        // isPart2Shape true picks the group element names in GetElementName and drops the
        // AdjustHandles, Arrowhead, ShapeType and Text locks.
        this.WriteShapeLocks(writer, true, false, false);
        this.WriteShapeStart(writer);
        // For the Excel97To2003 save format the children are not written, which leaves a group
        // with only its own properties.
        if (this.Workbook.context.caoi.SaveFormat != Aspose.Cells.SaveFormat.Excel97To2003)
        {
            foreach (Aspose.Cells.Drawing.Shape item in ((Aspose.Cells.Drawing.GroupShape)this.Shape).GetGroupedShapes())
            {
                // Each child gets a new context built from the exporter, the child and
                // child.cekd(). bhsp true stops the child from writing its own anchor and client
                // data. The child's prefix comes from the anchor kind in that new context.
                ShapeWriter childWriter = new ShapeWriter(new ShapeContext(this.Workbook, item, item.cekd())
                {
                    bhsp = true
                }, true);
                // A child with cehc set, ceij() false and a text shape per HasTextShape is written
                // in WordArt form. Every other child goes back through WriteShape, which also
                // handles nested groups.
                if (item.cehc && !item.ceij() && EnumStringConverter.HasTextShape(item))
                {
                    childWriter.WriteShapeBodyOnly(writer);
                }
                else
                {
                    childWriter.WriteShape(writer);
                }
            }
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes nothing for the free and avlon kinds. Otherwise it writes one element with up to two
    /// attributes: one when the shape is not locked and one when it is not printable. Both take the
    /// same fixed value, and each is left out when the shape keeps the matching default.
    /// </summary>
    [BoolFlag(true)]
    private void WriteClientData(XmlStreamWriter writer)
    {
        if (this.Context.bhsf == ShapeKind2.free || this.Context.bhsf == ShapeKind2.avlon)
        {
            return;
        }

        writer.WriteSimpleElement(StringTable.xjd(-301112750));
        if (!this.Shape.IsLocked)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301112763), StringTable.xjd(-301355666));
        }

        if (!this.Shape.IsPrintable)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301112401), StringTable.xjd(-301355666));
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Decides whether a shape is written as a connector. It also sets isLine in WriteShapeLocks,
    /// which adds connection references and line lock names. cejd() true rules a shape out at once.
    /// When cegq has byar set, a Line drawing type or a Line auto shape counts. Otherwise only the
    /// straight, bent (2 to 5) and curved (2 to 5) connector auto shape types qualify. Example: a
    /// Line whose AutoShapeType is Line and whose cegq is null returns false.
    /// </summary>
    internal static bool IsConnector(Aspose.Cells.Drawing.Shape shape)
    {
        if (shape.cejd())
        {
            return false;
        }

        if (shape.cegq != null && shape.cegq.byar)
        {
            if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Line)
            {
                return true;
            }

            if (shape.AutoShapeType == Aspose.Cells.Drawing.AutoShapeType.Line)
            {
                return true;
            }
        }

        switch (shape.AutoShapeType)
        {
        case Aspose.Cells.Drawing.AutoShapeType.StraightConnector:
        case Aspose.Cells.Drawing.AutoShapeType.BentConnector2:
        case Aspose.Cells.Drawing.AutoShapeType.BentConnector3:
        case Aspose.Cells.Drawing.AutoShapeType.BentConnector4:
        case Aspose.Cells.Drawing.AutoShapeType.BentConnector5:
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector2:
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector3:
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector4:
        case Aspose.Cells.Drawing.AutoShapeType.CurvedConnector5:
            return true;
        default:
            return false;
        }
    }

    /// <summary>
    /// Writes a shape or connector element: attributes, non-visual properties, shape properties and
    /// style, then a text body for non-connectors that have cehm. ceik() runs before any property
    /// is read. The method is virtual, so a subclass can change this sequence.
    /// </summary>
    internal virtual void WriteAutoShape(XmlStreamWriter writer)
    {
        this.Shape.ceik();
        // The connector decision sets both the element name and the isLine argument for
        // WriteShapeLocks.
        bool flag = IsConnector(this.Shape);
        if (flag)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301136363));
        }
        else
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301136384));
        }

        this.WriteShapeAttributes(writer);
        this.WriteShapeLocks(writer, false, flag, false);
        this.WriteShapeStart(writer);
        this.WriteEffectStyles(writer);
        if (!flag && this.Shape.cehm != null)
        {
            // The text body name passed is null when writeAnchor is true, and otherwise the prefix
            // plus a fixed name. TextBodyWriter gets the shared drawingContext.
            TextBodyWriter textBodyWriter = new TextBodyWriter(writer, this.Context, StringTable.xjd(-301288514), this.drawingContext);
            textBodyWriter.WriteTextBody(this.writeAnchor ? null : (this.prefix + StringTable.xjd(-301112432)));
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the shape element used for WordArt group children. Attributes and non-visual part
    /// match a plain shape, followed by fixed shape properties and a text body built from the
    /// shape's TextEffect.
    /// </summary>
    private void WriteWordArtShape(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301136384));
        this.WriteShapeAttributes(writer);
        this.WriteShapeLocks(writer, false, false, false);
        this.WriteWordArtShapeProperties(writer);
        this.WriteWordArtTextBody(writer);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the style block only when cegz is present. It has four children in fixed order, taken
    /// from style parts blad, blag, blah and blae. Each child carries an index attribute from bpzt
    /// and a color from bpzu, resolved through Context.bhsn.camw with tint argument -1.
    /// </summary>
    [BoolFlag(true)]
    internal void WriteEffectStyles(XmlStreamWriter writer)
    {
        ShapeFormat2 style = this.Shape.cegz;
        if (style != null)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301112446));
            writer.WriteSimpleElement(StringTable.xjd(-301112323));
            writer.WriteEscapedAttribute(StringTable.xjd(-301083618), style.blad.bpzt);
            ShapeSerializer.WriteColorWithTint(writer, style.blad.bpzu, -1, this.Context.bhsn.camw);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301112337));
            writer.WriteEscapedAttribute(StringTable.xjd(-301083618), style.blag.bpzt);
            ShapeSerializer.WriteColorWithTint(writer, style.blag.bpzu, -1, this.Context.bhsn.camw);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301112353));
            writer.WriteEscapedAttribute(StringTable.xjd(-301083618), style.blah.bpzt);
            ShapeSerializer.WriteColorWithTint(writer, style.blah.bpzu, -1, this.Context.bhsn.camw);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301112371));
            writer.WriteEscapedAttribute(StringTable.xjd(-301083618), style.blae.bpzt);
            ShapeSerializer.WriteColorWithTint(writer, style.blae.bpzu, -1, this.Context.bhsn.camw);
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Returns one of three names for the shape category. Picture wins over isPart2Shape, which
    /// wins over line, which wins over a plain shape, so passing both isPicture and isLine gives
    /// picture names. The properties and drawing-properties names carry this.prefix and the locks
    /// name does not. An unknown kind returns null.
    /// </summary>
    private string GetElementName(string kind, bool isPart2Shape, bool isLine, bool isPicture)
    {
        string propertiesName;
        string drawingPropertiesName;
        string locksName;
        if (isPicture)
        {
            propertiesName = this.prefix + StringTable.xjd(-301112566);
            drawingPropertiesName = this.prefix + StringTable.xjd(-301112453);
            locksName = StringTable.xjd(-301112469);
        }
        else if (isPart2Shape)
        {
            propertiesName = this.prefix + StringTable.xjd(-301112486);
            drawingPropertiesName = this.prefix + StringTable.xjd(-301112503);
            locksName = StringTable.xjd(-301113153);
        }
        else if (isLine)
        {
            propertiesName = this.prefix + StringTable.xjd(-301113172);
            drawingPropertiesName = this.prefix + StringTable.xjd(-301113197);
            locksName = StringTable.xjd(-301113215);
        }
        else
        {
            propertiesName = this.prefix + StringTable.xjd(-301113098);
            drawingPropertiesName = this.prefix + StringTable.xjd(-301113120);
            locksName = StringTable.xjd(-301112550);
        }

        // Kind strings are compared by content, since == on strings compares values.
        if (kind == StringTable.xjd(-301112515))
        {
            return propertiesName;
        }

        if (kind == StringTable.xjd(-301112536))
        {
            return drawingPropertiesName;
        }

        if (kind == StringTable.xjd(-301112550))
        {
            return locksName;
        }

        return null;
    }

    /// <summary>
    /// Writes the non-visual block. It opens the properties element and writes
    /// WriteCommonProperties inside it, then the drawing-properties element with type attributes,
    /// optional locks, the linked-picture extension and connection references. When writeAnchor is
    /// false it adds an extra element. It closes the drawing-properties element and then the
    /// properties element. Every name comes from GetElementName with the same three flags. The
    /// method is virtual.
    /// </summary>
    internal virtual void WriteShapeLocks(XmlStreamWriter writer, bool isPart2Shape, bool isLine, bool isPicture)
    {
        writer.WriteSimpleElement(this.GetElementName(StringTable.xjd(-301112515), isPart2Shape, isLine, isPicture));
        this.WriteCommonProperties(writer, null, true, isPicture);
        writer.WriteSimpleElement(this.GetElementName(StringTable.xjd(-301112536), isPart2Shape, isLine, isPicture));
        // A TextBox gets one fixed attribute. Picture and OleObject get another only when
        // RelativeToOriginalPictureSize is false.
        switch (this.Shape.MsoDrawingType)
        {
        case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
            writer.WriteEscapedAttribute(StringTable.xjd(-301113135), StringTable.xjd(-301362082));
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.Picture:
        case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
            if (!this.Shape.RelativeToOriginalPictureSize)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301113139), StringTable.xjd(-301355666));
            }
            break;
        }

        // The locks element is written only when ceio() is true. Each lock attribute is added only
        // when that lock is set, so the element can be empty.
        if (this.Shape.ceio())
        {
            writer.WriteSimpleElement(this.GetElementName(StringTable.xjd(-301112550), isPart2Shape, isLine, isPicture));
            // AdjustHandles, Arrowhead and ShapeType are skipped for group output. Text is skipped
            // for group, line and picture output, and Crop is written only for pictures.
            if (!isPart2Shape)
            {
                if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.AdjustHandles))
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301113302), StringTable.xjd(-301362082));
                }

                if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Arrowhead))
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301113316), StringTable.xjd(-301362082));
                }
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.AspectRatio))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301113221), StringTable.xjd(-301362082));
            }

            if (!isPart2Shape && this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.ShapeType))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301113234), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Points))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301113258), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Group))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112901), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Move))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112905), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Resize))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112926), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Rotation))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112941), StringTable.xjd(-301362082));
            }

            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Selection))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112945), StringTable.xjd(-301362082));
            }

            if (!(isPart2Shape | isLine | isPicture) && this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Text))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112840), StringTable.xjd(-301362082));
            }

            if (isPicture && this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.Crop))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112849), StringTable.xjd(-301362082));
            }

            writer.WriteFullEndElement();
        }

        // Linked-picture extension. It needs bhse, isPicture and ceho together. For that case
        // WriteNvExtensions leaves out its own linked-object extension.
        if (this.Context.bhse != null & isPicture && this.Shape.ceho != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301112870));
            writer.WriteSimpleElement(StringTable.xjd(-301137520));
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301112885));
            writer.WriteSimpleElement(StringTable.xjd(-301113050));
            // Id from Context.bhsn.capd for this shape and its ceho object.
            writer.WriteEscapedAttribute(StringTable.xjd(-301113079), this.Context.bhsn.capd(this.Shape, this.Shape.ceho));
            // azez is written only when it is exactly six characters with a NUL first character
            // and 's' second. Any other value, including null or empty, makes the attribute come
            // from azfa.
            if (!string.IsNullOrEmpty(this.Context.bhse.azez) && this.Context.bhse.azez.Length == 6 &&
                this.Context.bhse.azez[0] == 0 && this.Context.bhse.azez[1] == 's')
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112967), this.Context.bhse.azez);
            }
            else
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112967), this.Context.bhse.azfa);
            }

            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        // Connection references for connectors come from cegp. aizz and ajab index ceiy() for the
        // start and end target shapes, and -1 means no connection. Each reference writes the
        // target's ceiz() id plus a site value: connection.Top for the start and ajac for the end.
        // Example: aizz 2 writes ceiy()[2].ceiz().
        if (isLine)
        {
            BoundingBox connection = this.Shape.cegp;
            if (connection != null && (connection.aizz != -1 || connection.ajab != -1))
            {
                if (connection.aizz != -1)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301112970));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(this.Shape.ceiy()[connection.aizz].ceiz()));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(connection.Top));
                    writer.WriteFullEndElement();
                }

                if (connection.ajab != -1)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301112992));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(this.Shape.ceiy()[connection.ajab].ceiz()));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301083618), EnumStringConverter.adba(connection.ajac));
                    writer.WriteFullEndElement();
                }
            }
        }

        writer.WriteFullEndElement();
        // Extra empty element inside the properties block, written only when writeAnchor is false.
        if (!this.writeAnchor)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301113007));
            writer.WriteFullEndElement();
        }

        // Closes the properties element opened at the top of this method.
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Builds the single WordArt paragraph from the shape's TextEffect. It writes optional
    /// paragraph properties, then a run whose properties hold size, style flags, baseline,
    /// underline and strike from the text body font, the fill, an optional effect from cejj(), and
    /// font names. The text element follows, and then the run and the paragraph are closed.
    /// </summary>
    private void WriteWordArtParagraph(XmlStreamWriter writer)
    {
        Aspose.Cells.Drawing.TextEffectFormat textEffect = this.Shape.TextEffect;
        writer.WriteSimpleElement(StringTable.xjd(-301128819));
        // Paragraph properties are written only when cepm(cepq()) returns a string, and they hold
        // just that one attribute.
        string text = Aspose.Cells.Drawing.TextEffectFormat.cepm(textEffect.cepq());
        if (text != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301128776));
            writer.WriteEscapedAttribute(StringTable.xjd(-301128780), text);
            writer.WriteFullEndElement();
        }

        writer.WriteSimpleElement(StringTable.xjd(-301113011));
        writer.WriteSimpleElement(StringTable.xjd(-301129552));
        // Font size is multiplied by 100, so a 36-point effect writes 3600.
        writer.WriteEscapedAttribute(StringTable.xjd(-301129556), EnumStringConverter.adba(textEffect.FontSize * 100));
        if (textEffect.FontItalic)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301453147), StringTable.xjd(-301362082));
        }

        if (textEffect.FontBold)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301371544), StringTable.xjd(-301362082));
        }

        // cepo() true adds one fixed attribute.
        if (textEffect.cepo())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129477), StringTable.xjd(-301111621));
        }

        // Baseline attribute from cepp(). Below 1 it is half of size*100*(scale-1). Exactly 1
        // writes a fixed string. Above 1 it is size*100*(scale-1) in full. Each result is
        // truncated to int. Example with size 20: scale 0.5 gives 2000*(-0.5)/2 = -500, and scale
        // 1.5 gives 2000*0.5 = 1000.
        double scale = textEffect.cepp();
        if (scale < 1.0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129488), EnumStringConverter.adba((int)(textEffect.FontSize * 100 * (scale - 1.0) / 2.0)));
        }
        else if (scale == 1.0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129488), StringTable.xjd(-301355666));
        }
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129488), EnumStringConverter.adba((int)(textEffect.FontSize * 100 * (scale - 1.0))));
        }

        // Underline and strike are copied only when the text body font from cera() reports them as
        // modified through cfel. A strike type other than Single or Double writes nothing.
        Aspose.Cells.Font font = this.Shape.TextBody.cera();
        if (font != null)
        {
            if (font.cfel(Aspose.Cells.StyleModifyFlag.FontUnderline))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301285214), EnumStringConverter.FormatUnderline(font.Underline));
            }

            if (font.cfel(Aspose.Cells.StyleModifyFlag.FontStrike))
            {
                if (font.StrikeType == Aspose.Cells.TextStrikeType.Single)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129573));
                }
                else if (font.StrikeType == Aspose.Cells.TextStrikeType.Double)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301242212), StringTable.xjd(-301129589));
                }
            }
        }

        // The fill comes from the shape's cehb when present. Otherwise it comes from
        // TextBody.ceqz().cetu(), but only when cera() returns a font, so a shape with neither
        // writes no fill.
        if (this.Shape.cehb != null)
        {
            ShapeSerializer fillSerializer = new ShapeSerializer(writer, this.Shape.cehb, this.drawingContext);
            fillSerializer.WriteShapeProperties();
        }
        else
        {
            font = this.Shape.TextBody.cera();
            if (font != null)
            {
                ShapeSerializer fontSerializer = new ShapeSerializer(writer, this.Shape.TextBody.ceqz().cetu(), this.drawingContext);
                fontSerializer.WriteShapeProperties();
            }
        }

        // The effect block is written only when rzz() is true. Distance is the length of the
        // offset vector (rzm, rzn) multiplied by EmuPerPoint and truncated. Offsets 3 and 4 give
        // length 5.
        CommentAnchor rotation = this.Shape.cejj();
        if (rotation.rzz())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301111630));
            writer.WriteSimpleElement(StringTable.xjd(-301111648));
            double offsetX = rotation.rzm();
            double offsetY = rotation.rzn();
            double distance = Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
            writer.WriteEscapedAttribute(StringTable.xjd(-301432453), EnumStringConverter.adba((int)(distance * UnitConverter3.EmuPerPoint)));
            text = StringTable.xjd(-301432547);
            // Direction in degrees from the offset vector. atan returns -90 to 90, so quadrants
            // are adjusted: x > 0 with y < 0 adds 360, and x < 0 adds 180, also switching the
            // alignment text when y < 0. x = 0 gives 90 for positive y and -90 otherwise. Example:
            // (-1, -1) gives 45 + 180 = 225.
            double angle = 0.0;
            if (offsetX != 0.0)
            {
                angle = Math.Atan(offsetY / offsetX) / Math.PI * 180.0;
                if (offsetX > 0.0)
                {
                    if (!(offsetY >= 0.0))
                    {
                        angle += 360.0;
                    }
                }
                else if (offsetY >= 0.0)
                {
                    angle += 180.0;
                }
                else
                {
                    text = StringTable.xjd(-301111658);
                    angle += 180.0;
                }
            }
            else if (offsetY > 0.0)
            {
                angle = 90.0;
            }
            else
            {
                angle = -90.0;
            }

            // The angle is multiplied by WorkbookConstants.MillisecondsPerMinute before being
            // truncated to int.
            writer.WriteEscapedAttribute(StringTable.xjd(-301254704), EnumStringConverter.adba((int)(angle * WorkbookConstants.MillisecondsPerMinute)));
            // Horizontal and vertical scale (rzq, rzt) are written only when not 1.0, each
            // multiplied by WorkbookConstants.CellCountLimit.
            double scaleX = rotation.rzq();
            if (scaleX != 1.0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301111667), EnumStringConverter.adba((int)(scaleX * WorkbookConstants.CellCountLimit)));
            }

            double scaleY = rotation.rzt();
            if (scaleY != 1.0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301111676), EnumStringConverter.adba((int)(scaleY * WorkbookConstants.CellCountLimit)));
            }

            // Skew rzr is written as the angle atan(skew) in degrees, multiplied by
            // MillisecondsPerMinute, and only when it is non-zero.
            double skew = rotation.rzr();
            if (skew != 0.0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301111565), EnumStringConverter.adba((int)(Math.Atan(skew) / Math.PI * 180.0 * WorkbookConstants.MillisecondsPerMinute)));
                text = StringTable.xjd(-301111574);
            }

            // The signs of the origin values rzx and rzy choose the alignment text. Each of the
            // nine sign combinations below assigns one StringTable string.
            double originX = rotation.rzx();
            double originY = rotation.rzy();
            if (originX > 0.0)
            {
                if (originY > 0.0)
                {
                    text = StringTable.xjd(-301455098);
                }
                else if (originY == 0.0)
                {
                    text = StringTable.xjd(-301432573);
                }
                else
                {
                    text = StringTable.xjd(-301410845);
                }
            }
            else if (originX == 0.0)
            {
                if (originY > 0.0)
                {
                    text = StringTable.xjd(-301371544);
                }
                else if (originY == 0.0)
                {
                    text = StringTable.xjd(-301432547);
                }
                else
                {
                    text = StringTable.xjd(-301371552);
                }
            }
            else if (originY > 0.0)
            {
                text = StringTable.xjd(-301111574);
            }
            else if (originY == 0.0)
            {
                text = StringTable.xjd(-301432565);
            }
            else
            {
                text = StringTable.xjd(-301111658);
            }

            if (text != string.Empty)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301128780), text);
            }

            // Color child from rzj(), holding a nested child whose value is rzl() multiplied by
            // CellCountLimit. The four closes end the nested child, the color element, the effect
            // element and the effect list.
            writer.WriteSimpleElement(StringTable.xjd(-301111583));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(rotation.rzj()));
            writer.WriteSimpleElement(StringTable.xjd(-301111599));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba((int)(rotation.rzl() * WorkbookConstants.CellCountLimit)));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        // The font name is written into two sibling elements with the same attribute, and only
        // when FontName is set.
        if (textEffect.FontName != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301111613));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129666), textEffect.FontName);
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301111747));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129666), textEffect.FontName);
            writer.WriteFullEndElement();
        }

        // Closes the run properties before the text element, which must follow them inside the
        // run.
        writer.WriteFullEndElement();
        // Text comes from the shape when the effect text is empty, otherwise from the effect text.
        // Each fixed substring is removed before writing.
        if (string.IsNullOrEmpty(textEffect.Text))
        {
            // A null Shape.Text is treated as empty, so the text element is written even when
            // neither source has text.
            writer.WriteElement(StringTable.xjd(-301111766), (this.Shape.Text ?? string.Empty).Replace(StringTable.xjd(-301432539), string.Empty));
        }
        else
        {
            writer.WriteElement(StringTable.xjd(-301111766), textEffect.Text.Replace(StringTable.xjd(-301432539), string.Empty));
        }

        // Closes the run and then the paragraph.
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Text body element named from the prefix. It holds the body properties followed by the single
    /// paragraph.
    /// </summary>
    private void WriteWordArtTextBody(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301112432));
        this.WriteWordArtBodyProperties(writer);
        this.WriteWordArtParagraph(writer);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the body properties: two fixed attributes, explicit insets unless IsAutoMargin, an
    /// autofit child when AutoSize, a preset element with optional guides, and an optional block
    /// built from ShapeTextLayout when aunt() is true.
    /// </summary>
    private void WriteWordArtBodyProperties(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301129056));
        writer.WriteEscapedAttribute(StringTable.xjd(-301111776), StringTable.xjd(-301362082));
        writer.WriteEscapedAttribute(StringTable.xjd(-301305134), StringTable.xjd(-301365065));
        ShapeTextLayout layout = new ShapeTextLayout(this.Shape);
        Aspose.Cells.Drawing.Texts.ShapeTextAlignment textAlignment = this.Shape.TextBody.TextAlignment;
        // The four inset attributes come from cest, cesr, cesu and cess, in that order, each
        // formatted by adba.
        if (!textAlignment.IsAutoMargin)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301129090), EnumStringConverter.adba(textAlignment.cest()));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129109), EnumStringConverter.adba(textAlignment.cesr()));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129120), EnumStringConverter.adba(textAlignment.cesu()));
            writer.WriteEscapedAttribute(StringTable.xjd(-301129123), EnumStringConverter.adba(textAlignment.cess()));
        }

        if (textAlignment.AutoSize)
        {
            writer.WriteElement(StringTable.xjd(-301129142), null);
        }

        writer.WriteSimpleElement(StringTable.xjd(-301111786));
        // A closed PathShape5 geometry takes its preset type from Title2 through
        // DrawingEnumConverter.adam and copies guides from cehq. A closed path of any other class
        // writes the element with no attributes. A shape without a closed path uses AutoShapeType
        // and its stored options.
        if (this.Shape.cegw != null && this.Shape.cegw.IsClosedPath())
        {
            PathShape5 pathShape;
            if ((pathShape = this.Shape.cegw as PathShape5) != null)
            {
                Aspose.Cells.Drawing.AutoShapeType autoShapeType2 = DrawingEnumConverter.adam(pathShape.Title2);
                writer.WriteEscapedAttribute(StringTable.xjd(-301127190), EnumStringConverter.FormatAutoShapeText(autoShapeType2));
                if (this.Shape.cehq != null)
                {
                    Aspose.Cells.Drawing.ShapeGuideCollection guides = this.Shape.cehq.cdre();
                    if (guides != null && guides.Count > 0)
                    {
                        writer.WriteSimpleElement(StringTable.xjd(-301127193));
                        foreach (Aspose.Cells.Drawing.ShapeGuide item in guides)
                        {
                            this.WriteGuide(writer, item);
                        }

                        writer.WriteFullEndElement();
                    }
                }
            }
        }
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301127190), EnumStringConverter.FormatAutoShapeText(this.Shape.AutoShapeType));
            // Guides come from option ids 327 to 336 inclusive, in id order. count is the total
            // from CountOptions, so when it exceeds 1 each written guide gets a 1-based suffix
            // that counts only the ids present. Each value is rescaled as value / 21600 * 100000
            // and truncated, so 10800 becomes 50000. If count is positive but none of these ids
            // exist, the guide container is written empty.
            ShapeOptions options = this.Shape.cekg();
            int count = options?.CountOptions() ?? 0;
            if (count > 0)
            {
                int index = 1;
                writer.WriteSimpleElement(StringTable.xjd(-301127193));
                for (int i = 327; i <= 336; i++)
                {
                    if (!options.HasOptionId(i))
                    {
                        continue;
                    }

                    int value = options.GetOptionById(i);
                    writer.WriteSimpleElement(StringTable.xjd(-301127365));
                    if (count > 1)
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301429018) + NumberFormatter.aped(index));
                    }
                    else
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301429018));
                    }

                    writer.WriteEscapedAttribute(StringTable.xjd(-301127376), StringTable.xjd(-301428996) + EnumStringConverter.adba((int)((double)value / 21600.0 * 100000.0)));
                    writer.WriteFullEndElement();
                    index++;
                }

                writer.WriteFullEndElement();
            }
        }

        writer.WriteFullEndElement();
        // The first preset text defaults to one StringTable string and changes only for some sign
        // combinations of auoi, auoj and auok. Examples: all three positive selects another
        // string, and x and y both zero selects a third.
        if (layout.aunt())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301111685));
            writer.WriteSimpleElement(StringTable.xjd(-301111701));
            string text = StringTable.xjd(-301111708);
            double rotationX = layout.auoi();
            double rotationY = layout.auoj();
            double rotationZ = layout.auok();
            if (rotationX > 0.0)
            {
                if (rotationY > 0.0)
                {
                    if (rotationZ > 0.0)
                    {
                        text = StringTable.xjd(-301111741);
                    }
                }
                else if (rotationY == 0.0)
                {
                    text = StringTable.xjd(-301111708);
                }
            }
            else if (rotationX == 0.0)
            {
                if (!(rotationY > 0.0) && rotationY == 0.0)
                {
                    text = StringTable.xjd(-301111392);
                }
            }
            else if (!(rotationY > 0.0) && rotationY != 0.0)
            {
                if (rotationZ > 0.0)
                {
                    text = StringTable.xjd(-301111421);
                }
                else
                {
                    text = StringTable.xjd(-301111316);
                }
            }

            writer.WriteEscapedAttribute(StringTable.xjd(-301127190), text);
            // The rotation child is written only when auny or aunx is non-zero. A positive auny
            // becomes 360 minus itself and a negative aunx gets 360 added. Both are then
            // multiplied by MillisecondsPerMinute, so auny 30 becomes 330 and aunx -45 becomes 315
            // before scaling.
            if (layout.auny() != 0.0 || layout.aunx() != 0.0)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301111351));
                double latitude = layout.auny();
                if (latitude > 0.0)
                {
                    latitude = 360.0 - latitude;
                }

                writer.WriteEscapedAttribute(StringTable.xjd(-301111355), EnumStringConverter.adba((int)(latitude * WorkbookConstants.MillisecondsPerMinute)));
                double longitude = layout.aunx();
                if (longitude < 0.0)
                {
                    longitude += 360.0;
                }

                writer.WriteEscapedAttribute(StringTable.xjd(-301111501), EnumStringConverter.adba((int)(longitude * WorkbookConstants.MillisecondsPerMinute)));
                writer.WriteEscapedAttribute(StringTable.xjd(-301111511), StringTable.xjd(-301355666));
                writer.WriteFullEndElement();
            }

            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301111513));
            // aupc() false switches this attribute to the other StringTable string.
            string text2 = StringTable.xjd(-301111530);
            if (!layout.aupc())
            {
                text2 = StringTable.xjd(-301111429);
            }

            writer.WriteEscapedAttribute(StringTable.xjd(-301111441), text2);
            // The direction text comes from the signs of auoq and auor. The default string is kept
            // except when both are positive, or when x is zero and y is positive or negative,
            // which each pick a different string.
            text = StringTable.xjd(-301371552);
            int lightX = layout.auoq();
            int lightY = layout.auor();
            if (lightX > 0)
            {
                if (lightY > 0)
                {
                    text = StringTable.xjd(-301371544);
                }
            }
            else if (lightX == 0)
            {
                if (lightY > 0)
                {
                    text = StringTable.xjd(-301432565);
                }
                else if (lightY != 0)
                {
                    text = StringTable.xjd(-301432573);
                }
            }

            writer.WriteEscapedAttribute(StringTable.xjd(-301254704), text);
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301111451));
            // Value is aunq() multiplied by EmuPerPoint, truncated to int, minus 27000. The second
            // attribute is one of two strings chosen by aunu().
            writer.WriteEscapedAttribute(StringTable.xjd(-301111472), EnumStringConverter.adba((int)(layout.aunq() * UnitConverter3.EmuPerPoint) - 27000));
            writer.WriteEscapedAttribute(StringTable.xjd(-301111481), layout.aunu() ? StringTable.xjd(-301112166) : StringTable.xjd(-301112140));
            // The color child is written only when auns() is not Color.Empty.
            System.Drawing.Color color = layout.auns();
            if (!color.IsEmpty)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301112184));
                writer.WriteSimpleElement(StringTable.xjd(-301111583));
                writer.WriteEscapedAttribute(StringTable.xjd(-301377566), EnumStringConverter.adba(color));
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Picture element: attributes, non-visual properties with picture names, the image fill, then
    /// shape properties. Because WriteShapeLocks gets isPicture true, Crop locks and the
    /// linked-picture extension can appear.
    /// </summary>
    private void WritePicture(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301112077));
        this.WriteShapeAttributes(writer);
        this.WriteShapeLocks(writer, false, false, true);
        this.WriteBlipFill(writer);
        this.WriteShapeStart(writer);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the image fill. It opens an inner element carrying the bhsg and bhsi ids, color
    /// adjustments from FormatPicture, and an extension list for SVG or alternate images. After
    /// closing it, it writes the crop rectangle and, unless cekh() is true, a fixed pair of nested
    /// empty elements.
    /// </summary>
    private void WriteBlipFill(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301112088));
        writer.WriteSimpleElement(StringTable.xjd(-301112104));
        // flag marks a Picture whose ceeg() is Svg and whose cdzb is -1. Its bhsg id then moves
        // from the inner element's attribute into the second extension below, and the extension
        // list is forced.
        bool flag = false;
        if (this.Context.bhsb != null && this.Context.bhsb.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
        {
            Aspose.Cells.Drawing.MsoFormatPicture formatPicture2 = this.Context.bhsb.FormatPicture;
            if (((Aspose.Cells.Drawing.Picture)this.Context.bhsb).ceeg() == Aspose.Cells.Drawing.ImageType.Svg && formatPicture2.cdzb == -1)
            {
                flag = true;
            }
        }

        if (this.Context.bhsg != null && !flag)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301112117), this.Context.bhsg);
        }

        if (this.Context.bhsi != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301112123), this.Context.bhsi);
        }

        Aspose.Cells.Drawing.MsoFormatPicture formatPicture = this.Context.bhsb.FormatPicture;
        // The element and attribute are written only when cdyx is not 100000.
        if (formatPicture.cdyx != 100000)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301112272));
            if (formatPicture.cdyx != 100000)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112284), EnumStringConverter.adba(formatPicture.cdyx));
            }

            writer.WriteFullEndElement();
        }

        if (formatPicture.cdyy != null)
        {
            this.WriteColorChange(writer);
        }

        // cdzk() and Contrast are each divided by 100 and multiplied by CellCountLimit, and each
        // is written only when non-zero. The element appears only when at least one of them is.
        if (formatPicture.cdzk() != 0.0 || formatPicture.Contrast != 0.0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301112302));
            if (formatPicture.cdzk() != 0.0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112306), EnumStringConverter.adba((int)(formatPicture.cdzk() / 100.0 * WorkbookConstants.CellCountLimit)));
            }

            if (formatPicture.Contrast != 0.0)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301112199), EnumStringConverter.adba((int)(formatPicture.Contrast / 100.0 * WorkbookConstants.CellCountLimit)));
            }

            writer.WriteFullEndElement();
        }

        // IsGray adds a fixed raw string.
        if (formatPicture.IsGray)
        {
            writer.WriteRawString(StringTable.xjd(-301112214));
        }

        if (formatPicture.cdze != null)
        {
            this.WriteDuotone(writer, formatPicture);
        }

        // Each cdyz entry is cast to string and written raw, in order.
        if (formatPicture.cdyz != null)
        {
            for (int i = 0; i < this.Context.bhsb.FormatPicture.cdyz.Count; i++)
            {
                writer.WriteRawString((string)this.Context.bhsb.FormatPicture.cdyz[i]);
            }
        }

        // The extension list appears when cdzm() or the SVG flag holds. The first extension needs
        // cdza or the flag and takes its value from caor.bpqd(). The second needs cdzb other than
        // -1, the flag, or bhsj. Its id is bhsj when set, else bhsg for SVG, else imageIds[cdzb +
        // 1]. Example: cdzb 0 reads imageIds[1].
        if (formatPicture.cdzm() || flag)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301112870));
            if (formatPicture.cdza != null || flag)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301137520));
                writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301112225));
                writer.WriteSimpleElement(StringTable.xjd(-301111894));
                writer.WriteEscapedAttribute(StringTable.xjd(-301110923), this.Workbook.context.caor.bpqd());
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }

            if (!(formatPicture.cdzb == -1) || flag || this.Context.bhsj != null)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301137520));
                writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301111908));
                writer.WriteSimpleElement(StringTable.xjd(-301111825));
                writer.WriteEscapedAttribute(StringTable.xjd(-301111844), StringTable.xjd(-301111869));
                if (this.Context.bhsj != null)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301112123), this.Context.bhsj);
                }
                else
                {
                    string imageId;
                    if (flag)
                    {
                        imageId = this.Context.bhsg;
                    }
                    else
                    {
                        object obj = this.Workbook.imageIds[formatPicture.cdzb + 1];
                        imageId = (string)obj;
                    }

                    writer.WriteEscapedAttribute(StringTable.xjd(-301112117), imageId);
                }

                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }

            // The image effect is written only when cdzd exists and its aerd() is true.
            if (formatPicture.cdzd != null && formatPicture.cdzd.aerd())
            {
                this.WriteImageEffect(writer, formatPicture.cdzd);
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
        // The crop rectangle and the optional pair are written after the inner element closes but
        // still inside the fill element.
        this.WriteSourceRect(writer);
        if (!this.Shape.cekh())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301112061));
            writer.WriteSimpleElement(StringTable.xjd(-301111949));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one extension holding a nested image element whose id is imageIds[aeqx + 1]. It adds
    /// an effect child for aeqy when not 100000, one for aeqz and aera when either is non-zero, and
    /// one for aerb when not 6500. Any raw strings in aerc follow. It uses WriteAttributeValue
    /// rather than WriteEscapedAttribute.
    /// </summary>
    private void WriteImageEffect(XmlStreamWriter writer, ColorEffectInfo effect)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteAttributeValue(StringTable.xjd(-301081109), StringTable.xjd(-301111966));
        writer.WriteSimpleElement(StringTable.xjd(-301106499));
        writer.WriteSimpleElement(StringTable.xjd(-301106526));
        int index = effect.aeqx + 1;
        string str = (string)this.Workbook.imageIds[index];
        writer.WriteAttributeValue(StringTable.xjd(-301112117), str);
        if (effect.aeqy != 100000)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301106537));
            writer.WriteSimpleElement(StringTable.xjd(-301106437));
            writer.WriteAttributeValue(StringTable.xjd(-301106450), NumberFormatter.aped(effect.aeqy));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        if (effect.aeqz != 0 || effect.aera != 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301106537));
            writer.WriteSimpleElement(StringTable.xjd(-301106460));
            writer.WriteAttributeValue(StringTable.xjd(-301112306), NumberFormatter.aped(effect.aeqz));
            writer.WriteAttributeValue(StringTable.xjd(-301112199), NumberFormatter.aped(effect.aera));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        if (effect.aerb != 6500)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301106537));
            writer.WriteSimpleElement(StringTable.xjd(-301106489));
            writer.WriteAttributeValue(StringTable.xjd(-301106644), NumberFormatter.aped(effect.aerb));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        if (effect.aerc != null)
        {
            foreach (string item in effect.aerc)
            {
                writer.WriteRawString(item);
            }
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes up to two colors, from cdze[0] and cdze[1], inside one element and skips null
    /// entries. Indexes 0 and 1 are both read, so cdze needs at least two slots. Colors resolve
    /// through Workbook.sheetRef.pqg rather than Context.bhsn.camw.
    /// </summary>
    private void WriteDuotone(XmlStreamWriter writer, Aspose.Cells.Drawing.MsoFormatPicture picture)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301106660));
        if (picture.cdze[0] != null)
        {
            ShapeSerializer.WriteColorWithTint(writer, picture.cdze[0], -1, this.Workbook.sheetRef.pqg);
        }

        if (picture.cdze[1] != null)
        {
            ShapeSerializer.WriteColorWithTint(writer, picture.cdze[1], -1, this.Workbook.sheetRef.pqg);
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the transform: rotation and flips as attributes, an offset child and an extent child,
    /// and child offset and extent for groups. Chart, SmartArt, web extension and custom XML shapes
    /// name the element with this.prefix. Other types use a fixed name when elementPrefix is null,
    /// and elementPrefix plus the name otherwise. Flip flags come from cejb().rum().
    /// </summary>
    [BoolFlag(true)]
    private void WriteTransform(XmlStreamWriter writer, string elementPrefix)
    {
        bool flipVertical = this.Shape.cejb().rum().bzjm();
        bool flipHorizontal = this.Shape.cejb().rum().bzjo();
        switch (this.Shape.MsoDrawingType)
        {
        case Aspose.Cells.Drawing.MsoDrawingType.Chart:
        case Aspose.Cells.Drawing.MsoDrawingType.SmartArt:
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106676));
            break;
        case Aspose.Cells.Drawing.MsoDrawingType.WebExtension:
        case Aspose.Cells.Drawing.MsoDrawingType.CustomXml:
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106676));
            break;
        default:
            writer.WriteSimpleElement((elementPrefix == null) ? (StringTable.xjd(-301106568)) : (elementPrefix + StringTable.xjd(-301106676)));
            break;
        }

        // Rotation in degrees multiplied by 60000 and truncated, so 45.5 degrees writes 2730000.
        // Zero is left out.
        if (this.Shape.RotationAngle != 0.0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301128985), EnumStringConverter.adba((int)(this.Shape.RotationAngle * 60000.0)));
        }

        if (flipHorizontal)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301106581), StringTable.xjd(-301362082));
        }

        if (flipVertical)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301106585), StringTable.xjd(-301362082));
        }

        // Vertical values use this fresh DPI and horizontal ones use the DPI cached at
        // construction.
        int localDpi = UnitConverter3.GetDpi();
        long offsetX = 0L;
        long offsetY = 0L;
        long extentX = 0L;
        long extentY = 0L;
        // Grouped shapes take offset and extent from cejb().rul(), cast to long with no unit
        // conversion.
        if (this.Shape.IsInGroup)
        {
            DrawingObjectPosition groupPosition = this.Shape.cejb().rul();
            offsetX = (long)groupPosition.GetLeft();
            offsetY = (long)groupPosition.GetTop();
            extentX = (long)groupPosition.GetWidth();
            extentY = (long)groupPosition.GetHeight();
        }
        else
        {
            // For free and avlon, the offset is the ceit() fraction (value / 4000, capped at 1)
            // times the chart object size from bhsl, truncated to int and then converted. Example:
            // ceit()[0] of 1000 on a chart 400 wide gives 0.25 * 400 = 100 before conversion.
            if (this.Context.bhsf == ShapeKind2.free || this.Context.bhsf == ShapeKind2.avlon)
            {
                double[] array = this.Shape.ceit();
                double ratioX = Math.Min(1.0, array[0] / 4000.0);
                double ratioY = Math.Min(1.0, array[1] / 4000.0);
                offsetX = UnitConverter3.ToEmuFromScale((double)(int)(ratioX * this.Context.bhsl.ChartObject.Width), this.dpi);
                offsetY = UnitConverter3.ToEmuFromScale((double)(int)(ratioY * this.Context.bhsl.ChartObject.Height), localDpi);
            }
            else if (this.Shape is Model3DShape)
            {
                DrawingObjectPosition modelPosition = this.Shape.cejb().rul();
                offsetX = modelPosition.GetLeftRounded();
                offsetY = modelPosition.GetTopRounded();
            }
            else
            {
                offsetX = UnitConverter3.ToEmuFromScale((double)this.Shape.LeftToCorner, this.dpi);
                offsetY = UnitConverter3.ToEmuFromScale((double)this.Shape.TopToCorner, localDpi);
            }

            // Every non-grouped case converts Width and Height and raises negative results to
            // zero.
            extentX = UnitConverter3.ToEmuFromScale((double)this.Shape.Width, this.dpi);
            if (extentX < 0)
            {
                extentX = 0L;
            }

            extentY = UnitConverter3.ToEmuFromScale((double)this.Shape.Height, localDpi);
            if (extentY < 0)
            {
                extentY = 0L;
            }
        }

        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), NumberFormatter.aped(offsetX));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), NumberFormatter.aped(offsetY));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), NumberFormatter.aped(extentX));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), NumberFormatter.aped(extentY));
        writer.WriteFullEndElement();
        // Groups also write a child offset element and a child extent element, filled from the
        // cdsv() bounds.
        if (this.Shape.IsGroup)
        {
            Bounds bounds = ((Aspose.Cells.Drawing.GroupShape)this.Shape).cdsv();
            writer.WriteSimpleElement(StringTable.xjd(-301106605));
            writer.WriteEscapedAttribute(StringTable.xjd(-301208323), NumberFormatter.aped((long)bounds.minX));
            writer.WriteEscapedAttribute(StringTable.xjd(-301255337), NumberFormatter.aped((long)bounds.maxX));
            writer.WriteFullEndElement();
            writer.WriteSimpleElement(StringTable.xjd(-301106611));
            writer.WriteEscapedAttribute(StringTable.xjd(-301136309), NumberFormatter.aped((long)bounds.minY));
            writer.WriteEscapedAttribute(StringTable.xjd(-301408356), NumberFormatter.aped((long)bounds.maxY));
            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes an arc only when there are exactly three points. The four attributes are the ceme and
    /// cemf bmyi strings of points[1] and points[2]. Points[0] is not written, and any other count
    /// writes nothing.
    /// </summary>
    private void WriteArcTo(XmlStreamWriter writer, Aspose.Cells.Drawing.ShapePathPointCollection points)
    {
        if (points.Count == 3)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301106241));
            Aspose.Cells.Drawing.ShapePathPoint shapePathPoint = points[1];
            writer.WriteEscapedAttribute(StringTable.xjd(-301106263), shapePathPoint.ceme.bmyi);
            writer.WriteEscapedAttribute(StringTable.xjd(-301106272), shapePathPoint.cemf.bmyi);
            Aspose.Cells.Drawing.ShapePathPoint shapePathPoint2 = points[2];
            writer.WriteEscapedAttribute(StringTable.xjd(-301106273), shapePathPoint2.ceme.bmyi);
            writer.WriteEscapedAttribute(StringTable.xjd(-301106293), shapePathPoint2.cemf.bmyi);
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Point element whose x and y are the ready-made bmyi strings of ceme and cemf.
    /// </summary>
    private void WritePoint(XmlStreamWriter writer, Aspose.Cells.Drawing.ShapePathPoint point)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301106297));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), point.ceme.bmyi);
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), point.cemf.bmyi);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes either a custom geometry or a preset one. cekf() decides, except for the
    /// Excel97To2003 save format, where cehq.agzu() decides and a null cehq means preset.
    /// </summary>
    [BoolFlag(true)]
    private void WriteGeometry(XmlStreamWriter writer)
    {
        bool flag = this.Shape.cekf();
        if (this.Workbook.context.caoi.SaveFormat == Aspose.Cells.SaveFormat.Excel97To2003)
        {
            flag = this.Shape.cehq != null && this.Shape.cehq.agzu();
        }

        if (flag)
        {
            // Custom branch: guides from cdre() when non-null (even if empty), a second guide list
            // from cdjq() when non-empty, an optional raw string from cdjo(), then the path list.
            Aspose.Cells.Drawing.CustomGeometry customGeometry = (Aspose.Cells.Drawing.CustomGeometry)this.Shape.Geometry;
            writer.WriteSimpleElement(StringTable.xjd(-301106180));
            Aspose.Cells.Drawing.ShapeGuideCollection shapeGuideCollection = null;
            if (customGeometry != null)
            {
                shapeGuideCollection = customGeometry.cdre();
            }

            if (shapeGuideCollection != null)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301127193));
                foreach (Aspose.Cells.Drawing.ShapeGuide item in shapeGuideCollection)
                {
                    this.WriteGuide(writer, item);
                }

                writer.WriteFullEndElement();
            }

            Aspose.Cells.Drawing.ShapeGuideCollection guideList = customGeometry.cdjq();
            if (guideList != null && guideList.Count > 0)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301106205));
                for (int i = 0; i < guideList.Count; i++)
                {
                    Aspose.Cells.Drawing.ShapeGuide shapeGuide = guideList[i];
                    writer.WriteSimpleElement(StringTable.xjd(-301127365));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301357850), shapeGuide.cdib());
                    writer.WriteEscapedAttribute(StringTable.xjd(-301127376), shapeGuide.cdic());
                    writer.WriteFullEndElement();
                }

                writer.WriteFullEndElement();
            }

            if (customGeometry.cdjo() != null)
            {
                writer.WriteRawString(customGeometry.cdjo());
            }

            writer.WriteSimpleElement(StringTable.xjd(-301106211));
            Aspose.Cells.Drawing.ShapePathCollection paths = customGeometry.Paths;
            // paths.cemc() is called before the paths are read.
            paths.cemc();
            for (int j = 0; j < paths.Count; j++)
            {
                Aspose.Cells.Drawing.ShapePath shapePath = paths[j];
                writer.WriteSimpleElement(StringTable.xjd(-301106227));
                // For each path: celo adds one attribute, a fill mode other than Normal adds its
                // code from AlignmentCode.leq, and celq false adds another. Width and height come
                // from celr and cels.
                if (shapePath.celo)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301106376), StringTable.xjd(-301362082));
                }

                if (shapePath.celp != PathFillMode.Normal)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301252996), AlignmentCode.leq(shapePath.celp));
                }

                if (!shapePath.celq)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301286145), StringTable.xjd(-301355666));
                }

                writer.WriteEscapedAttribute(StringTable.xjd(-301377944), NumberFormatter.aped(shapePath.celr));
                writer.WriteEscapedAttribute(StringTable.xjd(-301377936), NumberFormatter.aped(shapePath.cels));
                for (int k = 0; k < shapePath.PathSegments.Count; k++)
                {
                    Aspose.Cells.Drawing.ShapeSegmentPath shapeSegmentPath = shapePath.PathSegments[k];
                    // Segment types map to child elements. MoveTo writes Points[0], LineTo writes
                    // Points[1], and cubic writes Points[1] to Points[3]. ArcTo goes to
                    // WriteArcTo. Close breaks out of the switch to write an empty close element.
                    // End, Escape and unlisted types write nothing.
                    switch (shapeSegmentPath.Type)
                    {
                    case Aspose.Cells.Drawing.ShapePathType.End:
                    case Aspose.Cells.Drawing.ShapePathType.Escape:
                        continue;
                    case Aspose.Cells.Drawing.ShapePathType.MoveTo:
                        writer.WriteSimpleElement(StringTable.xjd(-301106386));
                        this.WritePoint(writer, shapeSegmentPath.Points[0]);
                        writer.WriteFullEndElement();
                        continue;
                    case Aspose.Cells.Drawing.ShapePathType.LineTo:
                        writer.WriteSimpleElement(StringTable.xjd(-301106401));
                        this.WritePoint(writer, shapeSegmentPath.Points[1]);
                        writer.WriteFullEndElement();
                        continue;
                    case Aspose.Cells.Drawing.ShapePathType.CubicBezierCurveTo:
                        writer.WriteSimpleElement(StringTable.xjd(-301106422));
                        this.WritePoint(writer, shapeSegmentPath.Points[1]);
                        this.WritePoint(writer, shapeSegmentPath.Points[2]);
                        this.WritePoint(writer, shapeSegmentPath.Points[3]);
                        writer.WriteFullEndElement();
                        continue;
                    case Aspose.Cells.Drawing.ShapePathType.ArcTo:
                        this.WriteArcTo(writer, shapeSegmentPath.Points);
                        continue;
                    case Aspose.Cells.Drawing.ShapePathType.Close:
                        break;
                    default:
                        continue;
                    }

                    writer.WriteSimpleElement(StringTable.xjd(-301106305));
                    writer.WriteFullEndElement();
                }

                writer.WriteFullEndElement();
            }

            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
            return;
        }

        // Preset branch: the name comes from AutoShapeType through GetAutoShapeName. Guides come
        // from ceke().cdre() and, unlike the custom branch, are written only when the collection
        // is non-empty.
        writer.WriteSimpleElement(StringTable.xjd(-301127173));
        string shapeName = EnumStringConverter.GetAutoShapeName(this.Shape.AutoShapeType);
        writer.WriteEscapedAttribute(StringTable.xjd(-301127190), shapeName);
        Aspose.Cells.Drawing.Geometry geometry = this.Shape.ceke();
        Aspose.Cells.Drawing.ShapeGuideCollection shapeGuideCollection2 = null;
        if (geometry != null)
        {
            shapeGuideCollection2 = geometry.cdre();
        }

        if (geometry != null && shapeGuideCollection2 != null && shapeGuideCollection2.Count > 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301127193));
            foreach (Aspose.Cells.Drawing.ShapeGuide item2 in shapeGuideCollection2)
            {
                this.WriteGuide(writer, item2);
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a guide only when both cdib() and cdic() are non-null. Either being null skips it
    /// with no output.
    /// </summary>
    [BoolFlag(true)]
    private void WriteGuide(XmlStreamWriter writer, Aspose.Cells.Drawing.ShapeGuide guide)
    {
        if (guide.cdib() != null && guide.cdic() != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301127365));
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), guide.cdib());
            writer.WriteEscapedAttribute(StringTable.xjd(-301127376), guide.cdic());
            writer.WriteFullEndElement();
        }
    }

    /// <summary>
    /// Opens the shape-properties element, with a separate name for groups, and adds cehs as an
    /// attribute when set. It then writes the transform, the geometry (except for groups) and the
    /// cehb format through ShapeSerializer.WriteShape, and closes the element. Auto shapes,
    /// pictures and groups share it.
    /// </summary>
    [BoolFlag(true)]
    internal void WriteShapeStart(XmlStreamWriter writer)
    {
        if (this.Shape.IsGroup)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106327));
        }
        else
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106342));
        }

        if (this.Shape.cehs != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301106346), this.Shape.cehs);
        }

        this.WriteTransform(writer, null);
        if (!this.Shape.IsGroup)
        {
            this.WriteGeometry(writer);
        }

        ShapeFormat format = this.Shape.cehb;
        if (format != null)
        {
            ShapeSerializer serializer = new ShapeSerializer(writer, format, this.drawingContext);
            serializer.WriteShape();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Same outline as WriteShapeStart, but writes a fixed preset geometry name and an extra empty
    /// element instead of real geometry and format. The geometry element is opened with
    /// WriteStartElement and a null namespace.
    /// </summary>
    private void WriteWordArtShapeProperties(XmlStreamWriter writer)
    {
        if (this.Shape.IsGroup)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106327));
        }
        else
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301106342));
        }

        this.WriteTransform(writer, null);
        writer.WriteStartElement(StringTable.xjd(-301127173), null);
        writer.WriteEscapedAttribute(StringTable.xjd(-301127190), StringTable.xjd(-301286114));
        writer.WriteFullEndElement();
        writer.WriteElement(StringTable.xjd(-301129507), null);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes FormatPicture.cdyy as two child colors, bcfa then bcfb, each resolved through
    /// Context.bhsn.camw.
    /// </summary>
    [BoolFlag(true)]
    private void WriteColorChange(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301106367));
        writer.WriteSimpleElement(StringTable.xjd(-301107017));
        ShapeSerializer.WriteColorWithTint(writer, this.Context.bhsb.FormatPicture.cdyy.bcfa, -1, this.Context.bhsn.camw);
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301107033));
        ShapeSerializer.WriteColorWithTint(writer, this.Context.bhsb.FormatPicture.cdyy.bcfb, -1, this.Context.bhsn.camw);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the crops as fractions multiplied by 100000 and truncated, in left, top, right,
    /// bottom order, so LeftCrop 0.25 writes 25000. Nothing is written when all four are zero.
    /// </summary>
    [BoolFlag(true)]
    private void WriteSourceRect(XmlStreamWriter writer)
    {
        Aspose.Cells.Drawing.MsoFormatPicture formatPicture = this.Shape.FormatPicture;
        double topCrop = formatPicture.TopCrop;
        double bottomCrop = formatPicture.BottomCrop;
        double leftCrop = formatPicture.LeftCrop;
        double rightCrop = formatPicture.RightCrop;
        if (topCrop == 0.0 && bottomCrop == 0.0 && leftCrop == 0.0 && rightCrop == 0.0)
        {
            return;
        }

        writer.WriteSimpleElement(StringTable.xjd(-301107055));
        writer.WriteEscapedAttribute(StringTable.xjd(-301432565), EnumStringConverter.adba((int)(leftCrop * 100000.0)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301371552), EnumStringConverter.adba((int)(topCrop * 100000.0)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301432573), EnumStringConverter.adba((int)(rightCrop * 100000.0)));
        writer.WriteEscapedAttribute(StringTable.xjd(-301371544), EnumStringConverter.adba((int)(bottomCrop * 100000.0)));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a 3-D model. An outer wrapper holds a frame with non-visual properties written
    /// inline, a fixed transform, and graphic data that carries the model's transform, geometry,
    /// format and nine optional raw parts. A second part follows with an auto shape and a picture,
    /// both built from algy().
    /// </summary>
    private void WriteModel3D(XmlStreamWriter writer)
    {
        Model3DShape model3DShape = (Model3DShape)this.Shape;
        writer.WriteSimpleElement(StringTable.xjd(-301080756));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
        writer.WriteSimpleElement(StringTable.xjd(-301081383));
        writer.WriteEscapedAttribute(StringTable.xjd(-301107071), this.Workbook.context.caor.abjq());
        writer.WriteEscapedAttribute(StringTable.xjd(-301081399), StringTable.xjd(-301106960));
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
        this.WriteShapeAttributes(writer);
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301136318));
        // The id and name element is written inline rather than through WriteCommonProperties, and
        // the raw algx string is placed inside it.
        int shapeId = this.Shape.ceiz();
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(shapeId));
        if (!string.IsNullOrEmpty(this.Shape.Name))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), this.Shape.Name);
        }

        if (!string.IsNullOrEmpty(model3DShape.algx))
        {
            writer.WriteRawString(model3DShape.algx);
        }

        writer.WriteFullEndElement();
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301109583));
        // Only the AspectRatio lock is checked here.
        if (this.Shape.ceio())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301106963));
            if (this.Shape.GetLockedProperty(Aspose.Cells.Drawing.ShapeLockType.AspectRatio))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301113221), StringTable.xjd(-301362082));
            }

            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301109424));
        writer.WriteSimpleElement(StringTable.xjd(-301136289));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), StringTable.xjd(-301355666));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), StringTable.xjd(-301355666));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301082365));
        writer.WriteSimpleElement(StringTable.xjd(-301106997));
        writer.WriteEscapedAttribute(StringTable.xjd(-301104747), this.Workbook.context.caor.abjk());
        // imageIds is indexed by alhe() directly, while WriteBlipFill indexes with cdzb + 1.
        writer.WriteEscapedAttribute(StringTable.xjd(-301112117), (string)this.Workbook.imageIds[model3DShape.alhe()]);
        writer.WriteSimpleElement(StringTable.xjd(-301107144));
        this.WriteTransform(writer, null);
        this.WriteGeometry(writer);
        ShapeFormat format = this.Shape.cehb;
        if (format != null)
        {
            ShapeSerializer serializer = new ShapeSerializer(writer, format, this.drawingContext);
            serializer.WriteShape();
        }

        writer.WriteFullEndElement();
        // The nine raw parts algl to algt are written in this fixed order, each only when
        // non-null.
        if (model3DShape.algl != null)
        {
            writer.WriteRawString(model3DShape.algl);
        }

        if (model3DShape.algm != null)
        {
            writer.WriteRawString(model3DShape.algm);
        }

        if (model3DShape.algn != null)
        {
            writer.WriteRawString(model3DShape.algn);
        }

        if (model3DShape.algo != null)
        {
            writer.WriteRawString(model3DShape.algo);
        }

        if (model3DShape.algp != null)
        {
            writer.WriteRawString(model3DShape.algp);
        }

        if (model3DShape.algq != null)
        {
            writer.WriteRawString(model3DShape.algq);
        }

        if (model3DShape.algr != null)
        {
            writer.WriteRawString(model3DShape.algr);
        }

        if (model3DShape.algs != null)
        {
            writer.WriteRawString(model3DShape.algs);
        }

        if (model3DShape.algt != null)
        {
            writer.WriteRawString(model3DShape.algt);
        }

        // These five closes end the data element, the graphic data, its wrapper, the frame and the
        // inner wrapper.
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // The auto shape in the second part borrows algy()'s cehb format. The shape's own cehb is
        // swapped in, and it is put back right after WriteAutoShape returns.
        ShapeFormat savedFormat = this.Shape.cehb;
        this.Shape.cehb = model3DShape.algy().cehb;
        writer.WriteSimpleElement(StringTable.xjd(-301081497));
        this.WriteAutoShape(writer);
        this.Shape.cehb = savedFormat;
        // The picture is written by a separate ShapeWriter over algy(), with its own context,
        // prefix and anchor kind.
        ShapeWriter pictureWriter = new ShapeWriter(new ShapeContext(this.Workbook, model3DShape.algy(), model3DShape.algy().cekd()), true);
        pictureWriter.WritePicture(writer);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// True only for a chart shape on a chart sheet when it is the very ChartObject held by
    /// ciyl[0], compared by reference.
    /// </summary>
    private bool IsFirstChartOfChartSheet()
    {
        if (this.Shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Chart && this.Shape.Worksheet.Type == Aspose.Cells.SheetType.Chart && this.Shape == this.Shape.Worksheet.ciyl[0].ChartObject)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the id and name element. Its name is a custom one when customName is given (every
    /// call here passes null), else prefix plus a fixed name. The id is ceiz(), raised from 0 to 1
    /// for the first chart of a chart sheet, which also gets a fixed name when unnamed. Title,
    /// hidden flag, hyperlink and extensions follow, and the element is closed. Virtual.
    /// </summary>
    internal virtual void WriteCommonProperties(XmlStreamWriter writer, string customName, bool includeLink, bool isPicture)
    {
        if (customName != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301107160));
            writer.WriteEscapedAttribute(StringTable.xjd(-301107170), customName);
        }
        else
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301136318));
        }

        bool flag = this.IsFirstChartOfChartSheet();
        int num = this.Shape.ceiz();
        if (num == 0 && flag)
        {
            num = 1;
        }

        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(num));
        string name = this.Shape.Name;
        if (!string.IsNullOrEmpty(name))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), name);
        }
        else if (flag)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), StringTable.xjd(-301107188));
        }

        string alternativeText = this.Shape.AlternativeText;
        if (!string.IsNullOrEmpty(alternativeText))
        {
            // Alternative text is written with OOXML mode off, and the earlier mode is restored
            // afterwards.
            bool ooxmlMode = writer.GetOoxmlMode();
            writer.SetOoxmlMode(false);
            writer.WriteEscapedAttribute(StringTable.xjd(-301107073), alternativeText);
            writer.SetOoxmlMode(ooxmlMode);
        }

        string title = this.Shape.Title;
        if (!string.IsNullOrEmpty(title))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301426609), title);
        }

        // The hidden flag is written for IsHidden. It is also written when bhse is set and
        // includeLink is true, unless the shape is a Picture without cehp.
        if (this.Shape.IsHidden)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301208464), StringTable.xjd(-301362082));
        }
        else if (this.Context.bhse != null & includeLink && (this.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Picture || this.Shape.cehp != null))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301208464), StringTable.xjd(-301362082));
        }

        // bhsk supplies the hyperlink id. Shape.Hyperlink is then read for its ScreenTip, so it
        // must be non-null whenever bhsk is set.
        if (this.Context.bhsk != null)
        {
            Aspose.Cells.Hyperlink hyperlink = this.Shape.Hyperlink;
            writer.WriteSimpleElement(StringTable.xjd(-301107093));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105037), this.Context.bhsk);
            if (!string.IsNullOrEmpty(hyperlink.ScreenTip))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301107112), hyperlink.ScreenTip);
            }

            writer.WriteFullEndElement();
        }

        this.WriteNvExtensions(writer, includeLink, isPicture);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the extension list. It holds an optional linked-object extension (needs bhse and
    /// includeLink, and is skipped for pictures with ceho, which WriteShapeLocks covers). Then
    /// comes an id extension with ceht encoded by Base64Helper2.bvvb, which is written in every
    /// case, and one more extension when cehv is set.
    /// </summary>
    private void WriteNvExtensions(XmlStreamWriter writer, bool includeLink, bool isPicture)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301112870));
        if (this.Context.bhse != null & includeLink)
        {
            if (!isPicture || this.Shape.ceho == null)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301137520));
                writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301107126));
                writer.WriteSimpleElement(StringTable.xjd(-301106779));
                // The value is azfa, or azez when azfa is null.
                writer.WriteEscapedAttribute(StringTable.xjd(-301112967), (this.Context.bhse.azfa == null) ? (this.Context.bhse.azez) : (this.Context.bhse.azfa));
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }
        }

        writer.WriteSimpleElement(StringTable.xjd(-301137520));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301106807));
        writer.WriteSimpleElement(StringTable.xjd(-301106716));
        writer.WriteEscapedAttribute(StringTable.xjd(-301106737), StringTable.xjd(-301106881));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), Base64Helper2.bvvb(this.Context.bhsb.ceht));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        if (this.Context.bhsb.cehv)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301137520));
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301106821));
            writer.WriteSimpleElement(StringTable.xjd(-301106858));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105480), StringTable.xjd(-301105489));
            writer.WriteEscapedAttribute(StringTable.xjd(-301377566), StringTable.xjd(-301362082));
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a web extension: opening raw strings, then a frame whose graphic data references cexo
    /// of the WebExtensionShape, then a raw-string fallback that holds a picture only when bhsg is
    /// non-empty.
    /// </summary>
    private void WriteWebExtension(XmlStreamWriter writer)
    {
        writer.WriteRawString(StringTable.xjd(-301110773));
        writer.WriteRawString(StringTable.xjd(-301105427));
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
        this.WriteShapeAttributes(writer);
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
        this.WriteCommonProperties(writer, null, true, false);
        writer.WriteElement(this.prefix + StringTable.xjd(-301109583), null);
        writer.WriteFullEndElement();
        this.WriteTransform(writer, null);
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301105549));
        writer.WriteSimpleElement(StringTable.xjd(-301105234));
        writer.WriteEscapedAttribute(StringTable.xjd(-301105259), StringTable.xjd(-301105549));
        Aspose.Cells.Drawing.WebExtensionShape webExtensionShape = (Aspose.Cells.Drawing.WebExtensionShape)this.Shape;
        writer.WriteEscapedAttribute(StringTable.xjd(-301105037), webExtensionShape.cexo);
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteRawString(StringTable.xjd(-301110572));
        writer.WriteRawString(StringTable.xjd(-301111010));
        if (!string.IsNullOrEmpty(this.Context.bhsg))
        {
            this.WritePicture(writer);
        }

        writer.WriteRawString(StringTable.xjd(-301111038));
        writer.WriteRawString(StringTable.xjd(-301110727));
    }

    /// <summary>
    /// Writes a chart. IsChartSupported splits it into two paths: a supported chart with
    /// writeAnchor gets an opening raw string chosen by chart type and a WriteFallback at the end.
    /// The frame's non-visual part, transform and final close appear only with writeAnchor. The
    /// graphic data is always written and references bhsg.
    /// </summary>
    private void WriteChartFrame(XmlStreamWriter writer)
    {
        if (this.Context.bhsb.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Chart)
        {
            return;
        }

        Aspose.Cells.Charts.Chart chart = ((Aspose.Cells.Drawing.ChartShape)this.Shape).cdim();
        bool flag = ChartWriter3.IsChartSupported(chart, chart.Type);
        if (flag && this.writeAnchor)
        {
            // The first raw string is chosen for a Map chart or for a non-empty cbwa() collection,
            // since that test runs first. A Funnel chart with non-empty cbwa() therefore takes the
            // first string.
            bool flag2 = chart.cbwa() != null && chart.cbwa().Count != 0;
            writer.WriteRawString(StringTable.xjd(-301110773));
            if (chart.Type == Aspose.Cells.Charts.ChartType.Map | flag2)
            {
                writer.WriteRawString(StringTable.xjd(-301105274));
            }
            else if (chart.Type == Aspose.Cells.Charts.ChartType.Funnel)
            {
                writer.WriteRawString(StringTable.xjd(-301105389));
            }
            else
            {
                writer.WriteRawString(StringTable.xjd(-301106001));
            }
        }

        if (this.writeAnchor)
        {
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
            this.WriteShapeAttributes(writer);
            writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
            this.WriteCommonProperties(writer, null, true, false);
            writer.WriteElement(this.prefix + StringTable.xjd(-301109583), null);
            writer.WriteFullEndElement();
            this.WriteTransform(writer, null);
        }

        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        // Supported charts use fixed StringTable values for both attributes. Others take them from
        // caor.abjo().
        if (flag)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301129724));
            writer.WriteSimpleElement(StringTable.xjd(-301105979));
            writer.WriteEscapedAttribute(StringTable.xjd(-301106122), StringTable.xjd(-301129724));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105037), this.Context.bhsg);
            writer.WriteFullEndElement();
        }
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), this.Workbook.context.caor.abjo());
            writer.WriteSimpleElement(StringTable.xjd(-301084124));
            writer.WriteEscapedAttribute(StringTable.xjd(-301106137), this.Workbook.context.caor.abjo());
            writer.WriteEscapedAttribute(StringTable.xjd(-301105037), this.Context.bhsg);
            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // Closes the frame, which is opened only with writeAnchor. Without it the caller gets just
        // the graphic data element.
        if (this.writeAnchor)
        {
            writer.WriteFullEndElement();
        }

        if (flag && this.writeAnchor)
        {
            this.WriteFallback(writer, StringTable.xjd(-301106159));
        }
    }

    /// <summary>
    /// Generic graphic frame used for SmartArt, and for pictures and form controls when their canr
    /// flag is false. It passes includeLink false to WriteCommonProperties, so no hidden flag or
    /// linked extension comes from bhse there. The data holds four SmartArt ids, or a link from
    /// bhse, or is empty.
    /// </summary>
    private void WriteGraphicFrame(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110939));
        this.WriteShapeAttributes(writer);
        writer.WriteSimpleElement(this.prefix + StringTable.xjd(-301110967));
        this.WriteCommonProperties(writer, null, false, false);
        writer.WriteElement(this.prefix + StringTable.xjd(-301109583), null);
        writer.WriteFullEndElement();
        // The transform element name is this.prefix plus the fixed name, through elementPrefix.
        this.WriteTransform(writer, this.prefix);
        writer.WriteSimpleElement(StringTable.xjd(-301109608));
        writer.WriteSimpleElement(StringTable.xjd(-301109624));
        if (this.Shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.SmartArt)
        {
            Aspose.Cells.Drawing.SmartArtShape smartArtShape = (Aspose.Cells.Drawing.SmartArtShape)this.Context.bhsb;
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301137650));
            writer.WriteSimpleElement(StringTable.xjd(-301105685));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105702), StringTable.xjd(-301137650));
            // ceoj must hold at least four entries, written in index order 0 to 3.
            writer.WriteEscapedAttribute(StringTable.xjd(-301105718), smartArtShape.ceoj[0]);
            writer.WriteEscapedAttribute(StringTable.xjd(-301105721), smartArtShape.ceoj[1]);
            writer.WriteEscapedAttribute(StringTable.xjd(-301105860), smartArtShape.ceoj[2]);
            writer.WriteEscapedAttribute(StringTable.xjd(-301105879), smartArtShape.ceoj[3]);
            writer.WriteFullEndElement();
        }
        else if (this.Context.bhse != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301105882));
            writer.WriteSimpleElement(StringTable.xjd(-301105831));
            writer.WriteEscapedAttribute(StringTable.xjd(-301105844), StringTable.xjd(-301105882));
            // The value is azfa, or azez when azfa is null.
            writer.WriteEscapedAttribute(StringTable.xjd(-301112967), (this.Context.bhse.azfa == null) ? (this.Context.bhse.azez) : (this.Context.bhse.azfa));
            writer.WriteFullEndElement();
        }

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Attributes for the shape element: the macro name when cegv.apaj is set and MacroName is
    /// non-empty, and a fixed flag when ceki() is true. Non-pictures can add an attribute when the
    /// text is not locked, and one from capd(shape, cdjc()) when that is non-null and bhse is null.
    /// </summary>
    private void WriteShapeAttributes(XmlStreamWriter writer)
    {
        if (this.Shape.cegv.apaj != null)
        {
            string macroName = this.Shape.MacroName;
            if (!string.IsNullOrEmpty(macroName))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301111006), macroName);
            }
        }

        if (this.Shape.ceki())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301108558), StringTable.xjd(-301362082));
        }

        if (this.Shape.MsoDrawingType != Aspose.Cells.Drawing.MsoDrawingType.Picture)
        {
            if (this.Shape.cehm != null && this.Shape.cehm.ceqm != null && !this.Shape.cehm.ceqm.IsLockedText)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301108575), StringTable.xjd(-301355666));
            }

            string text = this.Context.bhsn.capd(this.Shape, this.Shape.cdjc());
            if (text != null && this.Context.bhse == null)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301108592), text);
            }
        }
    }

    /// <summary>
    /// Maps anchor kind to a position writer. free writes start and end fractions, avlon a start
    /// fraction plus a size, single_cell an absolute position plus a size, and two_cells a start
    /// cell plus a size. none and any other kind write a full two-cell anchor through WriteAnchor.
    /// </summary>
    private void WriteAnchorPosition(XmlStreamWriter writer)
    {
        switch (this.Context.bhsf)
        {
        case ShapeKind2.free:
            this.WriteRelativeAnchor(writer);
            break;
        case ShapeKind2.avlon:
            this.WriteAbsoluteSizeAnchor(writer);
            break;
        case ShapeKind2.single_cell:
            this.WriteAbsolutePosition(writer);
            break;
        case ShapeKind2.two_cells:
            this.WriteOneCellAnchor(writer);
            break;
        case ShapeKind2.none:
        default:
            WriteAnchor(writer, this.Shape, false);
            break;
        }
    }

    /// <summary>
    /// Writes start and end points as text from the first four ceit() values. Each is divided by
    /// 4000, capped at 1.0 and formatted by adaz, so 2000 gives 0.5 and 6000 gives 1.0. ceit() must
    /// return at least four values.
    /// </summary>
    [BoolFlag(true)]
    private void WriteRelativeAnchor(XmlStreamWriter writer)
    {
        double[] array = this.Shape.ceit();
        double fromX = Math.Min(1.0, array[0] / 4000.0);
        double fromY = Math.Min(1.0, array[1] / 4000.0);
        double toX = Math.Min(1.0, array[2] / 4000.0);
        double toY = Math.Min(1.0, array[3] / 4000.0);
        writer.WriteSimpleElement(StringTable.xjd(-301108607));
        writer.WriteSimpleElement(StringTable.xjd(-301108494));
        writer.WriteText(EnumStringConverter.adaz(fromX));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108498));
        writer.WriteText(EnumStringConverter.adaz(fromY));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108518));
        writer.WriteSimpleElement(StringTable.xjd(-301108494));
        writer.WriteText(EnumStringConverter.adaz(toX));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108498));
        writer.WriteText(EnumStringConverter.adaz(toY));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// The start point uses the first two ceit() values with the same divide-by-4000 cap. Width and
    /// Height are converted with the cached DPI and written as a size element.
    /// </summary>
    private void WriteAbsoluteSizeAnchor(XmlStreamWriter writer)
    {
        int width = 0;
        int height = 0;
        double[] array = this.Shape.ceit();
        double fromX = Math.Min(1.0, array[0] / 4000.0);
        double fromY = Math.Min(1.0, array[1] / 4000.0);
        width = this.Shape.Width;
        height = this.Shape.Height;
        width = UnitConverter3.ToEmuFromScale((double)width, this.dpi);
        height = UnitConverter3.ToEmuFromScale((double)height, this.dpi);
        writer.WriteSimpleElement(StringTable.xjd(-301108607));
        writer.WriteSimpleElement(StringTable.xjd(-301108494));
        writer.WriteText(EnumStringConverter.adaz(fromX));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108498));
        writer.WriteText(EnumStringConverter.adaz(fromY));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108523));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), EnumStringConverter.adba(width));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), EnumStringConverter.adba(height));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// The offset comes from LeftToCorner and TopToCorner. On chart sheets both stay 0. Width and
    /// height are converted in every case.
    /// </summary>
    [BoolFlag(true)]
    private void WriteAbsolutePosition(XmlStreamWriter writer)
    {
        int width = this.Shape.Width;
        int height = this.Shape.Height;
        int left = 0;
        int top = 0;
        if (this.Shape.Worksheet.Type != Aspose.Cells.SheetType.Chart)
        {
            left = UnitConverter3.ToEmuFromScale((double)this.Shape.LeftToCorner, this.dpi);
            top = UnitConverter3.ToEmuFromScale((double)this.Shape.TopToCorner, this.dpi);
        }

        width = UnitConverter3.ToEmuFromScale((double)width, this.dpi);
        height = UnitConverter3.ToEmuFromScale((double)height, this.dpi);
        writer.WriteSimpleElement(StringTable.xjd(-301108537));
        writer.WriteEscapedAttribute(StringTable.xjd(-301208323), NumberFormatter.aped(left));
        writer.WriteEscapedAttribute(StringTable.xjd(-301255337), NumberFormatter.aped(top));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108687));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), NumberFormatter.aped(width));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), NumberFormatter.aped(height));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes a start cell from UpperLeftColumn and UpperLeftRow. Left and Top, converted with the
    /// cached DPI, go into the offset slots, followed by a size from Width and Height.
    /// </summary>
    [BoolFlag(true)]
    private void WriteOneCellAnchor(XmlStreamWriter writer)
    {
        int colIndex = this.Shape.UpperLeftColumn;
        int posX = this.Shape.Left;
        int rowIndex = this.Shape.UpperLeftRow;
        int posY = this.Shape.Top;
        writer.WriteSimpleElement(StringTable.xjd(-301108701));
        writer.WriteSimpleElement(StringTable.xjd(-301108708));
        writer.WriteText(NumberFormatter.aped(colIndex));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108722));
        writer.WriteText(NumberFormatter.aped(UnitConverter3.ToEmuFromScale((double)posX, this.dpi)));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108611));
        writer.WriteText(NumberFormatter.aped(rowIndex));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108625));
        writer.WriteText(NumberFormatter.aped(UnitConverter3.ToEmuFromScale((double)posY, this.dpi)));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        int width = this.Shape.Width;
        int height = this.Shape.Height;
        width = UnitConverter3.ToEmuFromScale((double)width, this.dpi);
        height = UnitConverter3.ToEmuFromScale((double)height, this.dpi);
        writer.WriteSimpleElement(StringTable.xjd(-301108687));
        writer.WriteEscapedAttribute(StringTable.xjd(-301136309), NumberFormatter.aped(width));
        writer.WriteEscapedAttribute(StringTable.xjd(-301408356), NumberFormatter.aped(height));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes start and end cell markers from the eight ceiw() values: column, column offset, row
    /// and row offset for the start, then the same four for the end. They are written unconverted.
    /// useAlternateNames changes only the two outer element names, and WriteAnchorPosition passes
    /// false.
    /// </summary>
    [BoolFlag(true)]
    internal static void WriteAnchor(XmlStreamWriter writer, Aspose.Cells.Drawing.Shape shape, bool useAlternateNames)
    {
        int[] array = shape.ceiw();
        int fromColumn = array[0];
        int fromColumnOffset = array[1];
        int fromRow = array[2];
        int fromRowOffset = array[3];
        int toColumn = array[4];
        int toColumnOffset = array[5];
        int toRow = array[6];
        int toRowOffset = array[7];
        writer.WriteSimpleElement(useAlternateNames ? StringTable.xjd(-301243116) : StringTable.xjd(-301108701));
        writer.WriteSimpleElement(StringTable.xjd(-301108708));
        writer.WriteText(NumberFormatter.aped(fromColumn));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108722));
        writer.WriteText(NumberFormatter.aped(fromColumnOffset));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108611));
        writer.WriteText(NumberFormatter.aped(fromRow));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108625));
        writer.WriteText(NumberFormatter.aped(fromRowOffset));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(useAlternateNames ? StringTable.xjd(-301243135) : StringTable.xjd(-301108642));
        writer.WriteSimpleElement(StringTable.xjd(-301108708));
        writer.WriteText(NumberFormatter.aped(toColumn));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108722));
        writer.WriteText(NumberFormatter.aped(toColumnOffset));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108611));
        writer.WriteText(NumberFormatter.aped(toRow));
        writer.WriteFullEndElement();
        writer.WriteSimpleElement(StringTable.xjd(-301108625));
        writer.WriteText(NumberFormatter.aped(toRowOffset));
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }
}
