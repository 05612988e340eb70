/*
 * Builds rendering objects by choosing one of two concrete types for each interface from a
 * RenderFlags2 value: Default picks one family and Alternate the other. Any other value throws
 * ArgumentOutOfRangeException, usually with a message taken from StringDecoder2. Most methods take
 * the flag as a parameter. Others read it from a store's GetAttributeNames() or a context's
 * Resources, so the new object matches the context it will serve. Several overloads delegate to
 * simpler ones and fill in defaults. The session, command and query builders have a Default branch
 * only; Alternate throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ObjectFactory6
{
    /// <summary>
    /// These two do not branch; the flag is handed straight to the constructor.
    /// </summary>
    public static IDocumentNode5 CreateLayer(RenderFlags2 flags) => new ObservableWrapper(flags);
    public static ITextState CreateSurface(RenderFlags2 flags) => new TextStateWrapper(flags);

    public static IPageContext2 CreateMatrix(IAttributeStore store)
    {
        // The flag comes from the store itself, and the same store is passed into whichever
        // renderer is chosen.
        return store.GetAttributeNames() switch
        {
            RenderFlags2.Default => new GraphicsRenderer2(store),
            RenderFlags2.Alternate => new PdfGraphicsRenderer(store),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580698809)),
        };
    }

    /// <summary>
    /// Same choice as CreateMatrix, with the matrix also given to the renderer's constructor.
    /// </summary>
    public static IPageContext2 CreateMatrixWithOptions(IAttributeStore store, IMatrix matrix)
    {
        return store.GetAttributeNames() switch
        {
            RenderFlags2.Default => new GraphicsRenderer2(store, matrix),
            RenderFlags2.Alternate => new PdfGraphicsRenderer(store, matrix),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580698809)),
        };
    }

    /// <summary>
    /// Both branches construct the matrix with no arguments.
    /// </summary>
    public static IMatrix CreateStyle(RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new TransformMatrix5();
            case RenderFlags2.Alternate:
                return new MatrixAdapter();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117703));
        }
    }

    /// <summary>
    /// The result's type follows flags, not the runtime type of matrix, so a matrix from either
    /// family can be rebuilt as the other. An unknown flag throws before matrix is read.
    /// </summary>
    public static IMatrix CreateStyleWithOptions(RenderFlags2 flags, IMatrix matrix)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new TransformMatrix5(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
            case RenderFlags2.Alternate:
                return new MatrixAdapter(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117720));
        }
    }

    /// <summary>
    /// The six components go to either constructor in the order received: m11, m12, m21, m22,
    /// offsetX, offsetY.
    /// </summary>
    public static IMatrix CreateStyleFromBounds(float m11, float m12, float m21, float m22, float offsetX, float offsetY, RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new TransformMatrix5(m11, m12, m21, m22, offsetX, offsetY);
            case RenderFlags2.Alternate:
                return new MatrixAdapter(m11, m12, m21, m22, offsetX, offsetY);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117741));
        }
    }

    /// <summary>
    /// Only the Default type receives value and context; the Alternate type gets source alone. The
    /// fallback exception here carries no message.
    /// </summary>
    public static IFloatSetting CreateTransform(IByteCursor source, double value, RenderFlags2 flags, IPageContext2 context)
    {
        return flags switch
        {
            RenderFlags2.Default => new StrokeStyle2(source, value, context),
            RenderFlags2.Alternate => new ScaledGlyphRun(source),
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    public static IPathBuilder7 CreateBorder(RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                // Each branch returns a new, empty path builder.
                return new GraphicsPathBuilder2();
            case RenderFlags2.Alternate:
                return new PathShape2();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117734));
        }
    }

    /// <summary>
    /// An unknown flag throws inside CreateBorder before MoveTo runs; otherwise the path starts at
    /// (x, y).
    /// </summary>
    public static IPathBuilder7 CreateBorderWithSize(RenderFlags2 flags, float x, float y)
    {
        IPathBuilder7 path = CreateBorder(flags);
        path.MoveTo(x, y);
        return path;
    }

    public static IRelativeLocation CreateFill(RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new RegionShape();
            case RenderFlags2.Alternate:
                return new RegionClip();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117755));
        }
    }

    /// <summary>
    /// Both families receive the same source and value; CreateGradientWithStops adds context.
    /// </summary>
    public static IOperationScope CreateGradient(IByteCursor source, double value, RenderFlags2 flags)
    {
        return flags switch
        {
            RenderFlags2.Default => new FillBrush(source, value),
            RenderFlags2.Alternate => new ImagePaint(source, value),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117900)),
        };
    }

    public static IOperationScope CreateGradientWithStops(IByteCursor source, double value, RenderFlags2 flags, IPageContext2 context)
    {
        return flags switch
        {
            RenderFlags2.Default => new FillBrush(source, value, context),
            RenderFlags2.Alternate => new ImagePaint(source, value, context),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117889)),
        };
    }

    /// <summary>
    /// x and y go to the chosen constructor unchanged.
    /// </summary>
    public static IScalePair CreatePadding(RenderFlags2 flags, float x, float y)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new PointValue3(x, y);
            case RenderFlags2.Alternate:
                return new PointWrapper(x, y);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117914));
        }
    }

    /// <summary>
    /// The family follows the context's Resources. This overload passes default(int?), which is
    /// null, as the last argument.
    /// </summary>
    public static IPaintEventArgs CreateCell(IPageContext2 context, bool first, bool second, IImageProcessor processor)
    {
        return context.Resources switch
        {
            RenderFlags2.Default => new BitmapElement(first, second, processor, default(int?)),
            RenderFlags2.Alternate => new ConfiguredOptions(first, second, processor, default(int?)),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117935)),
        };
    }

    /// <summary>
    /// Same choice as CreateCell, with values and index passed through unchanged.
    /// </summary>
    public static IPaintEventArgs CreateCellWithOptions(IPageContext2 context, bool first, bool second, IImageProcessor processor, INamedValueMap values, int? index)
    {
        return context.Resources switch
        {
            RenderFlags2.Default => new BitmapElement(first, second, processor, values, index),
            RenderFlags2.Alternate => new ConfiguredOptions(first, second, processor, values, index),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117935)),
        };
    }

    public static IFontMetrics3 CreateDocumentPart(
        IPageContext2 context,
        IDocumentNode3 font,
        ElementBinder binder,
        bool isSimple,
        double width,
        Dictionary<int, CoordinatePair2> glyphSizes,
        GlyphMode mode,
        double scale,
        double offset,
        bool isVisible)
    {
        // Forwards everything with isVertical set to false.
        return CreateDocumentPartWithOptions(context, font, binder, isSimple, width, glyphSizes, mode, scale, offset, isVisible, false);
    }

    public static IFontMetrics3 CreateDocumentPartWithOptions(
        IPageContext2 context,
        IDocumentNode3 font,
        ElementBinder binder,
        bool isSimple,
        double width,
        Dictionary<int, CoordinatePair2> glyphSizes,
        GlyphMode mode,
        double scale,
        double offset,
        bool isVisible,
        bool isVertical)
    {
        // Each branch casts context to its renderer type, so Resources must agree with the
        // context's concrete class or the cast throws InvalidCastException. Default passes the
        // renderer's FlipTransform; Alternate passes null in that position. The constructors take
        // scale before mode, the reverse of this method's parameter order.
        switch (context.Resources)
        {
            case RenderFlags2.Default:
                return new NamedValueBase(context, binder, isSimple, width, glyphSizes, scale, mode, offset, ((GraphicsRenderer2)context).FlipTransform, isVisible, isVertical, font);
            case RenderFlags2.Alternate:
                return new FontCacheCleaner((PdfGraphicsRenderer)context, binder, isSimple, width, glyphSizes, scale, mode, offset, null, isVisible, isVertical, font);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117935));
        }
    }

    public static IFontMetrics3 CreateTextDocument(IPageContext2 context, string text, IDocumentNode3 font, double fontSize)
    {
        // The binder is keyed by the text and gets one glyph entry per UTF-16 unit, in order.
        ElementBinder binder = new ElementBinder();
        binder.SetKey(text);
        binder.SetElements(new List<GlyphInfo3>());
        // Keyed by character code, so a repeated character writes the same size again instead of
        // adding an entry.
        Dictionary<int, CoordinatePair2> glyphSizes = new Dictionary<int, CoordinatePair2>(text.Length);

        for (int index = 0; index < text.Length; index++)
        {
            char ch = text[index];
            GlyphInfo glyph = font.Encoding.GetGlyph(ch);
            // Glyph width is scaled from font units to the requested size, and height is fontSize
            // itself. For example, a width of 500 with a unit width of 250 at fontSize 12 gives
            // 500 / 250 * 12 = 24 wide and 12 high.
            glyphSizes[ch] = new CoordinatePair2(font.FontSet.GetWidth(glyph) / font.FontSet.GetUnitWidth() * fontSize, fontSize);
            // Each entry records its index in text, the character twice, the glyph, its size and
            // 0.
            binder.GetElements().Add(new GlyphInfo3(index, ch, ch, glyph, glyphSizes[ch], 0d));
        }

        // The total width comes from MeasureString, not from adding up the per-glyph widths.
        double width = font.FontSet.MeasureString(text, fontSize);

        // Same dispatch and casts as CreateDocumentPartWithOptions, fixed to isSimple true, scale
        // 0, GlyphMode.Normal, offset 0, isVisible true and isVertical false.
        switch (context.Resources)
        {
            case RenderFlags2.Default:
                return new NamedValueBase(context, binder, true, width, glyphSizes, 0d, GlyphMode.Normal, 0d, ((GraphicsRenderer2)context).FlipTransform, true, false, font);
            case RenderFlags2.Alternate:
                return new FontCacheCleaner((PdfGraphicsRenderer)context, binder, true, width, glyphSizes, 0d, GlyphMode.Normal, 0d, null, true, false, font);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117935));
        }
    }

    /// <summary>
    /// ownsBitmap is passed unchanged to either image type.
    /// </summary>
    public static IImageSource2 CreateImage(RenderFlags2 flags, Bitmap bitmap, IImageProcessor processor, bool ownsBitmap)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new BitmapWrapper(bitmap, processor, ownsBitmap);
            case RenderFlags2.Alternate:
                return new TiffPage(bitmap, processor, ownsBitmap);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117947));
        }
    }

    public static IImageSource2 CreateImageWithScale(RenderFlags2 flags, Bitmap bitmap, IImageProcessor processor, bool ownsBitmap, double scale)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new BitmapWrapper(bitmap, processor, ownsBitmap, scale);
            case RenderFlags2.Alternate:
                return new TiffPage(bitmap, processor, ownsBitmap, scale);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117836));
        }
    }

    /// <summary>
    /// Delegates with a null processor; CreateImageSimpleWithScale does the same for the scaled
    /// variant.
    /// </summary>
    public static IImageSource2 CreateImageSimple(RenderFlags2 flags, Bitmap bitmap, bool ownsBitmap)
    {
        return CreateImage(flags, bitmap, null, ownsBitmap);
    }

    public static IImageSource2 CreateImageSimpleWithScale(RenderFlags2 flags, Bitmap bitmap, bool ownsBitmap, double scale)
    {
        return CreateImageWithScale(flags, bitmap, null, ownsBitmap, scale);
    }

    public static IElementVisitor2 CreateWrapper(RenderFlags2 flags, Bitmap bitmap)
    {
        // The image is built before the switch with ownsBitmap false. An unknown flag therefore
        // throws inside CreateImage with that method's message, and this method's own default
        // branch is never reached.
        IImageSource2 image = CreateImageSimple(flags, bitmap, false);

        switch (flags)
        {
            case RenderFlags2.Default:
                return new StreamOwner(image);
            case RenderFlags2.Alternate:
                return new ContextHolder3(image);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117825));
        }
    }

    public static IVectorSource CreateSeriesWrapper(RenderFlags2 flags, Bitmap bitmap, double[] values)
    {
        // As in CreateWrapper, an invalid flag fails in CreateImageSimple first. values goes
        // unchanged to the chosen series type.
        IImageSource2 image = CreateImageSimple(flags, bitmap, false);

        switch (flags)
        {
            case RenderFlags2.Default:
                return new WeightedSample(image, values);
            case RenderFlags2.Alternate:
                return new SeriesView(image, values);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117850));
        }
    }

    /// <summary>
    /// indices is handed to either constructor as given.
    /// </summary>
    public static IIndexSource CreateArrayView(RenderFlags2 flags, int[] indices)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new IndexSet(indices);
            case RenderFlags2.Alternate:
                return new IndexCollection(indices);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117871));
        }
    }

    /// <summary>
    /// Only the Default family can build this. Alternate throws NotSupportedException, which
    /// callers can tell apart from an invalid flag.
    /// </summary>
    public static IByteCursor CreateSession(IImageSource2 image, IMatrix matrix, bool flag, RenderFlags2 flags)
    {
        return flags switch
        {
            RenderFlags2.Default => new ImageResource(image, matrix, flag),
            RenderFlags2.Alternate => throw new NotSupportedException(),
            _ => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117856)),
        };
    }

    /// <summary>
    /// Default only. All arguments except flags reach the constructor in their original order.
    /// </summary>
    public static IByteCursor CreateCommand(EvaluationHandler handler, object[] arguments, object state, IBox4 bounds, IMatrix matrix, double[] values, IByteCursor source, RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new GradientTextureFill(handler, arguments, state, bounds, matrix, values, source);
            case RenderFlags2.Alternate:
                throw new NotSupportedException();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117877));
        }
    }

    /// <summary>
    /// Default only. The constructor takes matrix and reader after source, whereas this method
    /// takes flags and matrix between them.
    /// </summary>
    public static IByteCursor CreateQuery(
        EvaluationHandler handler,
        object[] arguments,
        object state,
        IBox4 bounds,
        int count,
        int rows,
        int columns,
        List<double> values,
        IByteCursor source,
        RenderFlags2 flags,
        IMatrix matrix,
        BitReader3 reader)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new CoonsPatchRenderer(handler, arguments, state, bounds, count, rows, columns, values, source, matrix, reader);
            case RenderFlags2.Alternate:
                throw new NotSupportedException();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117518));
        }
    }

    /// <summary>
    /// Same parameters and the same Default-only rule as CreateQuery, but builds a different
    /// painter type.
    /// </summary>
    public static IByteCursor CreateQueryAlternate(
        EvaluationHandler handler,
        object[] arguments,
        object state,
        IBox4 bounds,
        int count,
        int rows,
        int columns,
        List<double> values,
        IByteCursor source,
        RenderFlags2 flags,
        IMatrix matrix,
        BitReader3 reader)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new MeshGradientPainter(handler, arguments, state, bounds, count, rows, columns, values, source, matrix, reader);
            case RenderFlags2.Alternate:
                throw new NotSupportedException();
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117507));
        }
    }

    /// <summary>
    /// Edges go to either constructor in left, bottom, right, top order.
    /// </summary>
    public static IBox4 CreateColor(float left, float bottom, float right, float top, RenderFlags2 flags)
    {
        switch (flags)
        {
            case RenderFlags2.Default:
                return new RectangleBounds(left, bottom, right, top);
            case RenderFlags2.Alternate:
                return new RectangleWrapper(left, bottom, right, top);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581117524));
        }
    }
}
