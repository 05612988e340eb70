/*
 * Writes a drawing tree as SVG markup. Export creates a UTF-8 XML writer without a byte-order mark
 * over the stream and passes this visitor to the drawable's lvn; the Visit overrides all write
 * through that writer, so none can run before Export. Groups, text, paths and raster images are
 * written as they are visited. Gradient and image fills are instead stored in deferredFills under
 * a numeric id and referenced from the shape by attribute. They are written only at document end,
 * together with the style rules gathered in the two aef collections and any embedded fonts. One
 * counter, nextId, numbers fills, images and clip paths alike.
 */
using System;
using System.IO;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Collections;

internal sealed class SvgWriter : ShapeVisitor
{
    private hdh fileNamer;
    private XmlStreamWriter writer;
    private SvgOptions options;
    private SvgFormatter formatter;
    private aef textStyles;
    private aef strokeStyles;
    private dg fontEmbedder;
    private ifo fontContext;
    private string shapeIdPrefix;
    /// <summary>
    /// Counter behind NextId. It starts at 0 and only grows, so every id drawn from one writer is
    /// distinct.
    /// </summary>
    private long nextId;

    /// <summary>
    /// When false, WriteImage saves raster bytes to a file named by fileNamer instead of embedding
    /// them as Base64.
    /// </summary>
    private bool embedImages = true;

    /// <summary>
    /// 存储临时对象对应的id
    /// </summary>
    private Hashtable deferredFills = new Hashtable();

    public SvgWriter(AbstractTextRenderer renderer, SvgOptions options) : base(renderer)
    {
        string graphPrefix, fontPrefix, pageSuffix;
        this.fontContext = new ifo();
        this.options = options;
        this.fileNamer = new hdh(options.bngt());
        // bngs() switches several things together: the value passed to SvgFormatter (3 or 9), the
        // empty default value, and, in VisitDocumentStart, unindented output.
        this.formatter = new SvgFormatter(options.bngs() ? 3 : 9);
        string defaultValue;
        defaultValue = options.bngs() ? String.Empty : StringTable.xjd(-301352363);
        this.fontContext.bmkl(defaultValue);

        // A negative bngq() leaves the page suffix empty. Otherwise the formatted number and a
        // separator are appended to both style prefixes and to the value built by
        // GetShapeIdPrefix.
        if (options.bngq() < 0)
            pageSuffix = string.Empty;
        else
            pageSuffix = NumberFormatter.aped(options.bngq()) + StringTable.xjd(-301353922);
        graphPrefix = options.bngp() + StringTable.xjd(-301285976);
        graphPrefix = graphPrefix + pageSuffix;
        textStyles = new aef(graphPrefix, defaultValue, formatter);

        fontPrefix = options.bngp() + StringTable.xjd(-301225878);
        fontPrefix = fontPrefix + pageSuffix;
        strokeStyles = new aef(fontPrefix, defaultValue, formatter);

        // fontEmbedder exists only when bngw() is true, and every use of it below checks bngw()
        // again.
        if (options.bngw())
        {
            fontEmbedder = new dg(fontContext);
        }
        bsni(true);
    }

    public void Export(IDrawable2 drawable, Stream stream)
    {
        System.Text.Encoding encoding;
        encoding = new System.Text.UTF8Encoding(false);

        writer = new XmlStreamWriter(stream, encoding);

        drawable.lvn(this);

        writer.Flush();
    }

