/*
 * Turns nodes of the Aspose XPS object model into markup written through an XmlOutput, with one
 * Write method per node kind and a matching End method that closes what the Write opened. Most
 * Write methods open output with output.bmpm, push a fresh attribute scope and write attributes;
 * the End method pops that scope and calls output.bmpn, so calls must nest in strict Write/End
 * pairs. Each scope lists the attribute names already emitted inline for the current node, such as
 * brush and geometry data, and TryWriteResourceReference consults it so a value already written as
 * an attribute is not written again as a child. Path geometry is flattened into one data string
 * figure by figure, carrying the current point across figures and segments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Aspose.Page.XPS.XpsModel;

internal sealed class SvgWriter2
{
    private readonly ConversionContext context;
    private readonly XmlOutput output;
    /// <summary>
    /// One list of attribute names per open node scope; IsInCurrentScope, WriteGeometryData and
    /// WriteImageAttribute read or extend the top list, so they need at least one pushed scope or
    /// Stack.Peek throws InvalidOperationException.
    /// </summary>
    private readonly Stack<List<string>> attributeScopes = new Stack<List<string>>();

    internal SvgWriter2(ConversionContext pageMapper)
    {
        context = pageMapper;
        output = new XmlOutput(pageMapper.aupr().fwlk(), true);
    }

    /// <summary>
    /// Opens the root with bmpk and writes two fixed attributes; WriteDocumentEnd closes it with
    /// bmpl, so these two calls must bracket every other call.
    /// </summary>
    internal void WriteDocumentStart(XpsDocument node)
    {
        output.bmpk(StringTable2.ezih(936603041));
        WriteAttribute(StringTable2.ezih(936645395), StringTable2.ezih(936602130), false);
        WriteAttribute(StringTable2.ezih(936603057), StringTable2.ezih(936602947), false);
    }

    internal void WriteDocumentEnd(XpsDocument node)
    {
        output.bmpl();
    }

    /// <summary>
    /// Unlike most Write methods this opens nothing with bmpm; it pushes a scope and writes
    /// attributes onto whatever is currently open, which is why EndCommonElement only pops the
    /// scope.
    /// </summary>
    internal void WriteCommonElement(XpsElement node)
    {
        PushAttributeScope(node);
        WriteAttribute(StringTable2.ezih(936692228), node.gale(), false);

        WriteAttribute(StringTable2.ezih(936648897), ValueFormatter.bvxl(node.galc()), false);
        WriteAttribute(StringTable2.ezih(936656417), ValueFormatter.bvxl(node.gala()), false);
        if (!string.IsNullOrEmpty(node.aroy))
        {
            // aroy is mapped through context.aupx and a null result falls back to the raw aroy, so
            // the attribute is always written when aroy is non-empty; the later aroy checks follow
            // the same rule.
            WriteAttribute(StringTable2.ezih(936656783), context.aupx(node.aroy) ?? node.aroy, false);
        }

        // A non-empty dzmk() from the context's cets() is placed into a format template and
        // emitted as a comment after the attributes.
        if (!string.IsNullOrEmpty(context.cets().dzmk()))
        {
            output.bmpj().WriteComment(string.Format(StringTable2.ezih(936602915), context.cets().dzmk()));
        }
    }

    internal void EndCommonElement(XpsElement node)
    {
        PopAttributeScope();
    }

    internal void WritePathElement(XpsPathElement node)
    {
        output.bmpm(StringTable2.ezih(936602932));
        PushAttributeScope(node);
        // bycm is written only below 1, so 0.5 is written while 1 or anything above it is omitted.
        if (node.bycm() < 1)
        {
            WriteAttribute(StringTable2.ezih(937181907), ValueFormatter.bvxm(node.bycm()), false);
        }

        if (!string.IsNullOrEmpty(node.aroy))
        {
            WriteAttribute(StringTable2.ezih(936656783), context.aupx(node.aroy) ?? node.aroy, false);
        }

        // A resource value is used only if context.aupv accepts it; any other non-null bkzw goes
        // straight to context.aupw, and a null or empty result writes nothing.
        if (node.bkzw() != null && (!(node.bkzw() is XpsResource) || context.aupv((XpsResource)node.bkzw())))
        {
            string lang = context.aupw(node.bkzw());
            if (!string.IsNullOrEmpty(lang))
            {
                WriteAttribute(StringTable2.ezih(936603400), lang, false);
            }
        }

        // Enum values are written by name and only when they differ from the enum default, so the
        // default stays implicit; the later enum checks work the same way.
        if (node.embh() != default(XpsEdgeMode))
        {
            WriteAttribute(StringTable2.ezih(937181933), Enum.GetName(typeof(XpsEdgeMode), node.embh()), false);
        }
    }

    internal void EndPathElement(XpsPathElement node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    internal void WriteStrokedElement(XpsStrokedElement node)
    {
        output.bmpm(StringTable2.ezih(936603146));

        PushAttributeScope(node);

        if (node.dfra() != null)
        {
            WriteImageAttribute(node.dfra(), StringTable2.ezih(936603598));
        }

        // The raw dfre string takes precedence over the dfrc geometry; only the raw branch records
        // the name here, because WriteGeometryData records it itself and only when it actually
        // writes.
        if (node.dfre() != null)
        {
            attributeScopes.Peek().Add(StringTable2.ezih(936898576));
            WriteRawAttribute(StringTable2.ezih(936898576), node.dfre());
        }
        else if (node.dfrc() != null)
        {
            WriteGeometryData(node.dfrc(), StringTable2.ezih(936898576), true);
        }

        if (node.bycm() < 1f)
        {
            WriteAttribute(StringTable2.ezih(937181907), ValueFormatter.bvxm(node.bycm()), false);
        }

        if (node.dfrf() != null)
        {
            WriteImageAttribute(node.dfrf(), StringTable2.ezih(937181832));
        }

        if (node.dfrh() != null)
        {
            WriteAttribute(StringTable2.ezih(936595577), PathConverter.awan(node.dfrh()), false);
        }

        if (node.dfrj() != default(XpsDashCap))
        {
            WriteAttribute(StringTable2.ezih(936595541), Enum.GetName(typeof(XpsDashCap), node.dfrj()), false);
        }

        // dfrl is written only when its magnitude is at least 5e-06, so a value such as 1e-07 is
        // treated as zero and omitted.
        if (node.dfrl() >= 5e-06 || node.dfrl() <= -5e-06)
        {
            WriteAttribute(StringTable2.ezih(936595532), ValueFormatter.bvxm(node.dfrl()), false);
        }

        if (node.dfrn() != default(XpsLineCap))
        {
            WriteAttribute(StringTable2.ezih(936595612), Enum.GetName(typeof(XpsLineCap), node.dfrn()), false);
        }

        if (node.dfrp() != default(XpsLineCap))
        {
            WriteAttribute(StringTable2.ezih(936595643), Enum.GetName(typeof(XpsLineCap), node.dfrp()), false);
        }

        if (node.dfrr() != default(XpsLineJoin))
        {
            WriteAttribute(StringTable2.ezih(936595680), Enum.GetName(typeof(XpsLineJoin), node.dfrr()), false);
        }

        // The same tolerance is applied around 10: 10.000001 differs by 1e-06 and is omitted,
        // while 4 differs by -6 and its actual value is written.
        float temp = node.dfrt() - 10f;
        if (temp >= 5e-06 || temp <= -5e-06)
        {
            WriteAttribute(StringTable2.ezih(936595595), ValueFormatter.bvxm(node.dfrt()), false);
        }

        // The difference from 1 is compared here. The value is written only when it is at least
        // 5e-06 above 1 or at least 5e-06 below 1.
        temp = node.dfrv() - 1;
        if (temp >= 5e-06 || temp <= -5e-06)
        {
            WriteAttribute(StringTable2.ezih(936595678), ValueFormatter.bvxm(node.dfrv()), false);
        }

        if (!string.IsNullOrEmpty(node.aroy))
        {
            WriteAttribute(StringTable2.ezih(936656783), context.aupx(node.aroy) ?? node.aroy, false);
        }

        if (node.bkzw() != null && (!(node.bkzw() is XpsResource) || context.aupv((XpsResource)node.bkzw())))
        {
            string lang = context.aupw(node.bkzw());
            if (!string.IsNullOrEmpty(lang))
            {
                WriteAttribute(StringTable2.ezih(936603400), lang, false);
            }
        }
    }

    internal void EndStrokedElement(XpsStrokedElement node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    internal void WriteGlyphsElement(XpsGlyphsElement node)
    {
        output.bmpm(StringTable2.ezih(936603159));
        PushAttributeScope(node);

        // Any odd elzy triggers the fixed attribute, negative ones included, since -1 % 2 is -1.
        if (node.elzy() % 2 != 0)
        {
            WriteAttribute(StringTable2.ezih(937181851), StringTable2.ezih(936652012), false);
        }

        if (node.emaa() != null)
        {
            WriteImageAttribute(node.emaa(), StringTable2.ezih(936603598));
        }

        WriteAttribute(StringTable2.ezih(936603611), ValueFormatter.bvxm(node.emae()), false);
        WriteAttribute(StringTable2.ezih(936603617), node.emag(), false);
        WriteAttribute(StringTable2.ezih(936603170), ValueFormatter.bvxm(node.emai()), false);
        WriteAttribute(StringTable2.ezih(936603196), ValueFormatter.bvxm(node.emak()), false);

        if (node.emam())
        {
            WriteAttribute(StringTable2.ezih(937181867), StringTable2.ezih(936693061), false);
        }

        // emaq is preferred and written raw; emau is the fallback only when emaq is null or empty,
        // and nothing is written when both are empty.
        string temp = node.emaq();

        if (!string.IsNullOrEmpty(temp))
        {
            WriteRawAttribute(StringTable2.ezih(936603541), temp);
        }
        else
        {
            temp = node.emau();
            if (!string.IsNullOrEmpty(temp))
            {
                WriteAttribute(StringTable2.ezih(936603541), temp, false);
            }
        }


        // emao goes through output.bmpw rather than WriteAttribute, so it is not subject to the
        // empty checks used above.
        output.bmpw(StringTable2.ezih(937181882), node.emao());
        if (node.emav() != default(XpsStyleSimulations))
        {
            WriteAttribute(StringTable2.ezih(936603635), Enum.GetName(typeof(XpsStyleSimulations), node.emav()), false);
        }

        if (node.bycm() < 1f)
        {
            WriteAttribute(StringTable2.ezih(937181907), ValueFormatter.bvxm(node.bycm()), false);
        }

        if (!string.IsNullOrEmpty(node.aroy))
        {
            WriteAttribute(StringTable2.ezih(936656783), context.aupx(node.aroy) ?? node.aroy, false);
        }

        if (node.bkzw() != null &&
            (!(node.bkzw() is XpsResource) || context.aupv((XpsResource)node.bkzw())))
        {
            string temp2 = context.aupw(node.bkzw());
            if (!string.IsNullOrEmpty(temp2))
            {
                WriteAttribute(StringTable2.ezih(936603400), temp2, false);
            }
        }
    }

    internal void EndGlyphsElement(XpsGlyphsElement node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    internal void WritePathGeometry(XpsPathGeometry node)
    {
        output.bmpm(StringTable2.ezih(936603380));
        PushAttributeScope(node);

        if (node.gapw() != default(XpsFillRule))
        {
            WriteAttribute(StringTable2.ezih(936603289), Enum.GetName(typeof(XpsFillRule), node.gapw()), false);
        }

        // checkGeometry is false here, so the data is written even when the geometry's
        // __n351f3bcf1bf39565c148a2c5 is set.
        WriteGeometryData(node, StringTable2.ezih(936603300), false);
    }

    internal void EndPathGeometry(XpsPathGeometry node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    internal void WriteFigureStart(XpsPathFigure node)
    {
        output.bmpm(StringTable2.ezih(937181774));
        PushAttributeScope(node);
        if (node.ejzg())
        {
            WriteAttribute(StringTable2.ezih(937181789), StringTable2.ezih(936693061), false);
        }

        StringBuilder sb = new StringBuilder();
        // The start point is written as an X,Y pair formatted with bvxi.
        sb.Append(ValueFormatter.bvxi(node.ejzk().X)).Append(',').Append(ValueFormatter.bvxi(node.ejzk().Y));
        WriteAttribute(StringTable2.ezih(936601141), sb.ToString(), false);
        // The fixed attribute appears only when ejzm() is false; the same ejzm() check makes
        // WriteGeometryData give up on inline data for the whole geometry.
        if (!node.ejzm())
        {
            WriteAttribute(StringTable2.ezih(937181806), StringTable2.ezih(936640659), false);
        }
    }

    internal void EndFigure(XpsPathFigure node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    internal void WriteArcSegment(XpsArcSegment node)
    {
        output.bmpm(StringTable2.ezih(937181823));
        StringBuilder sb = new StringBuilder();
        sb.Append(ValueFormatter.bvxi(node.cwjo().X)).Append(',').Append(ValueFormatter.bvxi(node.cwjo().Y));
        WriteAttribute(StringTable2.ezih(937181710), sb.ToString(), false);
        // Resetting Length reuses one builder for the size pair instead of allocating another.
        sb.Length = 0;
        sb.Append(ValueFormatter.bvxi(node.cwjq().Width)).Append(',').Append(ValueFormatter.bvxi(node.cwjq().Height));
        WriteAttribute(StringTable2.ezih(936656726), sb.ToString(), false);
        WriteAttribute(StringTable2.ezih(937181722), ValueFormatter.bvxm(node.cwjs()), false);
        if (node.cwju())
        {
            WriteAttribute(StringTable2.ezih(937181742), StringTable2.ezih(936693061), false);
        }

        // Sweep direction is written even at its default, unlike the other enum attributes.
        WriteAttribute(StringTable2.ezih(937181757), Enum.GetName(typeof(XpsSweepDirection), node.cwjw()), false);
        WriteStrokedFlag(node);
        output.bmpn();
    }


    /// <summary>
    /// The three poly segment writers differ only in the name they open; WritePoints writes the
    /// same attributes for each.
    /// </summary>
    internal void WritePolyLineSegment(XpsPolyLineSegment node)
    {
        output.bmpm(StringTable2.ezih(937182144));
        WritePoints(node);
        output.bmpn();
    }

    internal void WritePolyBezierSegment(XpsPolyBezierSegment node)
    {
        output.bmpm(StringTable2.ezih(937182186));

        WritePoints(node);

        output.bmpn();
    }

    internal void WritePolyQuadraticSegment(XpsPolyQuadraticSegment node)
    {
        output.bmpm(StringTable2.ezih(937182194));
        WritePoints(node);
        output.bmpn();
    }

    /// <summary>
    /// Throws ArgumentException when the point array is null or empty rather than writing an empty
    /// attribute.
    /// </summary>
    private void WritePoints(PolylineBase node)
    {
        if (node.GetPoints() == null || node.GetPoints().Length == 0)
        {
            throw new ArgumentException(
                                        string.Format(StringTable2.ezih(937182097),
                                                      StringTable2.ezih(937182135),
                                                      StringTable2.ezih(937181774)));
        }

        StringBuilder sb = new StringBuilder();
        int i = 0;
        foreach (PointF temp in node.GetPoints())
        {
            sb.Append(ValueFormatter.bvxi(temp.X)).Append(',').Append(ValueFormatter.bvxi(temp.Y));
            // The separator goes only between pairs: two points yield two X,Y pairs with one space
            // between them and none after the last.
            if (++i < node.GetPoints().Length)
            {
                sb.Append(' ');
            }
        }

        if (sb.Length > 0)
        {
            WriteAttribute(StringTable2.ezih(937182135), sb.ToString(), false);
        }

        WriteStrokedFlag(node);
    }

    /// <summary>
    /// The attribute is added only when bwiz() is false; true leaves it implicit.
    /// </summary>
    private void WriteStrokedFlag(XpsSegment node)
    {
        if (!node.bwiz())
        {
            WriteAttribute(StringTable2.ezih(937182018), StringTable2.ezih(936640659), false);
        }
    }

    /// <summary>
    /// The brush's ToString() result becomes the attribute value.
    /// </summary>
    internal void WriteBrushColor(XpsBrush transform, string name)
    {
        WriteAttribute(name, transform.ToString(), false);
    }

    internal void WriteImageBrush(XpsImageBrush node)
    {
        output.bmpm(StringTable2.ezih(936601207));
        WriteAttribute(StringTable2.ezih(936656509), node.djoq().__n398d59dd7b2d09a5df8fee45(), false);
        WriteOpacityAttribute(node);
        output.bmpn();
    }

    /// <summary>
    /// Pushes and pops its own scope around the tile content, so it needs no separate End call.
    /// </summary>
    internal void WriteGlyphsText(XpsGlyphsText node)
    {
        output.bmpm(StringTable2.ezih(936601324));
        PushAttributeScope(node);
        WriteAttribute(StringTable2.ezih(936601331), node.etqu(), false);
        WriteTileBrushContent(node);
        PopAttributeScope();
        output.bmpn();
    }

    internal void WriteVisualBrushStart(XpsVisualBrush node)
    {
        output.bmpm(StringTable2.ezih(936603229));
        PushAttributeScope(node);
        WriteTileBrushContent(node);
    }

    internal void EndVisualBrush(XpsVisualBrush node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    /// <summary>
    /// Writes hacr and hact as X,Y,Width,Height lists formatted with bvxm, then tile mode, hacx,
    /// hacy and opacity; callers push a scope before calling it.
    /// </summary>
    internal void WriteTileBrushContent(XpsTileBrushBase node)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(ValueFormatter.bvxm(node.hacr().X)).Append(',').Append(ValueFormatter.bvxm(node.hacr().Y)).Append(',')
          .Append(ValueFormatter.bvxm(node.hacr().Width)).Append(',').Append(ValueFormatter.bvxm(node.hacr().Height));
        WriteAttribute(StringTable2.ezih(936601217), sb.ToString(), false);

        sb.Length = 0;
        sb.Append(ValueFormatter.bvxm(node.hact().X)).Append(',').Append(ValueFormatter.bvxm(node.hact().Y)).Append(',')
          .Append(ValueFormatter.bvxm(node.hact().Width)).Append(',').Append(ValueFormatter.bvxm(node.hact().Height));
        WriteAttribute(StringTable2.ezih(936601235), sb.ToString(), false);

        if (node.hacv() != default(XpsTileMode))
        {
            WriteAttribute(StringTable2.ezih(936601190), Enum.GetName(typeof(XpsTileMode), node.hacv()), false);
        }

        WriteAttribute(StringTable2.ezih(936601260), node.hacx(), false);
        WriteAttribute(StringTable2.ezih(936601154), node.hacy(), false);
        WriteOpacityAttribute(node);
    }

    internal void WriteLinearGradientBrush(XpsLinearGradientBrush node)
    {
        output.bmpm(StringTable2.ezih(936601113));
        PushAttributeScope(node);
        StringBuilder sb = new StringBuilder();
        sb.Append(ValueFormatter.bvxm(node.delq().X)).Append(',').Append(ValueFormatter.bvxm(node.delq().Y));
        WriteAttribute(StringTable2.ezih(936601141), sb.ToString(), false);
        sb.Length = 0;
        sb.Append(ValueFormatter.bvxm(node.dels().X)).Append(',')
          .Append(ValueFormatter.bvxm(node.dels().Y));
        WriteAttribute(StringTable2.ezih(936601540), sb.ToString(), false);

        WriteGradientAttributes(node);
    }

    internal void EndLinearGradientBrush(XpsLinearGradientBrush node)
    {
        PopAttributeScope();
        output.bmpn();
    }


    internal void WriteRadialGradientBrush(XpsRadialGradientBrush node)
    {
        output.bmpm(StringTable2.ezih(937182034));
        PushAttributeScope(node);
        StringBuilder sb = new StringBuilder();
        sb.Append(ValueFormatter.bvxm(node.cams().X)).Append(',').Append(ValueFormatter.bvxm(node.cams().Y));
        WriteAttribute(StringTable2.ezih(937182072), sb.ToString(), false);
        sb.Length = 0;
        sb.Append(ValueFormatter.bvxm(node.camu().X)).Append(',')
          .Append(ValueFormatter.bvxm(node.camu().Y));

        WriteAttribute(StringTable2.ezih(937181963), sb.ToString(), false);

        // camw and camy are always written, whatever their value.
        WriteAttribute(StringTable2.ezih(937181982), ValueFormatter.bvxm(node.camw()), false);
        WriteAttribute(StringTable2.ezih(937181992), ValueFormatter.bvxm(node.camy()), false);
        WriteGradientAttributes(node);
    }

    internal void EndRadialGradientBrush(XpsRadialGradientBrush node)
    {
        PopAttributeScope();
        output.bmpn();
    }

    /// <summary>
    /// Opens name plus a fixed suffix; the node argument is not read, and WriteGradientStopEnd only
    /// closes what this opened.
    /// </summary>
    internal void WriteGradientStopStart(XpsGradientBrush node, string name)
    {
        output.bmpm(name + StringTable2.ezih(937182010));
    }

    internal void WriteGradientStopEnd(XpsGradientBrush node, string name)
    {
        output.bmpn();
    }

    /// <summary>
    /// Shared by both gradient kinds after their own points are written; aqdo is always written,
    /// interpolation and spread only when non-default.
    /// </summary>
    internal void WriteGradientAttributes(XpsGradientBrush node)
    {
        if (node.aqdk() != default(XpsColorInterpolationMode))
        {
            WriteAttribute(StringTable2.ezih(937182413), Enum.GetName(typeof(XpsColorInterpolationMode), node.aqdk()), false);
        }

        if (node.aqdm() != default(XpsSpreadMethod))
        {
            WriteAttribute(StringTable2.ezih(936601557), Enum.GetName(typeof(XpsSpreadMethod), node.aqdm()), false);
        }

        WriteAttribute(StringTable2.ezih(936601127), node.aqdo(), false);
        WriteOpacityAttribute(node);
    }

    /// <summary>
    /// Written only below 1, so a value of 1 or more is left implicit.
    /// </summary>
    internal void WriteOpacityAttribute(XpsOpacityElement imageViewPort)
    {
        if (imageViewPort.haci() < 1f)
        {
            WriteAttribute(StringTable2.ezih(937181907), ValueFormatter.bvxm(imageViewPort.haci()), false);
        }
    }

    internal void WriteImageElement(XpsImageElement node)
    {
        output.bmpm(StringTable2.ezih(936601535));
        WriteAttribute(StringTable2.ezih(936656509), node.dtby().__n398d59dd7b2d09a5df8fee45(), false);
        WriteAttribute(StringTable2.ezih(936601420), ValueFormatter.bvxm(node.dtbz()), false);
        output.bmpn();
    }

    /// <summary>
    /// Starts a new scope for node and writes its brush-related attributes, recording each name so
    /// later resource references to it are skipped. An XpsBrushHolder with a non-null brush takes
    /// precedence; otherwise an XpsBrushedElement writes raw bycl or, failing that, geometry from
    /// bycj, and then bych. Any other node gets an empty scope.
    /// </summary>
    private void PushAttributeScope(XpsElementBase node)
    {
        attributeScopes.Push(new List<string>());
        if (node is XpsBrushHolder && ((XpsBrushHolder)node).__n351f3bcf1bf39565c148a2c5() != null)
        {
            attributeScopes.Peek().Add(StringTable2.ezih(936601174));
            WriteBrushColor(((XpsBrushHolder)node).__n351f3bcf1bf39565c148a2c5(), StringTable2.ezih(936601174));
        }
        else
        {
            XpsBrushedElement pdlNode;
            if ((pdlNode = node as XpsBrushedElement) == null)
            {
                return;
            }


            if (pdlNode.bycl() != null)
            {
                attributeScopes.Peek().Add(StringTable2.ezih(936603369));
                WriteRawAttribute(StringTable2.ezih(936603369), pdlNode.bycl());
            }
            else if (pdlNode.bycj() != null)
            {
                // checkGeometry is true, so the geometry is skipped entirely when its
                // __n351f3bcf1bf39565c148a2c5 is non-null.
                WriteGeometryData(pdlNode.bycj(), StringTable2.ezih(936603369), true);
            }

            if (pdlNode.bych() != null)
            {
                attributeScopes.Peek().Add(StringTable2.ezih(936603335));
                WriteBrushColor(pdlNode.bych(), StringTable2.ezih(936603335));
            }
        }
    }

    /// <summary>
    /// Discards the top list so the enclosing node's scope becomes current again; each call must
    /// match exactly one PushAttributeScope.
    /// </summary>
    private void PopAttributeScope()
    {
        Stack<List<string>> attrStack = attributeScopes;
        List<string> attrList = attrStack.Pop();
    }

    /// <summary>
    /// Returns true and opens output only when the label is not already recorded in the current
    /// scope; a matching EndResourceReference belongs only after a true result.
    /// </summary>
    internal bool TryWriteResourceReference(IHasLabel node)
    {
        bool attrsExist = !IsInCurrentScope(node.__nff9878936f90576caca52199());
        if (attrsExist)
        {
            // The opened name is the top of output.bmqg() joined to the label by a fixed
            // separator.
            output.bmpm(output.bmqg().Peek() + StringTable2.ezih(936669754) + node.__nff9878936f90576caca52199());
        }

        return attrsExist;
    }

    internal void EndResourceReference(IHasLabel node)
    {
        output.bmpn();
    }

    private void WriteGeometryData(XpsPathGeometry node, string name, bool checkGeometry)
    {
        // An empty geometry is given one open figure at the origin, mutating node, so at least one
        // figure is formatted.
        if (node.cpqf() == 0)
        {
            node.cpqa(new XpsPathFigure((ResourceCache)null, PointF.Empty, false));
        }

        // With checkGeometry set and __n351f3bcf1bf39565c148a2c5 non-null, nothing is written and
        // the name is not recorded.
        if (checkGeometry && node.__n351f3bcf1bf39565c148a2c5() != null)
        {
            return;
        }

        PointF currentPoint = PointF.Empty;
        StringBuilder sb = new StringBuilder();
        foreach (XpsPathFigure figureItem in node.gapy())
        {
            // A figure failing ejzm(), or one containing a segment that fails, abandons the whole
            // attribute; nothing is written and IsInCurrentScope keeps reporting the name as
            // absent.
            if (!figureItem.ejzm())
            {
                return;
            }

            if (!TryBuildFigureData(figureItem, out string temp, ref currentPoint))
            {
                return;
            }

            sb.Append(temp).Append(' ');
        }

        // A prefix is added only when __n351f3bcf1bf39565c148a2c5 is null and the fill rule is
        // non-default.
        string globla = node.__n351f3bcf1bf39565c148a2c5() == null
                    ? (node.gapw() == default(XpsFillRule) ? string.Empty : StringTable2.ezih(937182440))
                    : string.Empty;
        attributeScopes.Peek().Add(name);
        // Figures are joined by single spaces and the trailing space is trimmed.
        WriteAttribute(name, globla + sb.ToString().TrimEnd(' '), false);
    }

    private bool TryBuildFigureData(XpsPathFigure pathFigItem, out string result, ref PointF currentPoint)
    {
        result = null;
        StringBuilder sb = new StringBuilder();
        string header = pathFigItem.ejzi() ? StringTable2.ezih(936667942) : StringTable2.ezih(936798994);
        // When ejzi() is true the start is relative to currentPoint: a current point of (10,5) and
        // a start of (12,8) give 2,3; otherwise the absolute 12,8 is written.
        float diffX = pathFigItem.ejzk().X - (pathFigItem.ejzi() ? currentPoint.X : 0);
        float diffY = pathFigItem.ejzk().Y - (pathFigItem.ejzi() ? currentPoint.Y : 0);
        sb.Append(header).Append(ValueFormatter.bvxi(diffX)).Append(',').Append(ValueFormatter.bvxi(diffY)).Append(' ');
        currentPoint = pathFigItem.ejzk();
        foreach (XpsSegment item in pathFigItem.ejzf())
        {
            if (!item.bwiz())
            {
                return false;
            }

            string currentId = GetSegmentHeader(item, header);
            // FormatAttribute advances currentPoint by ref, keeping later relative coordinates
            // correct.
            sb.Append(item.FormatAttribute(currentId, ref currentPoint)).Append(' ');
        }

        if (pathFigItem.ejzg())
        {
            // A closed figure resets the current point to its start, so the next figure's relative
            // start is measured from here.
            currentPoint = pathFigItem.ejzk();
            sb.Append('Z');
        }

        result = sb.ToString();
        return true;
    }

    /// <summary>
    /// Picks one of two headers per segment kind according to bwjb(); an unlisted kind gets an
    /// empty header. The result is empty when it equals the figure header, so the same header is
    /// not written twice in a row.
    /// </summary>
    private string GetSegmentHeader(XpsSegment source, string seamentHeader)
    {
        string header = string.Empty;
        switch (source)
        {
            case XpsPolyLineSegment _:
                header = source.bwjb() ? StringTable2.ezih(936697372) : StringTable2.ezih(936799002);
                break;
            case XpsPolyBezierSegment _:
                header = source.bwjb() ? StringTable2.ezih(936697364) : StringTable2.ezih(936799058);
                break;
            case XpsPolyQuadraticSegment _:
                header = source.bwjb() ? StringTable2.ezih(936799347) : StringTable2.ezih(936799034);
                break;
            case XpsArcSegment _:
                header = source.bwjb() ? StringTable2.ezih(936799323) : StringTable2.ezih(936650765);
                break;
        }

        return header == seamentHeader ? string.Empty : header;
    }

    /// <summary>
    /// Only an XpsImageBrush whose haci() is at least 1 is written inline; a brush below 1 or of
    /// another kind is left out and its name is not recorded.
    /// </summary>
    private void WriteImageAttribute(XpsOpacityElement node, string name)
    {
        if (node.haci() < 1f)
        {
            return;
        }

        XpsImageBrush image;
        if ((image = node as XpsImageBrush) == null)
        {
            return;
        }

        attributeScopes.Peek().Add(name);
        WriteAttribute(name, image.djoq().__n398d59dd7b2d09a5df8fee45(), false);
    }

    internal bool IsInCurrentScope(string name)
    {
        return attributeScopes.Peek().Contains(name);
    }

    /// <summary>
    /// Every call in this file passes false, so values reach WriteAttributeString without passing
    /// through bmpy.
    /// </summary>
    private void WriteAttribute(string name, string value, bool escapeValue)
    {
        output.bmpj().WriteAttributeString(
                            name, escapeValue ? output.bmpy(value) : value);
    }

    /// <summary>
    /// Emits value as is through WriteRaw between the start and end attribute calls, instead of
    /// handing it to WriteAttributeString.
    /// </summary>
    private void WriteRawAttribute(string name, string value)
    {
        output.bmpj().WriteStartAttribute(name);
        output.bmpj().WriteRaw(value);
        output.bmpj().WriteEndAttribute();
    }
}
