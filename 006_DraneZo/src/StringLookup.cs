/*
 * Turns drawing calls into the body and dictionary of one page-sized object. CanvasElement routes
 * each element, path, image and stream call into one shared EntryWriter, which its path writer,
 * text painter and pen renderer also write into. When written out, it emits a dictionary and then
 * that content. Callers must pair the calls: DrawPath with RebuildPath, and ApplyElement with
 * ApplyGroup. Graphics state is saved and restored through the context session, and text is ended
 * before any other drawing. The file also holds a table of decoded strings and two serializable
 * operation classes, one that replays move, line and curve operands into a path builder and one
 * that passes a ConfigTable's count to the execution context.
 */
#nullable disable
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Holds one static array of strings decoded through StringDecoder2, filled once when the class is
/// first used.
/// </summary>
sealed class StringLookup : CharacterMapBase
{
    /// <summary>
    /// Several ids recur in this initializer, such as the first one, so the array holds repeated
    /// values at different positions.
    /// </summary>
    private static string[] exactSourceKeys =
    [
        StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581130737), StringDecoder2.GetString(1581130674), StringDecoder2.GetString(1581130323), StringDecoder2.GetString(1581130352),
        StringDecoder2.GetString(1581130283), StringDecoder2.GetString(1581130301), StringDecoder2.GetString(1581130283), StringDecoder2.GetString(1581130489), StringDecoder2.GetString(1581133130),
        StringDecoder2.GetString(1581133078), StringDecoder2.GetString(1581133284), StringDecoder2.GetString(1581133238), StringDecoder2.GetString(1581132806), StringDecoder2.GetString(1581130283),
        StringDecoder2.GetString(1581132998), StringDecoder2.GetString(1581132950), StringDecoder2.GetString(1581133666), StringDecoder2.GetString(1581133774), StringDecoder2.GetString(1581133717),
        StringDecoder2.GetString(1581130283), StringDecoder2.GetString(1581133745), StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581133412), StringDecoder2.GetString(1581133334),
        StringDecoder2.GetString(1581133548), StringDecoder2.GetString(1581133454), StringDecoder2.GetString(1581130283), StringDecoder2.GetString(1581133475), StringDecoder2.GetString(1581132107),
        StringDecoder2.GetString(1581132098), StringDecoder2.GetString(1581132055), StringDecoder2.GetString(1581132262), StringDecoder2.GetString(1581132198), StringDecoder2.GetString(1581131898),
        StringDecoder2.GetString(1581131972), StringDecoder2.GetString(1581131922), StringDecoder2.GetString(1581132669), StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581132580),
        StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581132745), StringDecoder2.GetString(1581132693), StringDecoder2.GetString(1581132391), StringDecoder2.GetString(1581132337),
        StringDecoder2.GetString(1581132417), StringDecoder2.GetString(1581132437), StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581135176),
        StringDecoder2.GetString(1580711850), StringDecoder2.GetString(1581135133), StringDecoder2.GetString(1581135139), StringDecoder2.GetString(1581135320), StringDecoder2.GetString(1581135346),
        StringDecoder2.GetString(1581135278), StringDecoder2.GetString(1581134914), StringDecoder2.GetString(1581134974), StringDecoder2.GetString(1581134869), StringDecoder2.GetString(1581135048),
        StringDecoder2.GetString(1581135082), StringDecoder2.GetString(1581134986), StringDecoder2.GetString(1581135018), StringDecoder2.GetString(1581135701), StringDecoder2.GetString(1581135620),
        StringDecoder2.GetString(1581135649), StringDecoder2.GetString(1581135810), StringDecoder2.GetString(1581135861), StringDecoder2.GetString(1581135768), StringDecoder2.GetString(1581135794),
        StringDecoder2.GetString(1581135442), StringDecoder2.GetString(1581135474), StringDecoder2.GetString(1581135405), StringDecoder2.GetString(1581135562), StringDecoder2.GetString(1581135587),
        StringDecoder2.GetString(1581135510), StringDecoder2.GetString(1581135543), StringDecoder2.GetString(1581134162), StringDecoder2.GetString(1581134087), StringDecoder2.GetString(1581134143),
        StringDecoder2.GetString(1581134295), StringDecoder2.GetString(1581134213), StringDecoder2.GetString(1581134244), StringDecoder2.GetString(1581133908), StringDecoder2.GetString(1581133838),
        StringDecoder2.GetString(1581133867), StringDecoder2.GetString(1581134023), StringDecoder2.GetString(1581134067), StringDecoder2.GetString(1581134012), StringDecoder2.GetString(1581134695),
        StringDecoder2.GetString(1581134615), StringDecoder2.GetString(1581134789), StringDecoder2.GetString(1581134843), StringDecoder2.GetString(1581134746), StringDecoder2.GetString(1581134405),
        StringDecoder2.GetString(1581134460), StringDecoder2.GetString(1581134355), StringDecoder2.GetString(1581134529), StringDecoder2.GetString(1581134587), StringDecoder2.GetString(1581134507),
        StringDecoder2.GetString(1581137223), StringDecoder2.GetString(1581137273), StringDecoder2.GetString(1581137172), StringDecoder2.GetString(1581137353), StringDecoder2.GetString(1581137405),
        StringDecoder2.GetString(1581137298), StringDecoder2.GetString(1581136988), StringDecoder2.GetString(1581137011), StringDecoder2.GetString(1581136948), StringDecoder2.GetString(1581137143),
        StringDecoder2.GetString(1581137063), StringDecoder2.GetString(1581137748), StringDecoder2.GetString(1581137669), StringDecoder2.GetString(1581137870), StringDecoder2.GetString(1581137909),
        StringDecoder2.GetString(1581137849), StringDecoder2.GetString(1581137492), StringDecoder2.GetString(1581137523), StringDecoder2.GetString(1581137462), StringDecoder2.GetString(1581137653),
        StringDecoder2.GetString(1581137595), StringDecoder2.GetString(1581136219), StringDecoder2.GetString(1581136138), StringDecoder2.GetString(1581136184), StringDecoder2.GetString(1581136350),
        StringDecoder2.GetString(1581136378), StringDecoder2.GetString(1581136296), StringDecoder2.GetString(1581135977), StringDecoder2.GetString(1581135908), StringDecoder2.GetString(1581136065),
        StringDecoder2.GetString(1581136117), StringDecoder2.GetString(1581136022), StringDecoder2.GetString(1581136725), StringDecoder2.GetString(1581136667), StringDecoder2.GetString(1581136835),
        StringDecoder2.GetString(1581136778), StringDecoder2.GetString(1581136821), StringDecoder2.GetString(1581136486), StringDecoder2.GetString(1581136386), StringDecoder2.GetString(1581136588),
        StringDecoder2.GetString(1581136610), StringDecoder2.GetString(1581136533),
        StringDecoder2.GetString(1581122895), StringDecoder2.GetString(1581122918), StringDecoder2.GetString(1581122878), StringDecoder2.GetString(1581123065), StringDecoder2.GetString(1581122993),
        StringDecoder2.GetString(1581122675), StringDecoder2.GetString(1581122614), StringDecoder2.GetString(1581122804), StringDecoder2.GetString(1581123405), StringDecoder2.GetString(1581123333),
        StringDecoder2.GetString(1581123549), StringDecoder2.GetString(1581123476), StringDecoder2.GetString(1581123173), StringDecoder2.GetString(1581123130), StringDecoder2.GetString(1581123314),
        StringDecoder2.GetString(1581121866), StringDecoder2.GetString(1581121795), StringDecoder2.GetString(1581122011), StringDecoder2.GetString(1581121944), StringDecoder2.GetString(1581121624),
        StringDecoder2.GetString(1581121565), StringDecoder2.GetString(1581121738), StringDecoder2.GetString(1581121673), StringDecoder2.GetString(1581121696), StringDecoder2.GetString(1581122408),
        StringDecoder2.GetString(1581122308), StringDecoder2.GetString(1581122353), StringDecoder2.GetString(1581122542), StringDecoder2.GetString(1581122432), StringDecoder2.GetString(1581122488),
        StringDecoder2.GetString(1581122128), StringDecoder2.GetString(1581122059), StringDecoder2.GetString(1581122082), StringDecoder2.GetString(1581122263), StringDecoder2.GetString(1581122185),
        StringDecoder2.GetString(1581122211), StringDecoder2.GetString(1581124954), StringDecoder2.GetString(1581124879), StringDecoder2.GetString(1581124896), StringDecoder2.GetString(1581125082),
        StringDecoder2.GetString(1581125004), StringDecoder2.GetString(1581125046), StringDecoder2.GetString(1581124728), StringDecoder2.GetString(1581124668), StringDecoder2.GetString(1581124833),
        StringDecoder2.GetString(1581124778), StringDecoder2.GetString(1581125484), StringDecoder2.GetString(1581125392), StringDecoder2.GetString(1581125588), StringDecoder2.GetString(1581125529),
        StringDecoder2.GetString(1581125186), StringDecoder2.GetString(1581125126), StringDecoder2.GetString(1581125322), StringDecoder2.GetString(1581125256), StringDecoder2.GetString(1581123919),
        StringDecoder2.GetString(1581123954), StringDecoder2.GetString(1581123894), StringDecoder2.GetString(1581124084), StringDecoder2.GetString(1581124026), StringDecoder2.GetString(1581123705),
        StringDecoder2.GetString(1581123644), StringDecoder2.GetString(1581123835), StringDecoder2.GetString(1581123766), StringDecoder2.GetString(1581124367), StringDecoder2.GetString(1581124549),
        StringDecoder2.GetString(1581124483), StringDecoder2.GetString(1581124190), StringDecoder2.GetString(1581124119), StringDecoder2.GetString(1581124332), StringDecoder2.GetString(1581124266),
        StringDecoder2.GetString(1581127008), StringDecoder2.GetString(1581126954), StringDecoder2.GetString(1581127106), StringDecoder2.GetString(1581127162), StringDecoder2.GetString(1581127057),
        StringDecoder2.GetString(1581126727), StringDecoder2.GetString(1581126773), StringDecoder2.GetString(1581126699), StringDecoder2.GetString(1581126864), StringDecoder2.GetString(1581126805),
        StringDecoder2.GetString(1581127517), StringDecoder2.GetString(1581127427), StringDecoder2.GetString(1581127616), StringDecoder2.GetString(1581127583), StringDecoder2.GetString(1581127245),
        StringDecoder2.GetString(1581127181), StringDecoder2.GetString(1581127374), StringDecoder2.GetString(1581127416), StringDecoder2.GetString(1581127347), StringDecoder2.GetString(1581125896),
        StringDecoder2.GetString(1581125940), StringDecoder2.GetString(1581126128), StringDecoder2.GetString(1581126069), StringDecoder2.GetString(1581125759), StringDecoder2.GetString(1581125688),
        StringDecoder2.GetString(1581125876), StringDecoder2.GetString(1581126479), StringDecoder2.GetString(1581126406), StringDecoder2.GetString(1581126619), StringDecoder2.GetString(1581126572),
        StringDecoder2.GetString(1581126224), StringDecoder2.GetString(1581126168), StringDecoder2.GetString(1581126336), StringDecoder2.GetString(1581126280), StringDecoder2.GetString(1581126320),
        StringDecoder2.GetString(1581129078), StringDecoder2.GetString(1581129012), StringDecoder2.GetString(1581129210), StringDecoder2.GetString(1581129122), StringDecoder2.GetString(1581128803),
        StringDecoder2.GetString(1581128750), StringDecoder2.GetString(1581128915)
    ];
}
/// <summary>
/// A single page surface. It gathers content operators in contentWriter and keeps the indices of
/// links and child objects in a list that is created on first use.
/// </summary>
internal sealed class CanvasElement : IndexedItem6
{
    /// <summary>
    /// The page size given to the constructor. It is written as the rectangle (0, 0, pageWidth,
    /// pageHeight) in WriteDictionary and can be read back through GetWidth and GetHeight.
    /// </summary>
    private readonly float pageWidth;
    private readonly float pageHeight;
    /// <summary>
    /// The one content buffer for the page. pathWriter, textPainter and penRenderer all write into
    /// it, so their output stays in call order.
    /// </summary>
    private readonly EntryWriter contentWriter;
    private readonly GeometryPathWriter pathWriter;
    private readonly TextPainter textPainter;
    private readonly PenRenderer penRenderer;
    /// <summary>
    /// Stays null until GetChildren is first called. WriteDictionary leaves out the children entry
    /// while it is null.
    /// </summary>
    private StringListWriter children;

