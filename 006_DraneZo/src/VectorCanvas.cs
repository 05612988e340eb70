/*
 * Records drawing calls as a tree of nodes instead of pixels: outlines, fills, images and clip
 * shapes become GraphicsPath2 or EditableImage nodes added under the current StyledElement3 layer,
 * and finished items collect in the items list through Commit. Layers nest through PushLayer and
 * PopLayer on a per-canvas stack, while clip shapes open further child layers without touching
 * that stack. Each transform call updates CurrentMatrix and passes its incremental matrix on to
 * __ndcc0be0553fb570f6700b4f9. Copies clone the matrices and clip but share the items list, layer
 * stack, current layer and image cache by reference, so layers pushed through a copy land in the
 * same tree. Initialize, run by both public constructors and by Flush3, creates the items list and
 * layer stack that the other methods rely on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed partial class VectorCanvas : GraphicsElement, IState
{
    /// <summary>
    /// Full type name, prefixed to the debug flag and debug log property names so those names
    /// belong to this class.
    /// </summary>
    private static readonly String ClassName;

    /// <summary>
    /// Property names read through GetBoolProperty, GetColorProperty and GetStringProperty; the
    /// static constructor fills them once.
    /// </summary>
    public static readonly String EmptyBackgroundKey;
    public static readonly String BackgroundColorKey;
    public static readonly String BackgroundColorName;
    public static readonly String ContentWidthKey;
    public static readonly String ContentHeightKey;
    public static readonly String ContentSizeKey;
    public static readonly String ErrorPrefixKey;
    public static readonly String DebugFlagKey;
    public static readonly String DebugFlagName;
    public static readonly String DebugLogName;
    public static readonly String SpareKey;

    /// <summary>
    /// Static, so every canvas shares it; (1, 0, 0, -1, 0, height) flips the y axis, e.g. with
    /// height 800 a point at y = 100 maps to y = 700. Initialize and ClearCurrent rebuild it from
    /// the page height.
    /// </summary>
    private static TransformMatrix4 rootMatrix;
    /// <summary>
    /// Running transform; Commit puts it back to identity.
    /// </summary>
    internal System.Drawing.Drawing2D.Matrix CurrentMatrix;
    protected System.Drawing.Drawing2D.Matrix SavedMatrix;
    /// <summary>
    /// Accumulated clip in transformed coordinates; after a second clip it holds only a bounding
    /// rectangle.
    /// </summary>
    private System.Drawing.Drawing2D.GraphicsPath clipPath;
    internal IStringFormatter2 FontResourceValue;
    /// <summary>
    /// Counter that Count returns and CommitIfChanged compares against; SaveAndClose, Resize and
    /// the reset methods change it.
    /// </summary>
    protected int SaveDepth;
    /// <summary>
    /// Committed items; copies and Merge share this list by reference.
    /// </summary>
    private List<SizedItem> items;
    private SizedItem currentItem;
    private StyledElement3 currentLayer;
    /// <summary>
    /// Node that ApplyTransformNamed rewrites when it is a TextBlock2; DrawOutline and FillOutline
    /// set it, ClearCurrent clears it.
    /// </summary>
    private Node5 lastNode;
    private Stack<StyledElement3> layerStack;
    /// <summary>
    /// Static, so the depth is shared by every canvas in the process, while each canvas has its own
    /// layer stack; PopLayer checks the stack it pops from, not this shared count.
    /// </summary>
    private static int layerDepth;
    /// <summary>
    /// Image encoders keyed by FormatID, filled once and used by FindCodec.
    /// </summary>
    private static readonly Dictionary<Guid, ImageCodecInfo> encoders;

    /// <summary>
    /// Runs once before the first use of the type and decodes every key.
    /// </summary>
    static VectorCanvas()
    {
        ClassName = typeof(VectorCanvas).FullName;
        EmptyBackgroundKey = StringDecoder2.DecodeString(1580218992);
        BackgroundColorKey = StringDecoder2.DecodeString(1580723001);
        BackgroundColorName = StringDecoder2.DecodeString(1580218882);
        ContentWidthKey = StringDecoder2.DecodeString(1580218920);
        ContentHeightKey = StringDecoder2.DecodeString(1580218937);
        ContentSizeKey = StringDecoder2.DecodeString(1580219083);
        ErrorPrefixKey = StringDecoder2.DecodeString(1580219093);
        DebugFlagKey = StringDecoder2.DecodeString(1580219109);
        DebugFlagName = ClassName + StringDecoder2.DecodeString(1580219124);
        DebugLogName = ClassName + StringDecoder2.DecodeString(1580219011);
        SpareKey = StringDecoder2.DecodeString(1580219052);
        layerDepth = 0;
        encoders = new Dictionary<Guid, ImageCodecInfo>();
        // If two encoders report the same FormatID, the later one replaces the earlier.
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
        {
            encoders[codec.FormatID] = codec;
        }
    }

    /// <summary>
    /// When true, Release pops one layer and then clears this flag.
    /// </summary>
    internal bool NeedsReset = true;
    /// <summary>
    /// True while a layer pushed by Commit2 is still open.
    /// </summary>
    private bool layerOpen = false;
    /// <summary>
    /// Two-level cache, cacheName to key to image, used by DrawObject; copies share it by
    /// reference.
    /// </summary>
    private Dictionary<string, Dictionary<object, EditableImage>> imageCache = new Dictionary<string, Dictionary<object, EditableImage>>();

    public VectorCanvas()
    {
        Initialize();
    }

    public VectorCanvas(Size size) : base(size)
    {
        Initialize();
    }

    /// <summary>
    /// Matrices and clip are cloned so transform changes in the copy leave the source alone; items,
    /// layer stack, current layer and image cache are shared, so both canvases build the same tree.
    /// </summary>
    internal VectorCanvas(VectorCanvas source, bool needsReset) : base(source)
    {
        NeedsReset = needsReset;
        FontResourceValue = source.FontResourceValue;
        CurrentMatrix = source.CurrentMatrix.Clone();
        if (source.SavedMatrix != null)
        {
            SavedMatrix = source.SavedMatrix.Clone();
        }
        clipPath = source.clipPath != null ? (System.Drawing.Drawing2D.GraphicsPath)source.clipPath.Clone() : null;
        layerOpen = source.layerOpen;
        items = source.items;
        SaveDepth = source.SaveDepth;
        currentItem = source.currentItem;
        currentLayer = source.currentLayer;
        layerStack = source.layerStack;
        imageCache = source.imageCache;
    }

    /// <summary>
    /// Base state is flushed first, then Initialize rebuilds this canvas's lists, matrices and
    /// default font.
    /// </summary>
    internal override void Flush3()
    {
        base.Flush3();
        Initialize();
    }

    /// <summary>
    /// Also resets the static layerDepth, which affects every canvas in the process.
    /// </summary>
    private void Initialize()
    {
        rootMatrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, (float)pageSize.Height);
        items = new List<SizedItem>();
        layerStack = new Stack<StyledElement3>();
        SaveDepth = 0;
        CurrentMatrix = new System.Drawing.Drawing2D.Matrix();
        // Calls the base SetTransformState directly, so the override below, which recomputes
        // FontResourceValue, does not run here.
        base.SetTransformState(new FontWrapper(FontFactory5.GetInstance2().CreateFont(StringDecoder2.DecodeString(1580219056), 12f, FontStyle.Regular)));
        layerOpen = false;
        layerDepth = 0;
        NeedsReset = true;
    }

    /// <summary>
    /// Picks the page background: with EmptyBackgroundKey set it only sets Color.Empty and fills
    /// nothing; with BackgroundColorKey it sets the configured color and fills the whole page from
    /// (0, 0); otherwise it fills the page white.
    /// </summary>
    internal override void Save2()
    {
        if (GetBoolProperty(EmptyBackgroundKey))
        {
            SetStrokeColor(Color.Empty);
        }
        else if (GetBoolProperty(BackgroundColorKey))
        {
            SetStrokeColor(GetColorProperty(BackgroundColorName));
            FillRectangleWithColor(0f, 0f, GetPageSize().Width, GetPageSize().Height);
        }
        else
        {
            SetStrokeColor(Color.White);
            FillRectangleWithColor(0f, 0f, GetPageSize().Width, GetPageSize().Height);
        }
    }

    /// <summary>
    /// The string argument is ignored by Validate, which checks the page size through the base
    /// two-float overload.
    /// </summary>
    internal override void FillBackground()
    {
        Validate(string.Empty);
    }

    /// <summary>
    /// Commits currentItem only when it exists, is not empty and is not already the last item.
    /// SaveDepth rises only on the first commit: with an empty list it goes from 0 to 1, but a
    /// later commit leaves it unchanged.
    /// </summary>
    internal override void SaveAndClose()
    {
        if (currentItem != null && !IsEmpty(currentItem))
        {
            if (items.Count > 0)
            {
                if (!items[items.Count - 1].Equals(currentItem))
                {
                    Commit();
                }
            }
            else
            {
                Commit();
                SaveDepth++;
            }
        }
    }

    /// <summary>
    /// Clearing NeedsReset keeps repeated calls from popping more than one layer.
    /// </summary>
    internal override void Release()
    {
        if (NeedsReset)
        {
            PopLayer();
            NeedsReset = false;
        }
    }

    /// <summary>
    /// Copies the first six values from ffrz in order as m11, m12, m21, m22, dx, dy; ToAffineMatrix
    /// below does the reverse.
    /// </summary>
    internal static System.Drawing.Drawing2D.Matrix ToMatrix(TransformMatrix4 matrix)
    {
        float[] elements = matrix.ffrz();
        return new System.Drawing.Drawing2D.Matrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    internal static TransformMatrix4 ToAffineMatrix(System.Drawing.Drawing2D.Matrix matrix)
    {
        float[] elements = matrix.Elements;
        return new TransformMatrix4(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
    }

    /// <summary>
    /// Unlike Resize, leaves the current item, rootMatrix and SaveDepth as they are.
    /// </summary>
    internal override void SetPageSize(Size size)
    {
        if (!pageSize.Equals(size))
        {
            pageSize = size;
        }
    }

    /// <summary>
    /// Drops the current item and lowers SaveDepth by one without going below zero: 3 becomes 2, 1
    /// and 0 both become 0.
    /// </summary>
    private void Resize(Size size)
    {
        pageSize = size;
        ClearCurrent();
        SaveDepth = SaveDepth > 1 ? SaveDepth - 1 : 0;
    }

    /// <summary>
    /// The canvas reports itself as not renderable.
    /// </summary>
    internal override bool IsRenderable()
    {
        return false;
    }

    /// <summary>
    /// Full reset: clears the current item, all committed items and the depth.
    /// </summary>
    internal override void Reset4()
    {
        ClearCurrent();
        items.Clear();
        SaveDepth = 0;
    }

    /// <summary>
    /// With clearAll false the committed items stay and SaveDepth only steps down by one, floored
    /// at zero.
    /// </summary>
    internal override void ResetWithFlag(bool clearAll)
    {
        ClearCurrent();
        if (clearAll)
        {
            items.Clear();
            SaveDepth = 0;
        }
        else
        {
            SaveDepth = SaveDepth > 1 ? SaveDepth - 1 : 0;
        }
    }

    /// <summary>
    /// rootMatrix is rebuilt from the current page height, so a page-size change only reaches it
    /// here or in Initialize.
    /// </summary>
    private void ClearCurrent()
    {
        currentItem = null;
        lastNode = null;
        rootMatrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, (float)GetPageSize().Height);
    }

    /// <summary>
    /// Part of IState; this canvas keeps no extra state to reset.
    /// </summary>
    public void Reset()
    {
    }

    /// <summary>
    /// The string is not used; only the page width and height are checked.
    /// </summary>
    public bool Validate(String value)
    {
        Size size = GetPageSize();
        bool b = Validate((float)size.Width, (float)size.Height);
        return b;
    }

    /// <summary>
    /// Looks for the target layer under the current item's first child: its first child if that is
    /// a StyledElement3, otherwise its second child, which the cast assumes is a StyledElement3.
    /// </summary>
    private void AddNoticeText()
    {
        StyledElement3 layer = null;
        if (((StyledElement3)currentItem[0])[0] is StyledElement3)
        {
            layer = (StyledElement3)((StyledElement3)currentItem[0])[0];
        }
        else
        {
            layer = (StyledElement3)((StyledElement3)currentItem[0])[1];
        }
        TextFont font = FontFactory5.GetInstance2().CreateFont(StringDecoder2.DecodeString(1580727311), FontStyle.Bold).fayz();
        font.SetSize(16f);
        SizeF sizeF = font.GetTextSize(GetResourceName());
        // Bold 16-point text with the resource name, in RGB (255, 0, 102), measured before it is
        // placed.
        TextBlock2 text = new TextBlock2(font, new SolidFillBrush(ColorValue9.FromRgb(255, 0, 102)), (StrokeStyle5)null, default(PointF), GetResourceName(), sizeF, 0f);
        // Places the text 10 units from the left and 55 below the page height with the y axis
        // flipped, e.g. height 842 puts its origin at (10, 787).
        text.SetAnnotation(new TransformMatrix4(1f, 0f, 0f, -1f, 10f, (float)(GetPageSize().Height - 55)));
        layer.AddChild(text);
    }

    /// <summary>
    /// The same currentItem reference can be added more than once; only CurrentMatrix is reset,
    /// SavedMatrix is kept.
    /// </summary>
    public void Commit()
    {
        items.Add(currentItem);
        CurrentMatrix = new System.Drawing.Drawing2D.Matrix();
    }

    /// <summary>
    /// Commits only at the given depth, and then only if the last item differs from currentItem or,
    /// with no items yet, if currentItem exists and is not empty.
    /// </summary>
    internal void CommitIfChanged(int depth)
    {
        if (SaveDepth == depth && ((items.Count > 0 && !items[items.Count - 1].Equals(currentItem)) || (items.Count == 0 && currentItem != null && !IsEmpty(currentItem))))
        {
            Commit();
        }
    }

    /// <summary>
    /// Stores a clone so later changes to CurrentMatrix do not alter the snapshot.
    /// </summary>
    internal void SaveMatrix()
    {
        SavedMatrix = CurrentMatrix.Clone();
    }

    /// <summary>
    /// Part of IState; Merge reads it from the other canvas.
    /// </summary>
    public int Count()
    {
        return SaveDepth;
    }

    /// <summary>
    /// The casts throw InvalidCastException unless other is a VectorCanvas; the items, layer and
    /// current item are taken by reference, not copied.
    /// </summary>
    public void Merge(IState other)
    {
        items = ((VectorCanvas)other).items;
        currentLayer = ((VectorCanvas)other).currentLayer;
        SaveDepth = other.Count();
        currentItem = ((VectorCanvas)other).currentItem;
    }

    /// <summary>
    /// The copy is made before PushLayer, so it keeps the previous layer while this canvas moves
    /// into a new child layer. Both share the layer stack, so the copy's Release pops that shared
    /// stack once.
    /// </summary>
    internal override GraphicsElement Clone4()
    {
        VectorCanvas copy = new VectorCanvas(this, true);
        PushLayer();
        return copy;
    }

    /// <summary>
    /// Same copy as Clone4 but without pushing a layer.
    /// </summary>
    internal GraphicsElement DuplicateCanvas()
    {
        return new VectorCanvas(this, true);
    }

    /// <summary>
    /// The translation goes only into the copy's cloned matrix, not into this canvas.
    /// </summary>
    internal GraphicsElement CloneTranslated(double x, double y, double width, double height)
    {
        VectorCanvas copy = new VectorCanvas(this, true);
        copy.Translate(x, y);
        return copy;
    }

    /// <summary>
    /// The previous layer is saved on the stack and the new empty layer becomes its child, so
    /// PopLayer returns to the parent.
    /// </summary>
    internal void PushLayer()
    {
        layerStack.Push(currentLayer);
        StyledElement3 layer = new StyledElement3();
        currentLayer.AddChild(layer);
        currentLayer = layer;
        layerDepth++;
    }

    internal void PopLayer()
    {
        // Popping an empty layer stack only writes a message to the error stream and leaves the
        // current layer unchanged, so an unbalanced pop is ignored.
        if (layerStack.Count <= 0)
        {
            Console.Error.WriteLine(StringDecoder2.DecodeString(1580205438));
        }
        else
        {
            // The shared depth changes only when a pop really happens.
            layerDepth--;
            currentLayer = layerStack.Pop();
        }
    }

    /// <summary>
    /// If the current layer already has a node and an earlier Commit2 left a layer open, that layer
    /// is popped first; a fresh layer is then pushed and marked open.
    /// </summary>
    internal override void Commit2()
    {
        if (currentLayer.__n9706d7f453362f6b42adca51() != null)
        {
            if (layerOpen)
            {
                PopLayer();
                layerOpen = false;
            }
        }
        PushLayer();
        layerOpen = true;
    }

    /// <summary>
    /// Paths with no extractable figures are skipped. A non-identity pen transform becomes the
    /// shape's matrix, and the pen, converted together with the default brush, is stored through
    /// SetFillPaint.
    /// </summary>
    internal override void DrawOutline(System.Drawing.Drawing2D.GraphicsPath path)
    {
        GraphicsPath2 shape = new PathRecorder2().ExtractFigures(path);
        if (shape == null)
        {
            return;
        }

        if (!GetOutlinePen().Transform.IsIdentity)
        {
            shape.SetMatrix(new TransformMatrix4(
                   GetOutlinePen().Transform.Elements[0], GetOutlinePen().Transform.Elements[1],
                   GetOutlinePen().Transform.Elements[2], GetOutlinePen().Transform.Elements[3],
                   GetOutlinePen().Transform.Elements[4], GetOutlinePen().Transform.Elements[5]));
        }

        shape.SetFillPaint(StrokeConverter.ConvertPen(GetOutlinePen(), GetDefaultBrush()));

        currentLayer.AddChild(shape);
        lastNode = shape;
    }

    /// <summary>
    /// Empty paths are skipped. CollapseTinyPath runs before the default brush is stored as a
    /// texture brush through SetStrokePaint.
    /// </summary>
    internal override void FillOutline(System.Drawing.Drawing2D.GraphicsPath path)
    {
        GraphicsPath2 shape = new PathRecorder2().ExtractFigures(path);
        if (shape == null || shape.GetChildCount() == 0)
        {
            return;
        }

        shape = PathRecorder2.CollapseTinyPath(shape);

        shape.SetStrokePaint(BrushConverter2.ToTextureBrush(GetDefaultBrush()));

        // Store element in the current level
        currentLayer.AddChild(shape);
        lastNode = shape;
    }

    /// <summary>
    /// Encodes the bitmap on every call, unlike DrawObject; the color argument is not used.
    /// </summary>
    internal override void DrawImage(System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Color color)
    {
        EditableImage image = CreateImage(bitmap);
        fkak(image, matrix);
    }

    /// <summary>
    /// 1-bit indexed bitmaps are encoded with the default brush color, and the cast throws if that
    /// brush is not a SolidBrush; other formats become PNG. An empty result gives null, otherwise
    /// an image at the origin with the bitmap's size.
    /// </summary>
    private EditableImage CreateImage(Bitmap bitmap)
    {
        byte[] data = null;
        if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
        {
            data = BitmapEncoder.EncodeImage(bitmap, ((SolidBrush)GetDefaultBrush()).Color);
        }
        else
        {
            data = BitmapEncoder.EncodeToBytes(bitmap, ImageFormat.Png);
        }
        if (data == null || data.Length == 0)
        {
            return null;
        }
        EditableImage image = new EditableImage(default(PointF), bitmap.Size, data);
        return image;
    }

    /// <summary>
    /// Throws IOException when no encoder matches the format; otherwise saves with a single quality
    /// parameter of 100.
    /// </summary>
    internal static void SaveBitmap(Bitmap bitmap, ImageFormat format, System.IO.Stream stream)
    {
        ImageCodecInfo imageCodecInfo = FindCodec(format);
        if (imageCodecInfo == null)
        {
            throw new System.IO.IOException(typeof(VectorCanvas).ToString() + StringDecoder2.DecodeString(1580205359) + format.ToString()
                    + StringDecoder2.DecodeString(1580205516));
        }
        EncoderParameters encoderParameters = new EncoderParameters(1);
        System.Drawing.Imaging.Encoder encoder2 = System.Drawing.Imaging.Encoder.Quality;
        format.ToString();
        EncoderParameter param = new EncoderParameter(encoder2, 100L);
        encoderParameters.Param[0] = param;
        bitmap.Save(stream, imageCodecInfo, encoderParameters);
    }

    /// <summary>
    /// ImageFormat.Guid is compared with the FormatID keys filled by the static constructor;
    /// returns null when no encoder matches.
    /// </summary>
    internal static ImageCodecInfo FindCodec(ImageFormat format)
    {
        if (encoders.ContainsKey(format.Guid))
        {
            return encoders[format.Guid];
        }
        return null;
    }

    /// <summary>
    /// The first request for a key under a cacheName encodes the bitmap; later requests reuse that
    /// image even if a different bitmap is passed. A null result is cached too, so that key then
    /// draws nothing.
    /// </summary>
    internal override void DrawObject(object key, string cacheName, System.Drawing.Bitmap bitmap, System.Drawing.Drawing2D.Matrix matrix)
    {
        // Try to get image from the cache
        if (!imageCache.ContainsKey(cacheName))
        {
            imageCache[cacheName] = new Dictionary<object, EditableImage>();
        }
        Dictionary<object, EditableImage> dictionary = imageCache[cacheName];
        EditableImage image = null;
        if (dictionary != null)
        {
            if (dictionary.ContainsKey(key))
            {
                image = dictionary[key];
            }
            else
            {
                image = CreateImage(bitmap);
                dictionary[key] = image;
            }
        }
        if (image != null)
        {
            fkak(image, matrix);
        }
    }

    /// <summary>
    /// Returns a clone, so callers cannot change CurrentMatrix through it.
    /// </summary>
    internal override System.Drawing.Drawing2D.Matrix __n229693d1d684bace1d31ca1f()
    {
        System.Drawing.Drawing2D.Matrix matrix = CurrentMatrix.Clone();
        return matrix;
    }

    /// <summary>
    /// Builds the relative change by inverting the old matrix and multiplying in the new one with
    /// Multiply's default prepend order; Invert needs CurrentMatrix to be invertible. The caller's
    /// matrix object itself is stored, so later transform calls modify it.
    /// </summary>
    internal override void SetTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
        System.Drawing.Drawing2D.Matrix delta = CurrentMatrix.Clone();
        delta.Invert();
        delta.Multiply(matrix);
        __ndcc0be0553fb570f6700b4f9(delta);
        CurrentMatrix = matrix;
    }

    /// <summary>
    /// Prepends the matrix to CurrentMatrix and passes the same matrix on unchanged.
    /// </summary>
    internal override void __nabce061c864cc142180ba4b9(System.Drawing.Drawing2D.Matrix matrix)
    {
        CurrentMatrix.Multiply(matrix);
        __ndcc0be0553fb570f6700b4f9(matrix);
    }

    internal override void Translate(double x, double y)
    {
        CurrentMatrix.Translate((float)x, (float)y);
        __ndcc0be0553fb570f6700b4f9(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, (float)x, (float)y));
    }

    /// <summary>
    /// The angle is in radians, but Matrix.Rotate takes degrees, e.g. π/2 becomes 90°, while the
    /// matrix passed on is (cos, sin, -sin, cos), which for π/2 is (0, 1, -1, 0).
    /// </summary>
    internal override void Rotate(double angle)
    {
        CurrentMatrix.Rotate((float)(angle * (180.0 / Math.PI)));
        __ndcc0be0553fb570f6700b4f9(new System.Drawing.Drawing2D.Matrix((float)Math.Cos(angle), (float)Math.Sin(angle), (float)(-Math.Sin(angle)),
                (float)Math.Cos(angle), 0f, 0f));
    }

    internal override void Scale(double x, double y)
    {
        CurrentMatrix.Scale((float)x, (float)y);
        __ndcc0be0553fb570f6700b4f9(new System.Drawing.Drawing2D.Matrix((float)x, 0f, 0f, (float)y, 0f, 0f));
    }

    /// <summary>
    /// Shear(x, y) puts x into m21 and y into m12, matching the (1, y, x, 1) matrix passed on.
    /// </summary>
    internal override void Shear(double x, double y)
    {
        CurrentMatrix.Shear((float)x, (float)y);
        __ndcc0be0553fb570f6700b4f9(new System.Drawing.Drawing2D.Matrix(1f, (float)y, (float)x, 1f, 0f, 0f));
    }

    /// <summary>
    /// Returns path taking into account transformations
    /// </summary>
    /// <param name="form">Transformation matrix</param>
    /// <param name="path">Source path</param>
    /// <returns>Transformed path</returns>
    private System.Drawing.Drawing2D.GraphicsPath TransformPath(System.Drawing.Drawing2D.Matrix form, System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path == null)
        {
            return null;
        }
        // Works on a clone so the caller's path is left unchanged.
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = (System.Drawing.Drawing2D.GraphicsPath)path.Clone();
        graphicsPath.Transform(form);
        return graphicsPath;
    }

    /// <summary>
    /// Returns path taking into account transformations
    /// </summary>
    /// <param name="path">Source path</param>
    /// <returns>Transformed path</returns>
    private System.Drawing.Drawing2D.GraphicsPath TransformPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = TransformPath(__n229693d1d684bace1d31ca1f(), path);
        return graphicsPath;
    }

    /// <summary>
    /// Returns path taking into account inverted transformations
    /// </summary>
    /// <param name="path">Source path</param>
    /// <returns>Transformed path</returns>
    private System.Drawing.Drawing2D.GraphicsPath InverseTransformPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path == null)
        {
            return null;
        }
        // Inverting the current transform maps a path back from device space; a non-invertible
        // matrix makes Invert fail.
        System.Drawing.Drawing2D.Matrix inverse = __n229693d1d684bace1d31ca1f().Clone();
        inverse.Invert();
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = TransformPath(inverse, path);
        return graphicsPath;
    }

    /// <summary>
    /// A new clip is always intersected with the existing one, never replacing it.
    /// </summary>
    internal override void SetClip(System.Drawing.Drawing2D.GraphicsPath path)
    {
        IntersectClip(path);
    }

    /// <summary>
    /// The first clip is stored as a transformed copy; after that only bounding boxes are
    /// intersected, e.g. (0,0,100,100) with (50,50,100,100) gives the rectangle (50,50,50,50). A
    /// null path removes the clip.
    /// </summary>
    protected void IntersectClip(System.Drawing.Drawing2D.GraphicsPath path)
    {
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = TransformPath(path);
        if (clipPath != null)
        {
            if (graphicsPath != null)
            {
                System.Drawing.RectangleF bounds = clipPath.GetBounds();
                bounds.Intersect(graphicsPath.GetBounds());
                clipPath = new System.Drawing.Drawing2D.GraphicsPath();
                clipPath.AddRectangle(bounds);
            }
            else
            {
                clipPath = null;
            }
        }
        else
        {
            clipPath = graphicsPath != null ? (System.Drawing.Drawing2D.GraphicsPath)graphicsPath.Clone() : null;
        }
        // The layer receives the original, untransformed path.
        AddShapeToLayer(path);
    }

    /// <summary>
    /// An empty current layer with no node takes the shape itself. Otherwise a child layer carrying
    /// the shape becomes current without being pushed, so the next PopLayer skips past these clip
    /// layers to the layer saved by the last PushLayer.
    /// </summary>
    internal void AddShapeToLayer(System.Drawing.Drawing2D.GraphicsPath path)
    {
        if (path == null)
        {
            return;
        }

        GraphicsPath2 shape = new PathRecorder2().ExtractFigures(path);
        if (shape == null)
        {
            return;
        }

        if (currentLayer.GetChildCount() == 0 && currentLayer.__n9706d7f453362f6b42adca51() == null)
        {
            currentLayer.SetNode(shape);
        }
        else
        {
            StyledElement3 layer = new StyledElement3();
            layer.SetNode(shape);
            currentLayer.AddChild(layer);
            currentLayer = layer;
        }
    }

    internal override void SetWidthChanged(float width)
    {
        GetOutlinePen().Width = width;
    }

    /// <summary>
    /// The same cap is applied to both ends of the line.
    /// </summary>
    internal override void SetLineCap(System.Drawing.Drawing2D.LineCap cap)
    {
        GetOutlinePen().StartCap = cap;
        GetOutlinePen().EndCap = cap;
    }

    internal override void SetLineJoin(System.Drawing.Drawing2D.LineJoin join)
    {
        GetOutlinePen().LineJoin = join;
    }

    internal override void SetMiterLimit(float limit)
    {
        GetOutlinePen().MiterLimit = limit;
    }

    /// <summary>
    /// Converts the doubles to floats, e.g. {3.0, 2.0} becomes {3f, 2f}. An empty array switches
    /// the pen back to a solid line; otherwise the pattern, offset and dash cap are set.
    /// </summary>
    internal override void ApplyDashStyle(double[] doubles, double phase, System.Drawing.Drawing2D.DashCap dashCap, float width)
    {
        float[] destination = new float[doubles.Length];
        for (int index = 0; index < doubles.Length; index++)
        {
            destination[index] = (float)(doubles[index]);
        }
        if (destination.Length == 0)
        {
            GetOutlinePen().DashStyle = DashStyle.Solid;
        }
        else
        {
            GetOutlinePen().DashPattern = destination;
            GetOutlinePen().DashOffset = (float)(phase);
            GetOutlinePen().DashCap = dashCap;
        }
    }

    /// <summary>
    /// Changes only the pen color, not its brush.
    /// </summary>
    internal override void ApplySolidBrush(System.Drawing.SolidBrush color)
    {
        GetOutlinePen().Color = color.Color;
    }

    internal override void SetBrush(System.Drawing.Drawing2D.LinearGradientBrush brush)
    {
        ApplyBrush(brush);
    }

    internal override void SetBrush(System.Drawing.TextureBrush newValue)
    {
        ApplyBrush(newValue);
    }

    /// <summary>
    /// The gradient and texture overloads above both end up here and replace the pen's brush.
    /// </summary>
    internal override void ApplyBrush(System.Drawing.Brush brush)
    {
        GetOutlinePen().Brush = brush;
    }

    /// <summary>
    /// Part of the base contract; this canvas ignores family changes.
    /// </summary>
    internal override void SetFontFamily(string name)
    {
    }

    public override string ToString()
    {
        return StringDecoder2.DecodeString(1580205511);
    }

    /// <summary>
    /// Acts only when units per em differ from the current font's. The default resource comes from
    /// the registry; when the font has aliases, a SymbolTable4 is either built and registered or
    /// looked up, depending on the registry's __ne5b06531694b3f59fb80248e answer for the family
    /// name and on whether the subfamily name equals it.
    /// </summary>
    internal override void SetTransformState(FontBase3 font)
    {
        if (GetTransformState().UnitsPerEm() != font.UnitsPerEm())
        {
            base.SetTransformState(font);
            FontResourceValue = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f(StringDecoder2.DecodeString(1580205527));

            // Make backup variant
            System.String[] name = GetTransformState().Aliases();
            if (name != null)
            {
                System.String name2 = font.FamilyName();
                bool bold = ((FontWrapper)GetTransformState()).IsLocked();

                if (FontRegistry.gssw().__ne5b06531694b3f59fb80248e(name2))
                {
                    System.String name3 = ((FontWrapper)GetTransformState()).GetSubfamilyName();
                    if (name3 != null && name3.Equals(name2))
                    {
                        Dictionary<String, IPointSample> alternativeNames = GetTransformState().Tables();
                        FontResourceValue = new SymbolTable4(name, alternativeNames, name3, bold);
                        FontRegistry.gssw().__n1112c3851e9efc089a3a539f(name3, FontResourceValue);
                    }
                    else
                    {
                        FontResourceValue = FontRegistry.gssw().__n8dfae94a7e81edd90c6e1f1f(name2);
                    }
                }
                else
                {
                    Dictionary<String, IPointSample> alternativeNames = GetTransformState().Tables();
                    FontResourceValue = new SymbolTable4(name, alternativeNames, name2, bold);
                    FontRegistry.gssw().__n1112c3851e9efc089a3a539f(name2, FontResourceValue);
                }
            }
        }
    }

    /// <summary>
    /// Works only when the debug flag property is set; it writes to the error stream only if
    /// style.__n024099952687049e4a3c4f47 returns true, and in that branch it adds a CanvasException
    /// with a prefix to style's list.
    /// </summary>
    internal override void ReportMessage(String messageId)
    {
        if (GetBoolProperty(DebugFlagName))
        {
            if (style.__n024099952687049e4a3c4f47())
            {
                Console.Error.WriteLine(messageId);
            }

            style.__n29b39e35568116b94815b12c().Add(new CanvasException(StringDecoder2.DecodeString(1580205540) + messageId));
        }
    }

    internal String GetResourceName()
    {
        String result = ResolutionPresets.ReadEmbeddedText(this);
        return result;
    }

    internal override void ApplyTransformNamed(FontBase3 font, System.String textValue)
    {
        TextBlock2 g = lastNode as TextBlock2;
        if (g != null)
        {
            if (textValue.Length == 1 && textValue.Contains(new string(new char[] { '\u00FF' })) && !((FontWrapper)font).GetInnerFont().fazj())
            {
                textValue = StringDecoder2.DecodeString(1580706615);
            }
            g.ClearText();
            g.AppendText(textValue, font.GetGlyphMetrics().GetTextWidth(textValue));
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    internal List<SizedItem> GetItems()
    {
        List<SizedItem> p = items;
        return p;
    }

    private void WriteRuns(String element)
    {
        FontSubsetter3.WriteFilteredRuns(GetTransformState(), element, FontResourceValue, this);
    }

    /// <summary>
    /// Resolves the paper size from the ContentWidthKey and ContentSizeKey properties;
    /// GetPaperHeight repeats the same lookup for the height.
    /// </summary>
    private float GetPaperWidth()
    {
        SizeWrapper paper = PaperSizes2.GetPaperSize(GetStringProperty(ContentWidthKey), GetStringProperty(ContentSizeKey));
        Size size = paper.GetSize();
        float width = size.Width;
        return width;
    }

    private float GetPaperHeight()
    {
        SizeWrapper paper = PaperSizes2.GetPaperSize(GetStringProperty(ContentWidthKey), GetStringProperty(ContentSizeKey));
        Size size = paper.GetSize();
        float height = size.Height;
        return height;
    }

    /// <summary>
    /// Recurses into composite children and stops at the first non-empty child, so it returns true
    /// only if every examined child counts as empty; a node with no children is empty. Text without
    /// characters, images without bytes, shapes whose start equals their end and unknown node types
    /// count as empty. A point path spanning exactly the page size leaves the previous result in
    /// place.
    /// </summary>
    private bool IsEmpty(CompositeNode4 node)
    {
        // Checks if arrays is empty
        bool conversionResult = true;
        for (System.Int32 i = 0; i < node.GetChildCount(); i++)
        {
            Node5 tag = node[i];
            if (tag is CompositeNode4)
            {
                conversionResult = IsEmpty((CompositeNode4)tag);
            }
            else
            {
                if (tag is TextBlock2)
                {
                    TextBlock2 textPart = (TextBlock2)tag;
                    conversionResult = textPart.GetText() == null || textPart.GetText().Length == 0;
                }
                else if (tag is PointPath)
                {
                    PointPath line = (PointPath)tag;
                    if (new BoundsCalculator2().MeasureBounds(line).Size != (SizeF)GetPageSize())
                    {
                        conversionResult = line.GetPoints() == null || line.GetPoints().Count == 0;
                    }
                }
                else if (tag is PathShape3)
                {
                    PathShape3 shape = (PathShape3)tag;
                    CubicBezier geometry = shape.GetGeometry();
                    geometry.GetStartPoint();
                    geometry = shape.GetGeometry();
                    System.Drawing.PointF offset = geometry.GetStartPoint();
                    geometry = shape.GetGeometry();
                    conversionResult = (offset == geometry.GetEndPoint());
                }
                else if (tag is EditableImage)
                {
                    EditableImage image = (EditableImage)tag;
                    conversionResult = image.GetBytes() == null || image.GetBytes().Length == 0;
                }
                else
                {
                    conversionResult = true;
                }
            }
            if (!conversionResult)
            {
                break;
            }
        }
        return conversionResult;
    }
}
