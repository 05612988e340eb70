/// <summary>
/// Serializes a page model into XML markup by walking shapes, glyph runs, geometries, figures,
/// segments and brushes and emitting one element per node, with its properties written as
/// attributes. Element starts go through writer.dmdg and ends through writer.dmdh; some methods end
/// their own element, while others leave it open for a matching End method to close. A stack of
/// per-element lists records which attribute names have already been written. TryWriteLink checks
/// that record and writes a property element only for names not already emitted as attributes, so
/// begin and end calls must stay balanced. Default-valued properties are mostly left out: zero
/// enums, opacity of 1 or more, and floats within 5E-06 of their default.
/// </summary>
internal sealed class XpsMarkupWriter {
    private readonly ManifestBuilder manifest;

    private readonly MarkupWriter writer;

    /// <summary>
    /// One list per open element, pushed by PushAttributeScope and popped by PopAttributeScope. It
    /// records only names written through the resource, raw, path-data and brush paths, not every
    /// attribute. IsAttributeWritten, WritePathData and WriteBrushAttribute read the top with Peek,
    /// which throws on an empty stack, so they need an open scope.
    /// </summary>
    private readonly System.Collections.Generic.Stack<System.Collections.Generic.List<string>> writtenAttributes = new System.Collections.Generic.Stack<System.Collections.Generic.List<string>>();

    internal XpsMarkupWriter(ManifestBuilder manifestBuilder) {
        this.manifest = manifestBuilder;
        // The markup writer wraps the manifest's current file at construction time, so a file
        // switched to later in the manifest is not picked up by this instance.
        this.writer = new MarkupWriter(manifestBuilder.GetCurrentFile().bjon(), true);
    }

    internal void WriteHeader(PageDocument2 document) {
        this.writer.dmde(StringTable5.Lookup(-845080116));
        this.WriteAttribute(StringTable5.Lookup(-844732482), StringTable5.Lookup(-845078851), false);
        this.WriteAttribute(StringTable5.Lookup(-845080100), StringTable5.Lookup(-845080082), false);
    }

    internal void EndFile(PageDocument2 document) {
        this.writer.dmdf();
    }

    /// <summary>
    /// Opens an attribute scope that stays open until EndResource pops it, so any element written
    /// in between sees this resource's recorded names.
    /// </summary>
    internal void WriteResourceCommon(PageContext4 page) {
        this.PushAttributeScope(page);
        this.WriteAttribute(StringTable5.Lookup(-844710217), page.dhkk(), false);
        this.WriteAttribute(StringTable5.Lookup(-844737428), Conversions.FloatToClampedString(page.dhki()), false);
        this.WriteAttribute(StringTable5.Lookup(-844739764), Conversions.FloatToClampedString(page.dhkg()), false);
        // An alias registered in the manifest replaces the raw value; without one, the value is
        // written unchanged.
        if (!string.IsNullOrEmpty(page.fkio)) {
            this.WriteAttribute(StringTable5.Lookup(-844739806), manifest.LookupAlias(page.fkio) ?? page.fkio, false);
        }
        // The option value is formatted into a fixed template and written as an XML comment, and
        // only when it is non-empty.
        if (!string.IsNullOrEmpty(manifest.GetOptions().ejwr())) {
            this.writer.dmdd().WriteComment(string.Format(StringTable5.Lookup(-845079986), manifest.GetOptions().ejwr()));
        }
    }

    internal void EndResource(PageContext4 page) {
        this.PopAttributeScope();
    }