    /// <summary>
    /// Sets up the writers, resets the session state and writes the flip transform before any
    /// content. Drawing calls made later therefore start from a known state.
    /// </summary>
    public CanvasElement(GenerationContext generationContext, float width, float height, int index = 0)
        : base(generationContext, index)
    {
        pageWidth = width;
        pageHeight = height;
        contentWriter = new EntryWriter(context);
        pathWriter = new GeometryPathWriter(contentWriter);
        textPainter = new TextPainter(context, contentWriter);
        penRenderer = new PenRenderer(context, context.GetCodeGen(), contentWriter);
        context.GetSession().ResetState();
        // The matrix (1, 0, 0, -1, 0, height) negates y and shifts it by the page height. On a
        // 792-high page, y = 0 maps to 792 and y = 792 maps to 0.
        context.GetSession().DrawTiledImage(new TransformMatrix4(1, 0, 0, -1, 0, height), contentWriter);
        // The origin annotation is built after the flip has been applied to the session, so
        // TransformBounds maps PointF.Empty through that flip. It is registered through csjr under
        // one more than the name table's czwc() value.
        TextAnnotation2 origin = CreateAnnotation(PointF.Empty);
        context.GetWriter().csjr(GetContext().GetNameTable().czwc() + 1, origin);
    }