    public override void VisitDocumentStart(SizedElement element)
    {
        if (options.bngs())
        {
            writer.SetFormatting(IndentMode.None);
        }
        else
        {
            writer.SetFormatting(IndentMode.Indented);
        }

        // The root element opens here. After it, one element is opened and closed at once and two
        // more are left open. VisitDocumentEnd closes those two, writes the definitions and then
        // closes the root.
        writer.WriteStandalone(true);
        writer.WriteSimpleElement(StringTable.xjd(-301400933));

        writer.WriteEscapedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301285984));
        writer.WriteEscapedAttribute(StringTable.xjd(-301286009), StringTable.xjd(-301285899));

        if (options.bngu())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301208695), StringTable.xjd(-301257938));
            writer.WriteEscapedAttribute(StringTable.xjd(-301208699), StringTable.xjd(-301257938));
            // With bngu() set, the dimensions go into a third attribute scaled from points to
            // pixels by 96/72, so a 720×540 element becomes 960×720. Otherwise they are written
            // directly with a suffix.
            writer.WriteEscapedAttribute(StringTable.xjd(-301255297), StringTable.xjd(-301251683) + Format(element.GetWidth() * 96f / 72f) + StringTable.xjd(-301352415) + Format(element.GetHeight() * 96f / 72f));
        }
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301208695), Format(element.GetWidth()) + StringTable.xjd(-301412079));
            writer.WriteEscapedAttribute(StringTable.xjd(-301208699), Format(element.GetHeight()) + StringTable.xjd(-301412079));
        }

        writer.WriteSimpleElement(StringTable.xjd(-301453139));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301285942));
        writer.WriteFullEndElement();

        writer.WriteSimpleElement(StringTable.xjd(-301453139));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301286086));

        writer.WriteSimpleElement(StringTable.xjd(-301453139));
        writer.WriteEscapedAttribute(StringTable.xjd(-301358941), StringTable.xjd(-301286101));

        // This extra element is written and closed only when bngr() is false.
        if (!options.bngr())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301286114));
            writer.WriteEscapedAttribute(StringTable.xjd(-301208695), StringTable.xjd(-301257938));
            writer.WriteEscapedAttribute(StringTable.xjd(-301208699), StringTable.xjd(-301257938));
            writer.WriteEscapedAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301286133));
            writer.WriteFullEndElement();
        }
    }

    public override void VisitDocumentEnd(SizedElement element)
    {
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        // Deferred fills are written after every shape has been visited, because only then is
        // deferredFills complete.
        WriteDeferredFills();
        WriteDefinitions();
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }

    private void WriteDefinitions()
    {
        writer.WriteSimpleElement(StringTable.xjd(-301286137));
        writer.WriteSimpleElement(StringTable.xjd(-301208447));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357884), StringTable.xjd(-301426441));
        writer.WriteRawString(StringTable.xjd(-301286020));
        // The accumulated text from each aef collection's sfb() is written raw between two fixed
        // strings, after all class names have been handed out during the visits.
        writer.WriteRawString(textStyles.sfb());
        writer.WriteRawString(strokeStyles.sfb());
        writer.WriteRawString(StringTable.xjd(-301286036));
        writer.WriteFullEndElement();
        if (options.bngw())
        {
            fontEmbedder.lec(writer);
        }
        writer.WriteFullEndElement();
    }

    private void WriteDeferredFills()
    {
        writer.WriteSimpleElement(StringTable.xjd(-301286137));
        foreach (long key in this.deferredFills.Keys)
        {
            Object aw = this.deferredFills[(object)key];
            // bui entries come from WriteImageBytes. The image size is scaled by the stored
            // transform's Elements[0] and Elements[3], the horizontal and vertical scale terms, so
            // a 40×20 image with scales 2 and 0.5 becomes 80×10; rotation and shear terms are not
            // applied.
            if (aw is bui)
            {
                //对应图片的情况
                writer.WriteSimpleElement(StringTable.xjd(-301286054));
                WriteAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301286060) + key.ToString());
                WriteAttribute(StringTable.xjd(-301286074), StringTable.xjd(-301288789));

                bui xe = (bui)aw;
                RenderRequest bb = xe.acbu();
                ImageMetrics db = bb.azqm();
                float w = (Single)db.aokb();
                float h = (Single)db.aokc();
                if (xe.acbt() != null)
                {
                    w = w * xe.acbt().Elements[0];
                    h = h * xe.acbt().Elements[3];
                }
                WriteAttribute(StringTable.xjd(-301208695), w);
                WriteAttribute(StringTable.xjd(-301208699), h);
                bb.azqg(new SizeF(w, h));
                WriteImage(bb);
                writer.WriteFullEndElement();
            }
            else if (aw is TwoPointGradientBrush)
            {
                //对应色块的情况
                TwoPointGradientBrush bd = (TwoPointGradientBrush)aw;
                writer.WriteSimpleElement(StringTable.xjd(-301288802));
                WriteAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301286060) + key.ToString());
                WriteAttribute(StringTable.xjd(-301288831), bd.GetStartPoint().X);
                WriteAttribute(StringTable.xjd(-301236449), bd.GetEndPoint().X);
                WriteAttribute(StringTable.xjd(-301288712), bd.GetStartPoint().Y);
                WriteAttribute(StringTable.xjd(-301288713), bd.GetEndPoint().Y);
                WriteAttribute(StringTable.xjd(-301288722), StringTable.xjd(-301288789));
                writer.WriteSimpleElement(StringTable.xjd(-301363937));
                WriteAttribute(StringTable.xjd(-301288750), StringTable.xjd(-301355666));

                string sCam;
                sCam = jwh.bvou(bd.GetStartColor());
                WriteAttribute(StringTable.xjd(-301288755), sCam);
                // Alpha becomes opacity in the range 0 to 1; for example, A of 128 gives about
                // 0.502.
                float sAlpha = bd.GetStartColor().A / 255f;
                WriteAttribute(StringTable.xjd(-301288900), sAlpha);
                writer.WriteFullEndElement();

                writer.WriteSimpleElement(StringTable.xjd(-301363937));
                //顺序不可以变化，很重要
                WriteAttribute(StringTable.xjd(-301288750), StringTable.xjd(-301362082));
                WriteAttribute(StringTable.xjd(-301288755), jwh.bvou(bd.GetEndColor()));
                sAlpha = bd.GetEndColor().A / 255f;
                WriteAttribute(StringTable.xjd(-301288900), sAlpha);
                writer.WriteFullEndElement();
                writer.WriteFullEndElement();
            }

            // This is a separate if, tested for every entry. The gradient's end points are the
            // left and right ends of the brush rectangle's horizontal midline, mapped through the
            // brush transform.
            if (aw is System.Drawing.Drawing2D.LinearGradientBrush)
            {
                //渐变ID填充
                System.Drawing.Drawing2D.LinearGradientBrush lb;
                lb = (System.Drawing.Drawing2D.LinearGradientBrush) aw;
                System.Drawing.Drawing2D.ColorBlend vb;
                System.Drawing.Color[] lc;
                System.Drawing.RectangleF rect = lb.Rectangle;
                PointF[] ps = new PointF[2];
                System.Drawing.Drawing2D.Matrix mv = lb.Transform;
                ps[0] = new PointF(rect.Left, rect.Top + rect.Height / 2);
                ps[1] = new PointF(rect.Right, rect.Top + rect.Height / 2);
                mv.TransformPoints(ps);

                writer.WriteSimpleElement(StringTable.xjd(-301288802));
                WriteAttribute(StringTable.xjd(-301379500), StringTable.xjd(-301286060) + key.ToString());
                WriteAttribute(StringTable.xjd(-301288831), ps[0].X);
                WriteAttribute(StringTable.xjd(-301288712), ps[0].Y);
                WriteAttribute(StringTable.xjd(-301236449), ps[1].X);
                WriteAttribute(StringTable.xjd(-301288713), ps[1].Y);
                WriteAttribute(StringTable.xjd(-301288722), StringTable.xjd(-301288789));

                vb = lb.InterpolationColors;
                lc = vb.Colors;

                float[] va = vb.Positions;
                string position;
                int i;

                for (i = 0; i <= (lc.Length - 1); i++)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301363937));
                    //顺序不可以变化，很重要
                    position = Convert.ToString(va[i] * 100, CultureInfo.InvariantCulture) + StringTable.xjd(-301423968);
                    WriteAttribute(StringTable.xjd(-301288750), position);
                    var color = jwh.bvou(lc[i]);
                    WriteAttribute(StringTable.xjd(-301288755), color);
                    float alpha = lc[i].A / 255f;
                    WriteAttribute(StringTable.xjd(-301288900), alpha);
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
        }

        writer.WriteFullEndElement();
    }

    private string WriteClipPath(FilledShape clip)
    {
        // The clip definition is wrapped in its own container element, and all three elements
        // opened here are closed before returning.
        writer.WriteSimpleElement(StringTable.xjd(-301286137));
        writer.WriteSimpleElement(StringTable.xjd(-301288927));
        string sMod = GetShapeIdPrefix();
        long idPre = NextId();

        // The id is the shape prefix followed by the next counter value, so it cannot collide with
        // another id from this writer that uses the same prefix.
        string sID = sMod + idPre.ToString();

        WriteAttribute(StringTable.xjd(-301379500), sID);

        writer.WriteSimpleElement(StringTable.xjd(-301288942));
        // Built with both flags true, whereas VisitShapeStyle uses the two-argument constructor
        // and passes false to BuildPath.
        PathDataWriter pathWriter = new PathDataWriter((AbstractTextRenderer)null, formatter, true);
        string sPath = pathWriter.BuildPath(clip, true);

        WriteAttribute(StringTable.xjd(-301457252), sPath);
        writer.WriteFullEndElement();

        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
        return sID;
    }

    public override void VisitGroupStart(DrawingElement element)
    {
        //是否生成自己的图形
        bool bOwnGraph;

        string sGraphID = string.Empty;

        // The clip definition is written before the group element opens, so it lands as a
        // preceding sibling and the group can reference its id.
        bOwnGraph = TransformRules.nbg(element);

        if (bOwnGraph)
        {
            sGraphID = WriteClipPath(element.GetClip());
        }

        writer.WriteSimpleElement(StringTable.xjd(-301453139));
        // The non-short-circuit | evaluates both sides; the body runs if there is a transform or a
        // clip. Inside, an identity transform is left out.
        if ((element.GetTransform() != null) | bOwnGraph)
        {
            if (element.GetTransform() != null && !element.GetTransform().IsIdentity)
            {
                float[] fs;
                System.Text.StringBuilder sbr;
                fs = element.GetTransform().Elements;
                sbr = new System.Text.StringBuilder(64);

                // The six matrix elements go out as M11, M12, M21, M22, OffsetX, OffsetY, the same
                // order as SVG's six-value matrix form, so a scale of 2 with an offset of 10,5
                // gives 2,0,0,2,10,5.
                sbr.Append(StringTable.xjd(-301288945));
                sbr.Append(Format(fs[0]));
                sbr.Append(",");
                sbr.Append(Format(fs[1]));
                sbr.Append(",");
                sbr.Append(Format(fs[2]));
                sbr.Append(",");

                sbr.Append(Format(fs[3]));
                sbr.Append(",");

                sbr.Append(Format(fs[4]));
                sbr.Append(",");

                sbr.Append(Format(fs[5]));
                sbr.Append(")");

                WriteAttribute(StringTable.xjd(-301358941), sbr.ToString());
            }

            if (bOwnGraph)
            {
                WriteAttribute(StringTable.xjd(-301288839), StringTable.xjd(-301288855) + sGraphID + StringTable.xjd(-301355198));
            }
        }

        if (element.GetFlag())
        {
            WriteAttribute(StringTable.xjd(-301288859), StringTable.xjd(-301288881));
        }

        // When the style opens this extra nested element, VisitGroupEnd repeats the same test to
        // close it, so the style and its aqwe() result must not change between the two calls.
        if ((element.GetStyle() != null) && !element.GetStyle().aqwe())
        {
            writer.WriteSimpleElement(StringTable.xjd(-301288514));
            WriteAttribute(StringTable.xjd(-301288522), element.GetStyle().aqwf());
        }
    }

    public override void VisitGroupEnd(DrawingElement element)
    {
        if ((element.GetStyle() != null) && !element.GetStyle().aqwe())
        {
            writer.WriteFullEndElement();
        }
        // Closes the group element opened in VisitGroupStart; the clip container was already
        // closed by WriteClipPath.
        writer.WriteFullEndElement();
    }

    public override void VisitTextRun(TextDecoration text)
    {
        float x;
        float y;
        // When the font's ajax() is false, the text is replaced by the result of ReverseIfMatch
        // before anything else below reads it.
        if (!text.GetFont().ajax())
            text.SetText(TextHelpers.ReverseIfMatch(text.GetText()));


        // Bold is tested first, so when both flags are set the bold shift wins. With a measured
        // height of 12, bold moves y up by 8 and italic moves it down by 4.
        if (text.IsBoldSet())
        {
            y = (Single)text.GetLocation().Y - text.MeasureSize().Height / 1.5F;
        }
        else if (text.IsItalicSet())
        {
            y = (Single)text.GetLocation().Y + text.MeasureSize().Height / 3;
        }
        else
        {
            y = (Single)text.GetLocation().Y;
        }

        string fName = textStyles.sfb(text.GetFont(), text.GetColor());

        if (options.bngw())
        {
            fontEmbedder.leb(text.GetFont()).amka(text.GetText());
        }
        x = (Single)text.GetLocation().X;
        ehm[] aStrings;
        aStrings = text.GetTextRuns();

        // Each run gets its own element at the current x, and all share y, the class and the
        // transform. x advances by the run's arei(), so runs of width 30 and 20 starting at x 10
        // sit at 10 and 40.
        foreach (ehm sInst in aStrings)
        {
            string runText = sInst.areh();
            writer.WriteSimpleElement(StringTable.xjd(-301361690));
            WriteAttribute(StringTable.xjd(-301208323), x);
            WriteAttribute(StringTable.xjd(-301255337), y);
            WriteAttribute(StringTable.xjd(-301241661), fName);

            if (text.Transform() != null)
            {
                if (!text.Transform().IsIdentity)
                {
                    float[] fs = text.Transform().Elements;
                    System.Text.StringBuilder sbr = new System.Text.StringBuilder(64);

                    sbr.Append(StringTable.xjd(-301288945));
                    sbr.Append(Format(fs[0]));
                    sbr.Append(",");
                    sbr.Append(Format(fs[1]));
                    sbr.Append(",");
                    sbr.Append(Format(fs[2]));
                    sbr.Append(",");

                    sbr.Append(Format(fs[3]));
                    sbr.Append(",");

                    sbr.Append(Format(fs[4]));
                    sbr.Append(",");

                    sbr.Append(Format(fs[5]));
                    sbr.Append(")");

                    WriteAttribute(StringTable.xjd(-301358941), sbr.ToString());

                }
            }

            writer.WriteText(runText);
            writer.WriteFullEndElement();
            x = x + sInst.arei();
        }
    }

    private string WriteImage(RenderRequest image)
    {
        string sFill;
        // Image ids use their own fixed prefix plus the shared counter, not GetShapeIdPrefix.
        sFill = StringTable.xjd(-301379246) + NextId().ToString();
        Aspose.Cells.Drawing.ImageType imType;
        imType = image.azql();
        switch (imType)
        {
            case Aspose.Cells.Drawing.ImageType.Jpeg:
            case Aspose.Cells.Drawing.ImageType.Png:
            case Aspose.Cells.Drawing.ImageType.Bmp:
            case Aspose.Cells.Drawing.ImageType.Gif:
                writer.WriteSimpleElement(StringTable.xjd(-301426464));
                WriteAttribute(StringTable.xjd(-301379500), sFill);
                WriteAttribute(StringTable.xjd(-301208323), image.azqi().X);
                WriteAttribute(StringTable.xjd(-301255337), image.azqi().Y);
                WriteAttribute(StringTable.xjd(-301208695), image.azqj().Width);
                WriteAttribute(StringTable.xjd(-301208699), image.azqj().Height);
                WriteAttribute(StringTable.xjd(-301255319), StringTable.xjd(-301365065));
                // When not embedding, File.Create overwrites any file of that name and the stream
                // is disposed even if the write fails. The attribute then takes bgyw applied to
                // the saved file name.
                if (!this.embedImages)
                {
                    string sFile;
                    sFile = fileNamer.bgyw(image.azql());
                    System.IO.Stream sw = System.IO.File.Create(sFile);

                    try
                    {
                        sw.Write(image.azqk(), 0, image.azqk().Length);
                    }
                    finally
                    {
                        if (sw != null) ((System.IDisposable)sw).Dispose();
                    }

                    WriteAttribute(StringTable.xjd(-301288522), fileNamer.bgyw(sFile));
                }
                else
                {
                    string ext = string.Empty;

                    switch (image.azql())
                    {
                        case Aspose.Cells.Drawing.ImageType.Bmp:
                            ext = StringTable.xjd(-301258330);
                            break;
                        case Aspose.Cells.Drawing.ImageType.Jpeg:
                            ext = StringTable.xjd(-301258684);
                            break;
                        case Aspose.Cells.Drawing.ImageType.Png:
                            ext = StringTable.xjd(-301219036);
                            break;
                        case Aspose.Cells.Drawing.ImageType.Gif:
                            ext = StringTable.xjd(-301258663);
                            break;
                    }

                    // The embedded reference is the per-type prefix chosen above, followed by the
                    // Base64 text of the raw bytes.
                    WriteAttribute(StringTable.xjd(-301288522), ext + System.Convert.ToBase64String(image.azqk()));

                }
                writer.WriteFullEndElement();
                break;

            case Aspose.Cells.Drawing.ImageType.Wmf:
            // Metafiles are rendered into a DrawingElement and visited by this same writer, so
            // their content comes out as ordinary groups, paths and text at this point in the
            // document.
            case Aspose.Cells.Drawing.ImageType.Emf:
                ////矢量图形，写几何
                PageRenderer2 sen;
                DrawingElement element;
                sen = new PageRenderer2(bsne());
                element = sen.Render(image, bsnf());
                element.SetFlag(image.azqn());
                element.Accept(this);
                // Types other than the six listed write nothing, though the id is still drawn and
                // returned.
                break;
        }
        return sFill;
    }

    public override void VisitImage(RenderRequest image)
    {
        WriteImage(image);
    }

    public override void VisitShapeStyle(FilledShape shape)
    {
        //注意顺序，不可改变
        writer.WriteSimpleElement(StringTable.xjd(-301288942));
        PathDataWriter pathWriter = new PathDataWriter((AbstractTextRenderer)null, formatter);
        string sPath = pathWriter.BuildPath(shape, false);
        WriteAttribute(StringTable.xjd(-301457252), sPath);
        StrokePen oFill = shape.qkl();
        if (oFill != null)
        {
            oFill.bgds();

            bool hasStyleClass;
            hasStyleClass = false;
            // A gradient stroke brush is deferred by id and leaves hasStyleClass false, so the pen
            // is also described by inline attributes. Any other pen becomes a class from
            // strokeStyles and gets no inline attributes.
            if (oFill.bgec() != null && (object)oFill.bgec() is LinearGradientBrush)
            {
                long vectorGraph = NextId();
                deferredFills[vectorGraph] = shape.qkl().bgec();

                WriteAttribute(StringTable.xjd(-301286145), StringTable.xjd(-301288539) + vectorGraph.ToString() + StringTable.xjd(-301355198));
            }
            else
            {
                hasStyleClass = true;

                string sFill = strokeStyles.sfb(oFill, false);

                WriteAttribute(StringTable.xjd(-301241661), sFill);
            }

            if (!hasStyleClass)
            {
                WriteAttribute(StringTable.xjd(-301286179), oFill.bgdt());

                // The bgdy() test against gzy.bgef picks which pair of inline values is written:
                // those from bgdu and bgdx, or those from bgdw and the array formatted from the
                // pen.
                if (shape.qkl().bgdy() == gzy.bgef)
                {
                    WriteAttribute(StringTable.xjd(-301286206), jwh.bvou(oFill.bgdu()).ToLower());
                    WriteAttribute(StringTable.xjd(-301286347), formatter.FormatLineJoin(oFill.bgdx()).ToLower());
                }
                else
                {
                    WriteAttribute(StringTable.xjd(-301286206), jwh.bvou(oFill.bgdw()).ToLower());
                    WriteAttribute(StringTable.xjd(-301286369), formatter.FormatArray(jwh.bvou(oFill)));
                }
            }
        }
        object brush = shape.qkm();
        if (brush != null)
        {
            if (brush is SolidBrush)
            {
                SolidBrush ba = (SolidBrush) brush;
                WriteAttribute(StringTable.xjd(-301252996), ba.Color);
                // Opacity is written only for translucent colours; A of 51 gives 0.2, while fully
                // opaque fills carry no opacity attribute.
                if( ba.Color.A != 255)
                {
                    WriteAttribute(StringTable.xjd(-301288566), ba.Color.A / 255f);
                }
            }
            else if (brush is System.Drawing.TextureBrush)
            {
                System.Drawing.TextureBrush tb = brush as System.Drawing.TextureBrush;
                WriteTextureFill(tb);
            }
            else if (brush is HatchBrushWrapper)
            {
                WritePatternFill((HatchBrushWrapper)brush);
            }
            else if (brush is TwoPointGradientBrush)
            {
                TwoPointGradientBrush ft = (TwoPointGradientBrush)brush;
                long ggp = NextId();
                // The two-point gradient is stored for WriteDeferredFills, and the fill refers to
                // it by id.
                deferredFills[ggp] = ft;
                WriteAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301288539) + ggp.ToString() + StringTable.xjd(-301355198));

            }
        }
        else
        {
            // A null brush gets an explicit fixed fill value, whereas a brush of any type not
            // tested above gets no fill attribute at all.
            WriteAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301365065));
        }
        if ((shape.qkn() != null) && !shape.qkn().IsIdentity)
        {
            WriteAttribute(StringTable.xjd(-301358941), StringTable.xjd(-301288945) + formatter.FormatMatrix(shape.qkn()) + StringTable.xjd(-301355198));
        }
    }

    public override void VisitOutline(LineShape2 line)
    {
        StrokePen oFill = line.Style();
        if (oFill != null)
        {
            oFill.bgds();
            //注意顺序，不可改变
            writer.WriteSimpleElement(StringTable.xjd(-301288942));
            // The line is written as a complete path from StartPoint to EndPoint and closed at
            // once, unlike VisitShapeStyle, whose element stays open.
            string sPath = StringTable.xjd(-301251731) + formatter.FormatPoint(line.StartPoint()) + StringTable.xjd(-301288449) + formatter.FormatPoint(line.EndPoint());
            WriteAttribute(StringTable.xjd(-301457252), sPath);

            string sFill = strokeStyles.sfb(oFill, false);
            WriteAttribute(StringTable.xjd(-301241661), sFill);
            WriteAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301365065));
            writer.WriteFullEndElement();
        }
    }

    private void WritePatternFill(System.Drawing.Brush brush)
    {
        // Hatch patterns become cached image bytes drawn at their natural size from the origin,
        // tiled and with no transform, so WriteDeferredFills does not scale them.
        byte[] bytes = PatternCache.GetCachedImage((HatchBrushWrapper)brush);

        ImageMetrics si = ImageLoader.LoadImageInfo(bytes);
        RectangleF rcDest = new RectangleF(0, 0, (Single)si.aokb(), (Single)si.aokc());

        WriteImageBytes(bytes, rcDest, WrapMode.Tile, null);
    }

    private void WriteTextureFill(System.Drawing.TextureBrush brush)
    {

        // Any failure while converting or loading the texture is swallowed, and the shape gets an
        // explicit none fill; the temporary object is always disposed.
        bmq bs = new bmq(brush);

        try
        {
            // Only failures after conversion reach the catch; an exception from ConvertStream
            // still leaves the method, with bs disposed by the finally.
            byte[] bytes = ImageHelper.ConvertStream(bs);
            try
            {
                ImageMetrics si = ImageLoader.LoadImageInfo(bytes);
                RectangleF rcDest = new RectangleF(0, 0, (Single)si.aokb(), (Single)si.aokc());

                // A clone of the brush transform is stored with the deferred image, and its scale
                // terms later size the pattern.
                WriteImageBytes(bytes, rcDest, brush.WrapMode, (System.Drawing.Drawing2D.Matrix)brush.Transform.Clone());


            }
            catch
            {
                WriteAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301365065));
            }
        }
        finally
        {
            ((System.IDisposable)bs).Dispose();
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="bytes">图像的字节流</param>
    /// <param name="rcDest">对应的矩形</param>
    /// <param name="wrapMode">对应的图片填充模式</param>
    /// <param name="transform">对应的变换矩阵</param>
    internal string WriteImageBytes(byte[] bytes, System.Drawing.RectangleF rcDest, System.Drawing.Drawing2D.WrapMode wrapMode, System.Drawing.Drawing2D.Matrix transform)
    {
        // The fill reference is written on the element currently open, so this must be called
        // while a path element from VisitShapeStyle is open. The image and transform are kept in a
        // bui under a new id.
        RenderRequest b = new RenderRequest(rcDest.Location, rcDest.Size, bytes);

        bui bb = new bui();

        bb.acbt(b);
        bb.acbt(transform);
        long vectorGraph;
        vectorGraph = NextId();
        deferredFills[vectorGraph] = bb;

        WriteAttribute(StringTable.xjd(-301252996), StringTable.xjd(-301288539) + vectorGraph.ToString() + StringTable.xjd(-301355198));

        // Always returns an empty string; the id exists only in the written attribute.
        return string.Empty;
    }

    public override void VisitShapeStyleEnd(FilledShape shape)
    {
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// 写属性的简单方式，减少代码
    /// </summary>
    private void WriteAttribute(System.String name, float value)
    {
        // Floats go through formatter.FormatNumber, so their text follows the formatter built from
        // bngs() in the constructor.
        writer.WriteEscapedAttribute(name, Format(value));
    }

    /// <summary>
    /// 写属性的简单方式，减少代码
    /// </summary>
    private void WriteAttribute(string name, Color value)
    {
        writer.WriteEscapedAttribute(name, jwh.bvou(value));
    }

    /// <summary>
    /// 写属性的简单方式，减少代码
    /// </summary>
    private void WriteAttribute(string name, string value)
    {
        writer.WriteEscapedAttribute(name, value);
    }

    private System.String Format(System.Single value)
    {
        return formatter.FormatNumber(value);
    }

    /// <summary>
    /// 新的ID分配器
    /// </summary>
    private long NextId()
    {
        long id;
        // Post-increment: the first call returns 0, the next returns 1, and so on.
        id = this.nextId;
        this.nextId = this.nextId + 1;
        return id;
    }

    private string GetShapeIdPrefix()
    {
        // Built once on first use and cached, so options changed afterwards do not affect later
        // ids.
        if (this.shapeIdPrefix == null)
        {
            this.shapeIdPrefix = this.options.bngp() + StringTable.xjd(-301288459) + (this.options.bngq() < 0 ? string.Empty : NumberFormatter.aped(this.options.bngq()) + StringTable.xjd(-301353922));
        }

        return shapeIdPrefix;
    }
}