    internal void WritePath(Container container) {
        this.writer.dmdg(StringTable5.Lookup(-845079961));
        this.PushAttributeScope(container);
        // Opacity is written only below 1, so 1 and anything above it are both omitted.
        if (container.cvvc() < 1f) {
            this.WriteAttribute(StringTable5.Lookup(-844220802), Conversions.FloatToClampedStringAlt(container.cvvc()), false);
        }
        if (!string.IsNullOrEmpty(container.fkio)) {
            this.WriteAttribute(StringTable5.Lookup(-844739806), manifest.LookupAlias(container.fkio) ?? container.fkio, false);
        }
        if (container.dvvd() != null) {
            // The key attribute is written for any non-ItemNode2 value, but an ItemNode2 is
            // written only when the manifest has a target for it. An empty computed key also
            // suppresses the attribute.
            if (!(container.dvvd() is ItemNode2) || manifest.HasTargetFor((ItemNode2)container.dvvd())) {
                string key = manifest.ComputeKeyName(container.dvvd());
                if (!string.IsNullOrEmpty(key)) {
                    this.WriteAttribute(StringTable5.Lookup(-845079645), key, false);
                }
            }
        }
        // An enum value of zero is treated as the default and skipped; any other value is written
        // as its enum member name.
        if ((int)container.ajlx() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-844220928), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsEdgeMode), container.ajlx()), false);
        }
    }

    internal void EndPath(Container container) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    internal void WriteStroke(BrushedShape shape) {
        this.writer.dmdg(StringTable5.Lookup(-845079899));
        this.PushAttributeScope(shape);
        // WriteBrushAttribute records and writes the brush only when it is opaque and a Brush3.
        // Otherwise the name stays unrecorded, so TryWriteLink can still emit it as a property
        // element.
        if (shape.cpwu() != null) {
            this.WriteBrushAttribute(shape.cpwu(), StringTable5.Lookup(-845079711));
        }
        // A preformatted string takes precedence and goes out raw. The geometry is used only when
        // that string is null, and it is skipped when the geometry carries a resource reference.
        if (shape.cpwy() != null) {
            this.writtenAttributes.Peek().Add(StringTable5.Lookup(-844790597));
            this.WriteRawAttribute(StringTable5.Lookup(-844790597), shape.cpwy());
        } else if (shape.cpww() != null) {
            this.WritePathData(shape.cpww(), StringTable5.Lookup(-844790597), true);
        }
        if (shape.cvvc() < 1f) {
            this.WriteAttribute(StringTable5.Lookup(-844220802), Conversions.FloatToClampedStringAlt(shape.cvvc()), false);
        }
        if (shape.cpwz() != null) {
            this.WriteBrushAttribute(shape.cpwz(), StringTable5.Lookup(-844220893));
        }
        if (shape.cpxb() != null) {
            this.WriteAttribute(StringTable5.Lookup(-845077356), XpsParsingHelpers.FormatSingles(shape.cpxb()), false);
        }
        if ((int)shape.cpxd() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845077256), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsDashCap), shape.cpxd()), false);
        }
        // Float comparisons use a 5E-06 tolerance around the default. For this value the default
        // is 0, so 0.000003 is dropped and 0.5 is written.
        if ((shape.cpxf() >= 5E-06f) || (shape.cpxf() <= -5E-06f)) {
            this.WriteAttribute(StringTable5.Lookup(-845077265), Conversions.FloatToClampedStringAlt(shape.cpxf()), false);
        }
        if ((int)shape.cpxh() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845077441), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsLineCap), shape.cpxh()), false);
        }
        if ((int)shape.cpxj() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845077290), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsLineCap), shape.cpxj()), false);
        }
        if ((int)shape.cpxl() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845077493), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsLineJoin), shape.cpxl()), false);
        }
        // The default here is 10. For example, 10.000003 differs by 3E-06 and is omitted, while
        // 10.5 differs by 0.5 and is written.
        if (((shape.cpxn() - 10f) >= 5E-06f) || ((shape.cpxn() - 10f) <= -5E-06f)) {
            this.WriteAttribute(StringTable5.Lookup(-845077466), Conversions.FloatToClampedStringAlt(shape.cpxn()), false);
        }
        // Same tolerance test against a default of 1, so 1.2 is written and 0.999998 is not.
        if (((shape.cpxp() - 1f) >= 5E-06f) || ((shape.cpxp() - 1f) <= -5E-06f)) {
            this.WriteAttribute(StringTable5.Lookup(-845077391), Conversions.FloatToClampedStringAlt(shape.cpxp()), false);
        }
        if (!string.IsNullOrEmpty(shape.fkio)) {
            this.WriteAttribute(StringTable5.Lookup(-844739806), manifest.LookupAlias(shape.fkio) ?? shape.fkio, false);
        }
        if (shape.dvvd() != null) {
            if (!(shape.dvvd() is ItemNode2) || manifest.HasTargetFor((ItemNode2)shape.dvvd())) {
                string key = manifest.ComputeKeyName(shape.dvvd());
                if (!string.IsNullOrEmpty(key)) {
                    this.WriteAttribute(StringTable5.Lookup(-845079645), key, false);
                }
            }
        }
    }

    internal void EndStroke(BrushedShape shape) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    internal void WriteGlyphs(GlyphElement glyphs) {
        this.writer.dmdg(StringTable5.Lookup(-845079878));
        this.PushAttributeScope(glyphs);
        // Only odd values emit the attribute, for example 3 or -1, because -1 % 2 is -1. Even
        // values such as 4 emit nothing.
        if ((glyphs.eeyp() % 2) != 0) {
            this.WriteAttribute(StringTable5.Lookup(-844220874), StringTable5.Lookup(-844736497), false);
        }
        if (glyphs.eeyr() != null) {
            this.WriteBrushAttribute(glyphs.eeyr(), StringTable5.Lookup(-845079711));
        }
        this.WriteAttribute(StringTable5.Lookup(-845079690), Conversions.FloatToClampedStringAlt(glyphs.eeyv()), false);
        this.WriteAttribute(StringTable5.Lookup(-845079796), glyphs.eeyx(), false);
        this.WriteAttribute(StringTable5.Lookup(-845079731), Conversions.FloatToClampedStringAlt(glyphs.eeyz()), false);
        this.WriteAttribute(StringTable5.Lookup(-845079713), Conversions.FloatToClampedStringAlt(glyphs.eezb()), false);
        if (glyphs.eezd()) {
            this.WriteAttribute(StringTable5.Lookup(-844220730), StringTable5.Lookup(-844711448), false);
        }
        // The first string is written raw. The second is used only when the first is null or
        // empty, and it goes through the ordinary attribute path under the same attribute name.
        string text = glyphs.eezh();
        if (!string.IsNullOrEmpty(text)) {
            this.WriteRawAttribute(StringTable5.Lookup(-845079752), text);
        } else {
            text = glyphs.eezl();
            if (!string.IsNullOrEmpty(text)) {
                this.WriteAttribute(StringTable5.Lookup(-845079752), text, false);
            }
        }
        this.writer.dmdq(StringTable5.Lookup(-844220715), glyphs.eezf());
        if ((int)glyphs.eezm() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845079778), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsStyleSimulations), glyphs.eezm()), false);
        }
        if (glyphs.cvvc() < 1f) {
            this.WriteAttribute(StringTable5.Lookup(-844220802), Conversions.FloatToClampedStringAlt(glyphs.cvvc()), false);
        }
        if (!string.IsNullOrEmpty(glyphs.fkio)) {
            this.WriteAttribute(StringTable5.Lookup(-844739806), manifest.LookupAlias(glyphs.fkio) ?? glyphs.fkio, false);
        }
        if (glyphs.dvvd() != null) {
            if (!(glyphs.dvvd() is ItemNode2) || manifest.HasTargetFor((ItemNode2)glyphs.dvvd())) {
                string key = manifest.ComputeKeyName(glyphs.dvvd());
                if (!string.IsNullOrEmpty(key)) {
                    this.WriteAttribute(StringTable5.Lookup(-845079645), key, false);
                }
            }
        }
    }

    internal void EndGlyphs(GlyphElement glyphs) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    internal void WriteGeometry(ClipElement geometry) {
        this.writer.dmdg(StringTable5.Lookup(-845080025));
        this.PushAttributeScope(geometry);
        // Fill rule zero is the default and is not written. A nonzero rule is written here, and
        // WritePathData then leaves its own prefix off only when the rule is zero or the geometry
        // has a resource reference.
        if ((int)geometry.febo() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845080012), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsFillRule), geometry.febo()), false);
        }
        // Path data for a geometry element is written even when it has a resource reference,
        // because skipWhenResource is false.
        this.WritePathData(geometry, StringTable5.Lookup(-845079849), false);
    }

    internal void EndGeometry(ClipElement geometry) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    internal void WriteFigure(MoveSegment figure) {
        this.writer.dmdg(StringTable5.Lookup(-844220703));
        this.PushAttributeScope(figure);
        if (figure.fmiu()) {
            this.WriteAttribute(StringTable5.Lookup(-844220688), StringTable5.Lookup(-844711448), false);
        }
        var builder = new System.Text.StringBuilder();
        // The start point is written as "x,y" with a comma and no spaces.
        builder.Append(Conversions.FormatDoubleOrBlank(figure.fmiy().X)).Append(',').Append(Conversions.FormatDoubleOrBlank(figure.fmiy().Y));
        this.WriteAttribute(StringTable5.Lookup(-845081768), builder.ToString(), false);
        if (!figure.fmja()) {
            this.WriteAttribute(StringTable5.Lookup(-844220799), StringTable5.Lookup(-844729282), false);
        }
    }

    internal void EndFigure(MoveSegment figure) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    /// <summary>
    /// Arcs open no attribute scope and close their own element before returning, so nothing
    /// recorded for the arc reaches IsAttributeWritten.
    /// </summary>
    internal void WriteArc(ArcSegment arc) {
        // The string builder is reused by resetting Length to 0 between the point pair and the
        // size pair.
        this.writer.dmdg(StringTable5.Lookup(-844220782));
        var builder = new System.Text.StringBuilder();
        var center = arc.brhx();
        builder.Append(Conversions.FormatDoubleOrBlank(center.X)).Append(',').Append(Conversions.FormatDoubleOrBlank(center.Y));
        this.WriteAttribute(StringTable5.Lookup(-844220767), builder.ToString(), false);
        builder.Length = 0;
        builder.Append(Conversions.FormatDoubleOrBlank(arc.brhz().Width)).Append(',').Append(Conversions.FormatDoubleOrBlank(arc.brhz().Height));
        this.WriteAttribute(StringTable5.Lookup(-844739591), builder.ToString(), false);
        this.WriteAttribute(StringTable5.Lookup(-844220747), Conversions.FloatToClampedStringAlt(arc.brib()), false);
        if (arc.brid()) {
            this.WriteAttribute(StringTable5.Lookup(-844220607), StringTable5.Lookup(-844711448), false);
        }
        this.WriteAttribute(StringTable5.Lookup(-844220592), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsSweepDirection), arc.brif()), false);
        this.WriteStrokedFlag(arc);
        this.writer.dmdh();
    }

    internal void WritePolyLine(PolyLineSegment segment) {
        this.writer.dmdg(StringTable5.Lookup(-844220565));
        this.WritePolySegmentPoints(segment);
        this.writer.dmdh();
    }

    internal void WritePolyBezier(CubicSegment segment) {
        this.writer.dmdg(StringTable5.Lookup(-844220667));
        this.WritePolySegmentPoints(segment);
        this.writer.dmdh();
    }

    internal void WritePolyQuadratic(QuadraticSegment segment) {
        this.writer.dmdg(StringTable5.Lookup(-844220643));
        this.WritePolySegmentPoints(segment);
        this.writer.dmdh();
    }

    /// <summary>
    /// All three poly segment writers share this routine, and their callers close the element
    /// afterwards.
    /// </summary>
    private void WritePolySegmentPoints(XpsPolySegment segment) {
        // A null or empty point array throws ArgumentException before anything is written, leaving
        // the already-started element open.
        if ((segment.fowh() == null) || (segment.fowh().Length == 0)) {
            throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844220612), StringTable5.Lookup(-844220454), StringTable5.Lookup(-844220703)));
        }
        var builder = new System.Text.StringBuilder();
        int count = 0;
        foreach (var point in segment.fowh()) {
            builder.Append(Conversions.FormatDoubleOrBlank(point.X)).Append(',').Append(Conversions.FormatDoubleOrBlank(point.Y));
            // A space is added after every point except the last. For example, points (1,2) and
            // (3,4) give "1,2 3,4" with no trailing space.
            if (++count < segment.fowh().Length) {
                builder.Append(' ');
            }
        }
        if (builder.Length > 0) {
            this.WriteAttribute(StringTable5.Lookup(-844220454), builder.ToString(), false);
        }
        this.WriteStrokedFlag(segment);
    }

    /// <summary>
    /// The attribute is written only when the segment is disabled; enabled segments rely on the
    /// default.
    /// </summary>
    private void WriteStrokedFlag(TextFieldBase segment) {
        if (!segment.GetEnabled()) {
            this.WriteAttribute(StringTable5.Lookup(-844220435), StringTable5.Lookup(-844729282), false);
        }
    }

    internal void WriteResourceAttribute(ChildElement element, string name) {
        this.WriteAttribute(name, element.ToString(), false);
    }

    /// <summary>
    /// Self-contained element: it writes the color and opacity and closes itself without pushing a
    /// scope.
    /// </summary>
    internal void WriteFontResource(Brush3 brush) {
        this.writer.dmdg(StringTable5.Lookup(-845081958));
        this.WriteAttribute(StringTable5.Lookup(-844739952), brush.ejwa().__nfacf423a96b7632d031facba(), false);
        this.WriteOpacityAttribute(brush);
        this.writer.dmdh();
    }

    /// <summary>
    /// Push and pop both happen inside this method, so the image brush's recorded names never leak
    /// into the enclosing element's scope.
    /// </summary>
    internal void WriteImageBrush(ElementNodeA brush) {
        this.writer.dmdg(StringTable5.Lookup(-845082097));
        this.PushAttributeScope(brush);
        this.WriteAttribute(StringTable5.Lookup(-845082082), brush.asnj(), false);
        this.WriteTileRegion(brush);
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    /// <summary>
    /// Unlike the image brush, the scope and element stay open until EndVisualBrush, so child
    /// content can be written inside them.
    /// </summary>
    internal void WriteVisualBrush(BoundedGroup brush) {
        this.writer.dmdg(StringTable5.Lookup(-845079824));
        this.PushAttributeScope(brush);
        this.WriteTileRegion(brush);
    }

    internal void EndVisualBrush(BoundedGroup brush) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    /// <summary>
    /// Both boxes are written as "x,y,width,height". The name and reference-name attributes are
    /// written on every call, whatever their value.
    /// </summary>
    internal void WriteTileRegion(TileBrushBase brush) {
        var builder = new System.Text.StringBuilder();
        builder.Append(Conversions.FloatToClampedStringAlt(brush.GetTileBox().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.GetTileBox().Y)).Append(',');
        builder.Append(Conversions.FloatToClampedStringAlt(brush.GetTileBox().Width)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.GetTileBox().Height));
        this.WriteAttribute(StringTable5.Lookup(-845082068), builder.ToString(), false);
        builder.Length = 0;
        builder.Append(Conversions.FloatToClampedStringAlt(brush.GetViewBox().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.GetViewBox().Y)).Append(',');
        builder.Append(Conversions.FloatToClampedStringAlt(brush.GetViewBox().Width)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.GetViewBox().Height));
        this.WriteAttribute(StringTable5.Lookup(-845082050), builder.ToString(), false);
        if ((int)brush.GetTileMode() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845081975), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsTileMode), brush.GetTileMode()), false);
        }
        this.WriteAttribute(StringTable5.Lookup(-845081905), brush.GetTileName(), false);
        this.WriteAttribute(StringTable5.Lookup(-845081875), brush.GetTileRefName(), false);
        this.WriteOpacityAttribute(brush);
    }

    internal void WriteLinearGradient(ElementNodeC brush) {
        this.writer.dmdg(StringTable5.Lookup(-845081932));
        this.PushAttributeScope(brush);
        var builder = new System.Text.StringBuilder();
        builder.Append(Conversions.FloatToClampedStringAlt(brush.bsmk().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.bsmk().Y));
        this.WriteAttribute(StringTable5.Lookup(-845081768), builder.ToString(), false);
        builder.Length = 0;
        builder.Append(Conversions.FloatToClampedStringAlt(brush.bsmm().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.bsmm().Y));
        this.WriteAttribute(StringTable5.Lookup(-845081737), builder.ToString(), false);
        this.WriteGradientAttributes(brush);
    }

    internal void EndLinearGradient(ElementNodeC brush) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    internal void WriteRadialGradient(CurveSegment2 brush) {
        this.writer.dmdg(StringTable5.Lookup(-844220419));
        this.PushAttributeScope(brush);
        var builder = new System.Text.StringBuilder();
        builder.Append(Conversions.FloatToClampedStringAlt(brush.auts().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.auts().Y));
        this.WriteAttribute(StringTable5.Lookup(-844220525), builder.ToString(), false);
        builder.Length = 0;
        builder.Append(Conversions.FloatToClampedStringAlt(brush.autu().X)).Append(',').Append(Conversions.FloatToClampedStringAlt(brush.autu().Y));
        this.WriteAttribute(StringTable5.Lookup(-844220506), builder.ToString(), false);
        this.WriteAttribute(StringTable5.Lookup(-844220495), Conversions.FloatToClampedStringAlt(brush.autw()), false);
        this.WriteAttribute(StringTable5.Lookup(-844222397), Conversions.FloatToClampedStringAlt(brush.auty()), false);
        this.WriteGradientAttributes(brush);
    }

    internal void EndRadialGradient(CurveSegment2 brush) {
        this.PopAttributeScope();
        this.writer.dmdh();
    }

    /// <summary>
    /// The element name is the caller's name with a fixed suffix appended; EndNamedElement closes
    /// it.
    /// </summary>
    internal void BeginNamedElement(XpsGradientBrush brush, string name) {
        this.writer.dmdg(name + StringTable5.Lookup(-844222379));
    }

    internal void EndNamedElement(XpsGradientBrush brush, string name) {
        this.writer.dmdh();
    }

    internal void WriteGradientAttributes(XpsGradientBrush brush) {
        if ((int)brush.dwnv() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-844222368), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsColorInterpolationMode), brush.dwnv()), false);
        }
        if ((int)brush.dwnx() != 0) {
            this.WriteAttribute(StringTable5.Lookup(-845081736), System.Enum.GetName(typeof(Aspose.Page.XPS.XpsModel.XpsSpreadMethod), brush.dwnx()), false);
        }
        this.WriteAttribute(StringTable5.Lookup(-845081782), brush.dwnz(), false);
        this.WriteOpacityAttribute(brush);
    }

    /// <summary>
    /// Opacity at or above 1 is treated as the default and omitted.
    /// </summary>
    internal void WriteOpacityAttribute(OpacityElement element) {
        if (element.GetOpacity() < 1f) {
            this.WriteAttribute(StringTable5.Lookup(-844220802), Conversions.FloatToClampedStringAlt(element.GetOpacity()), false);
        }
    }

    /// <summary>
    /// Writes the color and a float value for the pen, then closes the element without opening a
    /// scope.
    /// </summary>
    internal void WriteSolidColorBrush(Pen2 pen) {
        this.writer.dmdg(StringTable5.Lookup(-845081646));
        this.WriteAttribute(StringTable5.Lookup(-844739952), pen.dvux().__nfacf423a96b7632d031facba(), false);
        this.WriteAttribute(StringTable5.Lookup(-845081617), Conversions.FloatToClampedStringAlt(pen.dvuy()), false);
        this.writer.dmdh();
    }

    /// <summary>
    /// A fresh list is pushed before any check, so even when the node is neither IVisitor6 nor
    /// IElement the scope exists and the later PopAttributeScope stays balanced.
    /// </summary>
    private void PushAttributeScope(DocumentNode2 node) {
        this.writtenAttributes.Push(new System.Collections.Generic.List<string>());
        // A non-null resource reference on an IVisitor6 node wins. In that case the IElement
        // properties below are not written at all.
        if ((node is IVisitor6) && (((IVisitor6)node).__n9bb6be5b8b4b9f6d0a628356() != null)) {
            this.writtenAttributes.Peek().Add(StringTable5.Lookup(-845081863));
            this.WriteResourceAttribute(((IVisitor6)node).__n9bb6be5b8b4b9f6d0a628356(), StringTable5.Lookup(-845081863));
        } else {
            IElement element = node as IElement;
            if (element == null) {
                return;
            }
            // The raw string takes precedence over the geometry object. The geometry path skips
            // itself when that geometry has its own resource reference.
            if (element.cvvb() != null) {
                this.writtenAttributes.Peek().Add(StringTable5.Lookup(-845080060));
                this.WriteRawAttribute(StringTable5.Lookup(-845080060), element.cvvb());
            } else if (element.cvuz() != null) {
                this.WritePathData(element.cvuz(), StringTable5.Lookup(-845080060), true);
            }
            if (element.cvux() != null) {
                this.writtenAttributes.Peek().Add(StringTable5.Lookup(-845079958));
                this.WriteResourceAttribute(element.cvux(), StringTable5.Lookup(-845079958));
            }
        }
    }

    /// <summary>
    /// Must be called exactly once for each PushAttributeScope; the End methods call it before
    /// closing their element.
    /// </summary>
    private void PopAttributeScope() {
        this.writtenAttributes.Pop();
    }

    /// <summary>
    /// Returns true only when it started an element, built from the top of writer.dmea() plus a
    /// fixed separator plus the provider's name. The caller should then call EndLink to close it.
    /// Names already recorded in the current scope return false and write nothing.
    /// </summary>
    internal bool TryWriteLink(INameProvider provider) {
        bool flag = !this.IsAttributeWritten(provider.GetName());
        if (flag) {
            this.writer.dmdg(this.writer.dmea().Peek() + StringTable5.Lookup(-844757322) + provider.GetName());
        }
        return flag;
    }

    internal void EndLink(INameProvider provider) {
        this.writer.dmdh();
    }

    /// <summary>
    /// Builds the whole path string before writing anything. Any figure that cannot be serialized
    /// abandons the attribute without recording the name, so IsAttributeWritten stays false for it.
    /// </summary>
    private void WritePathData(ClipElement geometry, string name, bool skipWhenResource) {
        // An empty geometry gets a default figure at the origin added to the model itself, so
        // serializing changes the object passed in.
        if (geometry.frwc() == 0) {
            geometry.frvx(new MoveSegment(null, System.Drawing.PointF.Empty, false));
        }
        // This check comes after the empty-geometry fix-up, so a referenced geometry is still
        // given its default figure even though nothing is written here.
        if (skipWhenResource && (geometry.__n9bb6be5b8b4b9f6d0a628356() != null)) {
            return;
        }
        // The current point starts at the origin and carries across figures by reference, so
        // relative figures are offset from wherever the previous figure ended.
        var start = System.Drawing.PointF.Empty;
        var builder = new System.Text.StringBuilder();
        foreach (var subpath in geometry.febq()) {
            // A figure whose fmja() is false stops the whole attribute, not only that figure;
            // WriteFigure emits a separate attribute for that state.
            if (!subpath.fmja()) {
                return;
            }
            string figureData;
            if (!this.TryBuildFigureData(subpath, out figureData, ref start)) {
                return;
            }
            builder.Append(figureData).Append(' ');
        }
        // The prefix is added only when there is no resource reference and the fill rule is
        // nonzero; otherwise it is empty.
        string prefix = (geometry.__n9bb6be5b8b4b9f6d0a628356() == null) ? (((int)geometry.febo() == 0) ? string.Empty : StringTable5.Lookup(-844222461)) : string.Empty;
        // The name is recorded only now, after every figure has succeeded, so a failed build
        // leaves the scope unchanged.
        this.writtenAttributes.Peek().Add(name);
        // Each figure was followed by a space, and the last one is trimmed here.
        this.WriteAttribute(name, string.Concat(prefix, builder.ToString().TrimEnd(' ')), false);
    }

    /// <summary>
    /// Returns false with data left null as soon as a disabled segment is found. current is updated
    /// even on that failure path.
    /// </summary>
    private bool TryBuildFigureData(MoveSegment figure, out string data, ref System.Drawing.PointF current) {
        data = null;
        var builder = new System.Text.StringBuilder();
        string moveCommand = figure.fmiw() ? StringTable5.Lookup(-844752823) : StringTable5.Lookup(-844881987);
        var location = figure.fmiy();
        // When fmiw() is true the start is written as an offset from current. For example, current
        // (10,5) and start (12,8) give "2,3"; when it is false the absolute coordinates are
        // written.
        float x = location.X - (figure.fmiw() ? current.X : 0f);
        location = figure.fmiy();
        var startPoint = new System.Drawing.PointF(x, location.Y - (figure.fmiw() ? current.Y : 0f));
        builder.Append(moveCommand).Append(Conversions.FormatDoubleOrBlank(startPoint.X)).Append(',').Append(Conversions.FormatDoubleOrBlank(startPoint.Y)).Append(' ');
        // After the move command, current becomes the figure's absolute start, not the offset.
        // Each segment's MeasureText then advances it by reference.
        current = figure.fmiy();
        foreach (var segment in figure.fmit()) {
            if (!segment.GetEnabled()) {
                return false;
            }
            string command = this.GetSegmentCommand(segment, moveCommand, current);
            builder.Append(segment.MeasureText(command, ref current)).Append(' ');
        }
        // A closed figure resets current to its start point before 'Z' is appended, so the next
        // relative figure measures from there.
        if (figure.fmiu()) {
            current = figure.fmiy();
            builder.Append('Z');
        }
        data = builder.ToString();
        return true;
    }

    /// <summary>
    /// The command is chosen from the segment type, and IsLocked picks between two variants of each
    /// command. Other segment types get an empty command.
    /// </summary>
    private string GetSegmentCommand(TextFieldBase segment, string previousCommand, System.Drawing.PointF current) {
        string command = string.Empty;
        if (segment is PolyLineSegment) {
            // A single-point polyline uses special commands only when the point shares an X or Y
            // with current, compared exactly with Equals. If both match, the Y branch runs last
            // and wins; if neither matches, the command stays empty.
            if (((PolyLineSegment)segment).fowh().Length == 1) {
                var point = ((PolyLineSegment)segment).fowh()[0];
                if (point.X.Equals(current.X)) {
                    command = segment.IsLocked() ? StringTable5.Lookup(-844726521) : StringTable5.Lookup(-844882019);
                }
                if (point.Y.Equals(current.Y)) {
                    command = segment.IsLocked() ? StringTable5.Lookup(-844728473) : StringTable5.Lookup(-844883851);
                }
            } else {
                command = segment.IsLocked() ? StringTable5.Lookup(-844715329) : StringTable5.Lookup(-844881995);
            }
        } else if (segment is CubicSegment) {
            command = segment.IsLocked() ? StringTable5.Lookup(-844715193) : StringTable5.Lookup(-844881923);
        } else if (segment is QuadraticSegment) {
            command = segment.IsLocked() ? StringTable5.Lookup(-844883810) : StringTable5.Lookup(-844883883);
        } else if (segment is ArcSegment) {
            command = segment.IsLocked() ? StringTable5.Lookup(-844883722) : StringTable5.Lookup(-844735328);
        }
        // The comparison is against the value passed in, which TryBuildFigureData always sets to
        // the figure's move command. A matching command is written as empty.
        return (command == previousCommand) ? string.Empty : command;
    }

    /// <summary>
    /// Opacity below 1 or a non-Brush3 element writes nothing and records nothing.
    /// </summary>
    private void WriteBrushAttribute(OpacityElement element, string name) {
        if (element.GetOpacity() >= 1f) {
            Brush3 brush = element as Brush3;
            if (brush != null) {
                this.writtenAttributes.Peek().Add(name);
                this.WriteAttribute(name, brush.ejwa().__nfacf423a96b7632d031facba(), false);
            }
        }
    }

    /// <summary>
    /// Looks only at the innermost scope, so names recorded by enclosing elements are not seen.
    /// </summary>
    internal bool IsAttributeWritten(string name) => this.writtenAttributes.Peek().Contains(name);

    /// <summary>
    /// Every call shown passes escape as false, so values go to WriteAttributeString as they are;
    /// dmds is applied only when escape is true.
    /// </summary>
    private void WriteAttribute(string name, string value, bool escape) {
        this.writer.dmdd().WriteAttributeString(name, escape ? this.writer.dmds(value) : value);
    }

    /// <summary>
    /// The value goes through WriteRaw between WriteStartAttribute and WriteEndAttribute rather
    /// than through WriteAttributeString.
    /// </summary>
    private void WriteRawAttribute(string name, string value) {
        this.writer.dmdd().WriteStartAttribute(name);
        this.writer.dmdd().WriteRaw(value);
        this.writer.dmdd().WriteEndAttribute();
    }
}

/// <summary>
/// A single provider instance is created when the type is initialized and is shared through
/// GetInstance.
/// </summary>
internal sealed class XpsWriterProvider : SingletonBase<XpsWriterState> {
    private static readonly XpsWriterProvider instance = new XpsWriterProvider();

    internal static XpsWriterProvider GetInstance() => instance;
}