    /// <summary>
    /// Only closes any open text block. Callers use it before content that must not fall inside
    /// text mode.
    /// </summary>
    public void Refresh()
    {
        textPainter.EndText();
    }

    /// <summary>
    /// Opens the state for an element. ApplyGroup must later close it with the same element so that
    /// the push and pop conditions agree.
    /// </summary>
    public void ApplyElement(IDocumentHolder2 element)
    {
        textPainter.EndText();
        PushElementState(element, false);
    }

    /// <summary>
    /// Pops the state opened by ApplyElement. It then adds a link for the fill if there is one,
    /// after the pop, so the link bounds use the outer transform.
    /// </summary>
    public void ApplyGroup(StyledElement3 group)
    {
        PopElementState(group, false);

        if (group.GetFill() != null)
            AddLink(group.GetFill());
    }

    /// <summary>
    /// Wraps the text in its own push and pop. The border link is added while the element's state
    /// is still active, so its bounds go through that state's transform.
    /// </summary>
    public void ApplyImage(TextBlock2 block)
    {
        PushElementState(block, false);
        textPainter.ShowText(block);
        if (block.GetBorder() != null)
        {
            AddLink(block.GetBorder());
        }

        PopElementState(block, false);
    }

    /// <summary>
    /// Starts a path. The state pushed here stays open until RebuildPath writes the paint operator
    /// and pops it, so the two must be called in pairs on the same path.
    /// </summary>
    public void DrawPath(GraphicsPath2 path)
    {
        textPainter.EndText();

        // Checks the value passed to WriteStroke before any output. If no handler is set, a failed
        // check is ignored and drawing goes on. The error is thrown only when a handler exists and
        // its call returns false.
        if (path.__n667b7d698a93aeaba841b06a() != null && !GetContext().GetState().auqj(path.__n667b7d698a93aeaba841b06a(),
            out ValidationError error))
        {
            var errorHandler = GetContext().GetSettings().ehhf();
            if (errorHandler != null && !errorHandler.__naaa9c2b0195e069dfd5214fc(error))
            {
                throw error;
            }
        }

        // IsBound forces the push even when HasNoContent is false. RebuildPath uses the same test
        // so that the pop matches.
        PushElementState(path, ValidityChecks.IsBound(path));
        if (path.GetStrokePaint() != null)
        {
            penRenderer.WritePaint(path.GetStrokePaint(), false, path.GetTree());
        }

        // If WriteStroke throws a SourceWrapper, the handler decides what happens. When the
        // handler returns true the method returns early, and the state pushed above is left for
        // RebuildPath to close.
        if (path.__n667b7d698a93aeaba841b06a() != null)
        {
            try
            {
                penRenderer.WriteStroke(path.__n667b7d698a93aeaba841b06a());
            }
            catch (SourceWrapper sourceError)
            {
                if (GetContext().GetSettings().ehhf() != null &&
                    GetContext().GetSettings().ehhf().__naaa9c2b0195e069dfd5214fc(sourceError))
                {
                    return;
                }

                throw;
            }
        }
    }

    /// <summary>
    /// Closes a path begun by DrawPath. It writes the operator chosen by BuildPaintOperator, adds
    /// the clip-path link while the path's state is still active, and then pops.
    /// </summary>
    public void RebuildPath(GraphicsPath2 path)
    {
        contentWriter.WriteStringLine(BuildPaintOperator(path));
        if (path.GetClipPath() != null)
        {
            AddLink(path.GetClipPath());
        }

        PopElementState(path, ValidityChecks.IsBound(path));
    }

    /// <summary>
    /// Picks the painting operator from two checks: GetStrokePaint and the value used for
    /// WriteStroke. A '*' is appended when the fill mode is not Winding.
    /// </summary>
    private static string BuildPaintOperator(GraphicsPath2 path)
    {
        StringBuilder sb = new ();
        // When both values are set, a decoded operator is chosen by IsClosed, followed by '*' for
        // a non-Winding fill. For example, a closed Alternate path gets the first decoded string
        // plus '*'.
        if (path.GetStrokePaint() != null && path.__n667b7d698a93aeaba841b06a() != null)
        {
            sb.Append(path.IsClosed() ? StringDecoder2.GetString(1580711592) : StringDecoder2.GetString(1580727562));
            if (path.GetFillRule() != FillMode.Winding)
            {
                sb.Append('*');
            }
        }
        else if (path.GetStrokePaint() != null)
        {
            // Only GetStrokePaint is set, so the result is 'f', or 'f*' when the fill mode is not
            // Winding.
            sb.Append('f');
            if (path.GetFillRule() != FillMode.Winding)
                sb.Append('*');
        }
        else if (path.__n667b7d698a93aeaba841b06a() != null)
        {
            // Only the stroke value is set, so the closed or open decoded operator is used and the
            // fill mode is ignored.
            sb.Append(path.IsClosed() ? StringDecoder2.GetString(1580565707) : StringDecoder2.GetString(1580566002));
        }
        // When neither value is set, the result is an empty string, and RebuildPath still writes
        // it as a line.
        return sb.ToString();
    }

    /// <summary>
    /// This method and the next three hand the shape straight to pathWriter, which writes into the
    /// same content buffer.
    /// </summary>
    public void FillShape(ClosedPath shape)
    {
        pathWriter.EnterDwp(shape);
    }

    public void StrokeShape(ClosedPath shape)
    {
        pathWriter.LeaveDwp(shape);
    }

    public void ClipShape(PointPath shape)
    {
        pathWriter.VisitUby(shape);
    }

    public void ApplyTransform(PathShape3 shape)
    {
        pathWriter.VisitWzo(shape);
    }

    /// <summary>
    /// Ends text before drawing. When crop margins are set and not zero, the bounds are grown with
    /// ExpandRectangleF before WriteImage receives them.
    /// </summary>
    public void DrawImage(EditableImage image)
    {
        textPainter.EndText();

        var rectf = image.GetBounds();
        if (!CropMargins.IsNullOrZero(image.GetImageOptions()))
        {
            rectf = image.GetImageOptions().ExpandRectangleF(rectf);
        }

        // Uses the image's own bytes. The overload below is the same except that it takes the data
        // from its caller.
        penRenderer.WriteImage(image.GetBytes(), image.GetImageOptions(), rectf, image.GetContext(), true, image);

        if (image.GetAttributes() != null)
        {
            AddLink(image.GetAttributes());
        }
    }

    /// <summary>
    /// Same steps as DrawImage(EditableImage), except that imageData replaces image.GetBytes() as
    /// the data given to WriteImage.
    /// </summary>
    public void DrawImage(EditableImage image, byte[][] imageData)
    {
        textPainter.EndText();

        var rectf = image.GetBounds();
        if (!CropMargins.IsNullOrZero(image.GetImageOptions()))
        {
            rectf = image.GetImageOptions().ExpandRectangleF(rectf);
        }

        penRenderer.WriteImage(imageData, image.GetImageOptions(), rectf, image.GetContext(), true, image);

        if (image.GetAttributes() != null)
        {
            AddLink(image.GetAttributes());
        }
    }

    /// <summary>
    /// Ends text and then leaves all stream output to penRenderer. The data and mask callbacks are
    /// passed through unchanged.
    /// </summary>
    public void RenderStream(int streamIndex, Size pixelSize, SizeF displaySize, Action<System.IO.Stream> writeData, Action<System.IO.Stream> writeMask)
    {
        textPainter.EndText();
        penRenderer.WriteStreamImage(streamIndex, pixelSize, displaySize, writeData, writeMask);
    }

    /// <summary>
    /// Each registration adds the child's formatted index to the children list. That list is
    /// created on first use, so registering anything makes WriteDictionary emit the list.
    /// </summary>
    internal void RegisterChild(PageBuilderBase child)
    {
        GetChildren().Add(child.FormatIndex());
    }

    internal void RegisterNode(BoxElement node)
    {
        GetChildren().Add(node.FormatIndex());
    }

    /// <summary>
    /// Writes the dictionary first and the content buffer after it. Every drawing call must happen
    /// before this, or its output is not included.
    /// </summary>
    public override void Write(ContentWriter3 writer)
    {
        WriteDictionary(writer);
        contentWriter.Write(writer);
    }

    void WriteDictionary(ContentWriter3 writer)
    {
        // Registers this object with the writer before its dictionary starts.
        writer.AddEntry(this);

        writer.WriteDictionaryStart();

        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580247805));
        writer.WriteNamedString(StringDecoder2.GetString(1580292350), context.GetNameTable().FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580247793), contentWriter.FormatIndex());
        // For example, a 612 by 792 page is written as the rectangle 0 0 612 792.
        writer.WriteNamedRectangle(StringDecoder2.GetString(1580248296), new RectangleF(0, 0, pageWidth, pageHeight));
        // This extra entry is written only when the context is not enabled.
        if (!context.IsEnabled())
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580247724), StringDecoder2.GetString(1580247715));
        }

        // Writes the raw key and then each stored index, only if at least one child or link was
        // added.
        if (children != null)
        {
            writer.WriteRaw(StringDecoder2.GetString(1580250465));
            children.WriteItems(writer);
        }

        writer.WriteDictionaryEnd();

        writer.WriteTrailer();
    }

    /// <summary>
    /// Does nothing unless forced or HasNoContent is true. PopElementState repeats this test, which
    /// keeps pushes and pops balanced.
    /// </summary>
    private void PushElementState(IDocumentHolder2 element, bool assertActivityAvailable)
    {
        if (assertActivityAvailable || ValidityChecks.HasNoContent(element))
        {
            textPainter.EndText();

            context.GetSession().PushState(contentWriter);
            // When HasInvalidBounds is true, the element's tree is written as a transform inside
            // the new saved state.
            if (ValidityChecks.HasInvalidBounds(element))
                context.GetSession().DrawTiledImage(element.GetTree(), contentWriter);

            // Writes the element's clip path and then a decoded operator line, so the clip applies
            // until the matching pop.
            if (ValidityChecks.HasChildren(element))
            {
                GeometryPathWriter paint = new (contentWriter);
                var clipPath = element.__n9706d7f453362f6b42adca51();
                // The matrix is applied to the object that DeepCopy returns, and the element's own
                // accessor is left alone. This step is skipped when the tree's ffry() returns
                // true.
                if (clipPath.GetTree() != null && !clipPath.GetTree().ffry())
                {
                    clipPath = clipPath.DeepCopy();
                    clipPath.ApplyMatrix(clipPath.GetTree());
                }

                clipPath.__n8434553e4cedd6c23429b2a2(paint);
                contentWriter.WriteStringLine(StringDecoder2.GetString(1580885103));
            }
        }
    }

    private void PopElementState(IDocumentHolder2 element, bool assertActivityAvailable)
    {
        // The same condition as the push. If a pop did not follow a matching push, the session's
        // state stack would not balance.
        if (!(assertActivityAvailable || ValidityChecks.HasNoContent(element)))
        {
            return;
        }

        textPainter.EndText();

        context.GetSession().PopState(contentWriter);
    }

    private void AddLink(ElementKey key)
    {
        // The bounds go through the session's current transform, so where this is called relative
        // to pushes and pops changes the rectangle. The link is stored as a child and also handed
        // to the writer through csjq.
        BoundedRenderable link = new (context, context.GetSession().TransformBounds(key.GetBounds()), SlideJumpAction.FromJump(key));
        GetChildren().Add(link.FormatIndex());
        context.GetWriter().csjq(link);
    }

    /// <summary>
    /// Registers an annotation under the point's prefix. When the ehgc() level is above zero and
    /// the point does not start with the marker, it also calls emun with that prefix and level.
    /// </summary>
    public void AddTextElement(LabeledPoint point)
    {
        TextAnnotation2 topOfText = CreateAnnotation(point.GetPosition());
        context.GetWriter().csjr(point.GetPrefix(), topOfText);

        int delegateLevel = context.GetSettings().ehgc();
        if (delegateLevel > 0)
        {
            if (!point.StartsWithMarker())
                context.GetReader().emun(point.GetPrefix(), delegateLevel, topOfText);
        }
    }

    /// <summary>
    /// Calls emun only for labels whose order is below ehfy(). For example, with ehfy() = 3, orders
    /// 0, 1 and 2 pass and 3 does not.
    /// </summary>
    public void AddPointElement(PositionedLabel label)
    {
        TextAnnotation2 bottomOfText = CreateAnnotation(label.GetLocation());

        int warningLevel = context.GetSettings().ehfy();
        if (label.GetOrder() < warningLevel)
        {
            context.GetReader().emun(label.GetLabel(), label.GetOrder(), bottomOfText);
        }
    }

    /// <summary>
    /// Pairs this page's index with the position mapped by the session's current transform, so the
    /// result depends on the state active at call time.
    /// </summary>
    private TextAnnotation2 CreateAnnotation(PointF position)
    {
        return new TextAnnotation2(FormatIndex(), context.GetSession().TransformBounds(position));
    }

    public float GetWidth()
    {
        return pageWidth;
    }

    public float GetHeight()
    {
        return pageHeight;
    }

    /// <summary>
    /// Lazily creates the list. Writing the list is tied to it being non-null.
    /// </summary>
    private StringListWriter GetChildren()
    {
        return children ??= new StringListWriter();
    }
}


/// <summary>
/// A serializable operation that replays queued path operands into a PathBuilder15. Its kind name
/// is a decoded string.
/// </summary>
[Serializable]
sealed class TransformSerializer : ElementSet
{
    /// <summary>
    /// Six slots set up by the field initializer. Field initializers also run for the serialization
    /// constructor.
    /// </summary>
    private float[] matrix = new float[6];
    private ObjectArrayList operands;

    public TransformSerializer()
    {
    }
    /// <summary>
    /// Reads nothing from info, so a deserialized instance has the default matrix and a null
    /// operands list until Process runs.
    /// </summary>
    public TransformSerializer(SerializationInfo info, StreamingContext streamingContext)
    {
    }
    public override string GetKindName() => StringDecoder2.GetString(1581228671);

    /// <summary>
    /// Each pass pops a command string and then its coordinates in x, y order, until the list is
    /// empty. Each coordinate must be a boxed float, because a null makes .Value throw.
    /// </summary>
    void ApplyOperations(PathBuilder15 builder)
    {
        while (operands.GetCount() > 0)
        {
            string str = (string)operands.__n8c4763d5e04cbe367d5eecd8();
            // Two decoded strings select MoveTo and LineTo, each taking two operands. Any other
            // string is treated as a curve and takes six operands.
            if (str.Equals(StringDecoder2.GetString(1580665457)))
            {
                float x = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float y = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                builder.MoveTo(x, y);
            }
            else if (str.Equals(StringDecoder2.GetString(1580665348)))
            {
                float x = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float y = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                builder.LineTo(new PointF(x, y));
            }
            else   // curveto
            {
                float x1 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float y1 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float x2 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float y2 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float x3 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                float y3 = ((float?)operands.__n8c4763d5e04cbe367d5eecd8()).Value;
                builder.CurveTo(x1, y1, x2, y2, x3, y3);
            }
        }
    }
    /// <summary>
    /// Replaces operands with a new empty list, reverses the collection taken from the current
    /// scope, and always returns true.
    /// </summary>
    public override bool Process(ExecutionContext executionContext)
    {
        operands = new ObjectArrayList();
        executionContext.GetCurrentScope().__necadd9279643f3ae1051e6f0().Reverse();
        return true;
    }
}
/// <summary>
/// A serializable operation whose allowed types are limited to ConfigTable. It passes a table's
/// count on to the execution context.
/// </summary>
[Serializable]
sealed class TypeArraySerializer : ProviderRegistry4
{
    private bool initialized = false;

    /// <summary>
    /// The initializer sets initialized to false before this body runs, so every new instance calls
    /// InitializeAllowedTypes.
    /// </summary>
    public TypeArraySerializer() {
        if (!initialized) 
        {
            InitializeAllowedTypes(); 
            initialized = true;
        }
    }
    /// <summary>
    /// Does not call InitializeAllowedTypes, so allowedTypes is not set by this class for a
    /// deserialized instance.
    /// </summary>
    public TypeArraySerializer(SerializationInfo info, StreamingContext streamingContext) { }
    public override string GetKindName() => StringDecoder2.GetString(1580369175);

    void InitializeAllowedTypes()
    {
        allowedTypes = [typeof(ConfigTable)];
    }
    /// <summary>
    /// Takes a ConfigTable from the execution context, passes its Count() back through the context,
    /// and always returns true.
    /// </summary>
    public override bool Process(ExecutionContext executionContext)
    {
        ConfigTable table = executionContext.__n47b0497eb5bbeb3d80c36688();
        executionContext.__n72e6ed4ee229fc2652542484(table.Count());
        return true;
    }
}
