/*
 * Converts a DER sequence of two integers to and from a fixed-width concatenation of the two
 * values, and defines a comparable pair of CSS values. It also defines an SVG image that loads its
 * root element from a response, a file or an existing element, and works out its intrinsic width,
 * height and aspect ratio. It draws either as vector commands passed through a ForwardingCanvas or
 * as PNG bytes rendered into memory through a ScaledCanvas. Both drawing paths build a
 * DrawingState with CreateDrawingState and hand RenderScene a factory for the canvas it should
 * write to.
 */
using System;
using System.Drawing;
using System.IO;

#nullable disable

internal static class DerSignatureCodec
{
    /// <summary>
    /// Each integer is right-aligned in a slot of GetByteLength(keySize) bytes. For keySize 256 the
    /// slot is 32 bytes and the result is 64. A 33-byte r of 00 8F… loses its sign byte and fills
    /// slot 0 at offset 0. A 31-byte s goes to offset 33, so its slot keeps one leading zero byte
    /// from the new array.
    /// </summary>
    internal static byte[] ToRawSignature(byte[] der, int keySize)
    {
        int offset;
        AsnElement sequence = new AsnElement(der);
        // Anything other than exactly two children throws before any bytes are copied.
        if (sequence.GetChildCount() != (long)2)
        {
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581120684));
        }
        byte[] rValue = sequence[0].EncodeContent();
        byte[] sValue = sequence[1].EncodeContent();
        int size = GetByteLength(keySize);
        byte[] result = new byte[2 * size];
        // The same offset variable receives both out values, so r must be copied before
        // TrimInteger is called for s.
        byte[] rPart = TrimInteger(rValue, size, out offset);
        Array.Copy(rPart, 0, result, offset, rPart.Length);
        byte[] sPart = TrimInteger(sValue, size, out offset);
        Array.Copy(sPart, 0, result, size + offset, sPart.Length);
        return result;
    }

    /// <summary>
    /// A value longer than the slot is accepted only when it is exactly one byte longer, starts
    /// with 0x00 and is followed by a byte of 0x80 or more. That is the DER sign padding, and it is
    /// dropped. Any other overlong value throws ArgumentException. Shorter values come back
    /// unchanged, and offset is the number of zero bytes to leave in front.
    /// </summary>
    private static byte[] TrimInteger(byte[] value, int size, out int offset)
    {
        if (value.Length > size)
        {
            if (value.Length != size + 1 || value[0] != (byte) 0 || value[1] < (byte) 128 /*0x80*/)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581121358));
            }
            value = CommonHelpers.SkipBytes(value, 1);
        }
        offset = size - value.Length;
        return value;
    }

    /// <summary>
    /// Rounds a bit count up to whole bytes: 256 gives 32, and 521 gives (521 + 7) / 8 = 66.
    /// </summary>
    private static int GetByteLength(int bits) => (bits + 7) / 8;

    /// <summary>
    /// Splits raw into two halves of raw.Length / 2 bytes each and wraps them as INTEGER children
    /// of a DER SEQUENCE, which uses tag 0x30.
    /// </summary>
    internal static AsnElement FromRawSignature(byte[] raw)
    {
        int half = raw.Length / 2;
        AsnElement sequence = new AsnElement((byte) 48 /*0x30*/);
        sequence.AddChild(CreateInteger(CommonHelpers.TakeBytes(raw, 0, half)));
        sequence.AddChild(CreateInteger(CommonHelpers.TakeBytes(raw, half, half)));
        return sequence;
    }

    /// <summary>
    /// Produces minimal DER integer content. Leading zeros are removed first, and a 0x00 is put
    /// back only when the top bit is set, so the value stays positive. For example, 00 00 9A
    /// becomes 9A and then 00 9A, while 00 05 becomes 05.
    /// </summary>
    private static AsnElement CreateInteger(byte[] value)
    {
        // An empty array is rejected here, because reading value[0] throws
        // IndexOutOfRangeException.
        byte[] content = StripLeadingZeros(value);
        if (content[0] >= (byte) 128 /*0x80*/)
        {
            content = PrependZero(content);
        }
        return new AsnElement(Asn1Tag.Integer, content);
    }

    private static byte[] PrependZero(byte[] value)
    {
        byte[] result = new byte[value.Length + 1];
        Array.Copy(value, 0, result, 1, value.Length);
        return result;
    }

    private static byte[] StripLeadingZeros(byte[] value)
    {
        switch (value[0])
        {
            case 0:
                int index = IndexOfFirstNonZero(value);
                // An all-zero input returns a single zero byte, so the integer zero still has one
                // content byte, as DER requires.
                return index != -1 ? CommonHelpers.SkipBytes(value, index) : new byte[1];
            default:
                return value;
        }
    }

    private static int IndexOfFirstNonZero(byte[] value)
    {
        for (int index = 0; index < value.Length; ++index)
        {
            if (value[index] != (byte) 0)
            {
                return index;
            }
        }
        return -1;
    }
}

/// <summary>
/// An immutable value pair whose equality and hash both go member-wise through CssValue. Initial
/// holds CssValue.Initial in both positions.
/// </summary>
internal struct NumberPair : ICounter4
{
    private readonly CssValue first;
    private readonly CssValue second;

    public NumberPair(CssValue first, CssValue second)
    {
        this.first = first;
        this.second = second;
    }

    public static readonly NumberPair Initial = new NumberPair(CssValue.Initial, CssValue.Initial);

    internal CssValue GetFirst() => this.first;

    internal CssValue GetSecond() => this.second;

    /// <summary>
    /// True only when both values are zero numbers. If either one is not a number or is nonzero,
    /// the result is false.
    /// </summary>
    internal bool IsEmpty() => this.first.IsZeroNumber() && this.second.IsZeroNumber();

    public static bool operator !=(NumberPair a, NumberPair b) => !(a == b);

    public static bool operator ==(NumberPair a, NumberPair b) => a.EqualsPair(b);

    /// <summary>
    /// Returns false for null or for any object that is not a boxed NumberPair.
    /// </summary>
    public override bool Equals(object obj) => obj != null && obj is NumberPair && this.EqualsPair((NumberPair) obj);

    public bool EqualsPair(NumberPair other) => this.first.Equals(other.first) && this.second.Equals(other.second);

    /// <summary>
    /// The hash depends on order. (391 + h1) * 23 + h2 generally changes when first and second are
    /// swapped, while equality compares them position by position.
    /// </summary>
    public int ComputeHash() => (391 + this.first.GetHashCode()) * 23 + this.second.GetHashCode();

    public override int GetHashCode() => this.ComputeHash();

    public override string ToString() => string.Format(StringDecoder2.GetString(1580289654), this.first, this.second);
}

internal sealed partial class SvgImage2 : PointScaler
{
    private Document7 rootElement;
    private SvgDocument document;
    private int index;
    private NodeOptions options;
    /// <summary>
    /// Caches the result of ResolveRange. Once it is set, every later call returns it regardless of
    /// the size argument.
    /// </summary>
    private Tuple<float?, float?> resolvedRange;
    /// <summary>
    /// Disposed in ReleaseResources when it is non-null.
    /// </summary>
    private SceneNodeBase sceneNode;

    /// <summary>
    /// Opens the document in a session created from the one passed in. The document is owned by
    /// this instance and is disposed in ReleaseResources.
    /// </summary>
    public SvgImage2(ResponseWrapper response, DocumentSession2 session, int index, NodeOptions parentOptions)
    {
        this.index = index;
        session = session.CreateSession();
        this.document = (SvgDocument) session.OpenDocument(response);
        this.rootElement = this.document.RootElement;
        this.options = new NodeOptions((Element6) this.rootElement, parentOptions);
    }

    public SvgImage2(DocumentSession2 session, IFileInfo file, int index, NodeOptions parentOptions)
    {
        this.index = index;
        session = session.CreateSession();
        // The stream, request and response are each disposed when their using block ends. By then
        // the document has been opened and the root element and options have been taken from it.
        using (MemoryStream memoryStream = new MemoryStream(file.GetContent()))
        {
            using (HttpRequestOptions request = RequestFactory2.CreateWithContentType(memoryStream, file.GetName()))
            {
                using (ResponseWrapper response = session.Network.Send(request))
                {
                    this.document = (SvgDocument) session.OpenDocument(response);
                    this.rootElement = this.document.RootElement;
                    this.options = new NodeOptions((Element6) this.rootElement, parentOptions);
                }
            }
        }
    }

    /// <summary>
    /// No document is owned on this path, so ReleaseResources finds document null and disposes only
    /// options.
    /// </summary>
    public SvgImage2(SvgElement element, int index, NodeOptions parentOptions)
    {
        this.index = index;
        this.rootElement = (Document7) element;
        this.options = new NodeOptions((Element6) this.rootElement, parentOptions);
        int glyphCount = ((IFontCatalog2)((DocumentSession2) this.rootElement.OwnerDocument.Context).GetRenderState()).GetGlyphCount();
        CssStyleDeclaration style = StyleResolver.GetComputedStyle((Element6) this.rootElement);
        // Each value id from 0 up to the count from the render state is read once from the
        // computed style. The results are not kept.
        for (int i = 0; i < glyphCount; ++i)
        {
            style.GetValueById(i);
        }
    }

    public override bool RequiresCopy() => true;

    private void DrawVector(float width, float height, IPrintSession canvas, IGraphicsFactory factory, RectangleF? clip)
    {
        SvgImage2.DrawingState state = this.CreateDrawingState(width, height, false);
        // The factory wraps the caller's canvas, so scene output goes straight to that canvas
        // instead of to a buffer.
        this.RenderScene(state, (host, scale) => new SvgImage2.ForwardingCanvas(canvas, host, scale, this.rootElement, factory), false, clip, factory);
    }

    private byte[] RenderToBytes(float width, float height, IGraphicsFactory factory, RectangleF? clip)
    {
        SvgImage2.DrawingState state = this.CreateDrawingState(width, height, true);
        using (MemoryStream buffer = new MemoryStream())
        {
            // The scene writes into a ScaledCanvas backed by the memory buffer, and its contents
            // are returned after RenderScene finishes. DrawClipped hands these bytes on as PNG.
            this.RenderScene(state, (host, scale) => new SvgImage2.ScaledCanvas(host, buffer, scale, factory), true, clip, factory);
            return buffer.ToArray();
        }
    }

    public override void Draw(PageRenderer4 renderer, IBitmapContext target, float width, float height, RenderOptions9 renderOptions)
    {
        // A zero width or height draws nothing and does not render.
        if (width == 0.0f || height == 0.0f)
        {
            return;
        }
        using (IBitmapContext bitmap = renderer.GetFactory().CreateBitmap(this.RenderToBytes(width, height, renderer.GetFactory(), null)))
        {
            target.DrawBitmap(new Rectangle(0, 0, bitmap.GetWidth(), bitmap.GetHeight()), new Rectangle(0, 0, CssValue.FromPercent(width).ToInt32(), CssValue.FromPercent(height).ToInt32()), bitmap);
        }
    }

    public override void Draw(PageRenderer4 renderer, IPrintSession canvas, float width, float height, RenderOptions9 renderOptions)
    {
        this.DrawClipped(renderer, canvas, width, height, renderOptions, null);
    }

    public override void DrawClipped(PageRenderer4 renderer, IPrintSession canvas, float width, float height, RenderOptions9 renderOptions, RectangleF? clip)
    {
        if (width == 0.0f || height == 0.0f)
        {
            return;
        }
        // Any scale other than exactly 1 makes the image render to bytes and draw as a picture
        // filling (0, 0, width, height). At a scale of 1 it is drawn as vectors. An empty byte
        // result draws nothing.
        if (renderer.CurrentScale() != 1.0f)
        {
            byte[] imageBytes = this.RenderToBytes(width, height, renderer.GetFactory(), clip);
            if (imageBytes.Length == 0)
            {
                return;
            }
            renderer.DrawImage(imageBytes, ImageFormat3.Png, new RectangleF(0.0f, 0.0f, width, height));
        }
        else
        {
            this.DrawVector(width, height, canvas, renderer.GetFactory(), clip);
        }
    }

    public override Tuple<float?, float?> ResolveRange(float size)
    {
        if (this.resolvedRange != null)
        {
            return this.resolvedRange;
        }
        // Lengths are taken as they are. A percentage counts only when the parent's value is a
        // length, in which case it is multiplied by it. Anything else counts as 0, meaning
        // unknown.
        Func<CssValue, CssValue, float> measure = (value, reference) =>
        {
            if (value.IsLength())
            {
                return (float) value;
            }
            if (value.IsPercent() && reference.IsLength())
            {
                return (float) (value * reference);
            }
            return 0.0f;
        };
        float width = measure(this.options.GetWidth(), this.options.parentStyle.GetWidth());
        float height = measure(this.options.GetHeight(), this.options.parentStyle.GetHeight());
        SvgRectangle viewBox = this.rootElement.ViewBox.AnimVal;
        // A measured value of 0 means unknown, so it becomes null in the result.
        float? resultWidth = width != 0.0f ? new float?(width) : null;
        float? resultHeight = height != 0.0f ? new float?(height) : null;
        // The ratio is cleared first, so any branch below that sets nothing leaves it null.
        this.SetCachedValue(null);
        // Worked cases: width 200 with height unknown and a 100x50 view box gives a ratio of 2 and
        // a result of (200, 100). If both sizes are known, the ratio is width / height and the
        // view box is ignored. If neither is known, a 100x50 view box gives ratio 2 and (null,
        // null). A view box with only one nonzero side sets no ratio.
        if (viewBox.Width != 0.0f || viewBox.Height != 0.0f)
        {
            if (width != 0.0f && height != 0.0f)
            {
                this.SetCachedValue(width / height);
            }
            else if (viewBox.Width != 0.0f && viewBox.Height != 0.0f)
            {
                this.SetCachedValue(viewBox.Width / viewBox.Height);
                if (width != 0.0f)
                {
                    float? ratio = this.GetCachedValue();
                    resultHeight = ratio.HasValue ? new float?(width / ratio.GetValueOrDefault()) : null;
                }
                else if (height != 0.0f)
                {
                    float? ratio = this.GetCachedValue();
                    resultWidth = ratio.HasValue ? new float?(height * ratio.GetValueOrDefault()) : null;
                }
            }
        }
        else if (width != 0.0f && height != 0.0f)
        {
            this.SetCachedValue(width / height);
        }
        this.resolvedRange = Tuple.Create<float?, float?>(resultWidth, resultHeight);
        return this.resolvedRange;
    }

    protected override void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            if (this.sceneNode != null)
            {
                this.sceneNode.Dispose();
            }
            if (this.document != null)
            {
                // Setting document to null after disposal keeps a repeated call from disposing it
                // again.
                this.document.Dispose();
                this.document = null;
            }
            this.options.Dispose();
        }
        base.ReleaseResources(disposing);
    }

    /// <summary>
    /// When the scale is not identity, ApplySize adds a scale matrix after base sizing and begins a
    /// page. Finish ends that page before base.Finish, under the same test, so the two calls stay
    /// paired because scale never changes after construction.
    /// </summary>
    private sealed class ScaledCanvas : SequenceSession
    {
        private Tuple<float, float> scale;
        private readonly IGraphicsFactory factory;

        public ScaledCanvas(ServiceHost3 host, Stream output, Tuple<float, float> scale, IGraphicsFactory factory) : base(host, output)
        {
            this.scale = scale;
            this.factory = factory;
        }

        public override void ApplySize(SizeF size)
        {
            base.ApplySize(size);
            if (this.scale.Item1 != 1.0f || this.scale.Item2 != 1.0f)
            {
                this.GetGraphics().ApplyTransform(this.factory.SetMatrix(this.scale.Item1, 0.0f, 0.0f, this.scale.Item2, 0.0f, 0.0f));
                this.BeginPage();
            }
        }

        public override void Finish()
        {
            if (this.scale.Item1 != 1.0f || this.scale.Item2 != 1.0f)
            {
                this.EndPage();
            }
            base.Finish();
        }
    }

    /// <summary>
    /// Forwards drawing calls to the caller's canvas while keeping the SVG root element itself from
    /// being drawn by it. GetPrintSettings returns the host passed through Duplicate, not the one
    /// given to the constructor. SetPageSettings, Dispose, Reset and Dispose7 do nothing, so the
    /// inner canvas's lifetime stays with the caller.
    /// </summary>
    private sealed class ForwardingCanvas : PropertyHolder3, IPrintSession, IDisposable
    {
        private IPrintSession inner;
        private Tuple<float, float> scale;
        private ServiceHost3 host;
        private Document7 root;
        private readonly IGraphicsFactory factory;

        public ForwardingCanvas(IPrintSession inner, ServiceHost3 host, Tuple<float, float> scale, Document7 root, IGraphicsFactory factory)
        {
            this.inner = inner;
            this.scale = scale;
            this.host = (ServiceHost3) PlotSurface.PlotSurfaceExtensions.Duplicate(host);
            this.root = root;
            this.factory = factory;
        }

        public PlotSurface GetPrintSettings() => this.host;

        public ElementState GetGraphics() => this.inner.GetGraphics();

        public void AddRectangle(RectangleF rectangle) => this.inner.AddRectangle(rectangle);

        public void SetPageSettings(DomDocument settings)
        {
        }

        /// <summary>
        /// Always true for the root element. Other elements are answered by the inner canvas.
        /// </summary>
        public bool Contains(Element6 element, RectangleF bounds)
        {
            return this.root.Equals(element) || this.inner.Contains(element, bounds);
        }

        public void SetPageSize(SizeF size)
        {
            // The page is begun before the transform is applied, the reverse of
            // ScaledCanvas.ApplySize. Flush ends it under the same scale test.
            if (this.scale.Item1 != 1.0f || this.scale.Item2 != 1.0f)
            {
                this.BeginPage();
                this.inner.GetGraphics().ApplyTransform(this.factory.SetMatrix(this.scale.Item1, 0.0f, 0.0f, this.scale.Item2, 0.0f, 0.0f));
            }
        }

        public void SetStroke(FillRule3 rule) => this.inner.SetStroke(rule);

        public void ApplyPath() => this.inner.ApplyPath();

        public void CurveTo(PointF control1, PointF control2, PointF end) => this.inner.CurveTo(control1, control2, end);

        public void Dispose()
        {
        }

        public void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds) => this.inner.DrawBitmap(data, format, bounds);

        public void Reset()
        {
        }

        public void DrawElement(Element6 element)
        {
            // The root is skipped, so only its descendants reach the inner canvas.
            if (!this.root.Equals(element))
            {
                this.inner.DrawElement(element);
            }
        }

        public void Flush()
        {
            if (this.scale.Item1 != 1.0f || this.scale.Item2 != 1.0f)
            {
                this.EndPage();
            }
        }

        public void SetFill(FillRule3 rule) => this.inner.SetFill(rule);

        public void DrawText(string text, PointF location) => this.inner.DrawText(text, location);

        public void Dispose7()
        {
        }

        public void LineTo(PointF point) => this.inner.LineTo(point);

        public void MoveTo(PointF point) => this.inner.MoveTo(point);

        public void EndPage() => this.inner.EndPage();

        public void BeginPage() => this.inner.BeginPage();

        public void ClosePath() => this.inner.ClosePath();

        public void SetClip2(FillRule3 rule) => this.inner.SetClip2(rule);

        public void DrawTextOutline(string text, PointF location) => this.inner.DrawTextOutline(text, location);
    }

    /// <summary>
    /// Carries the canvas host and the horizontal and vertical scale factors that
    /// CreateDrawingState produces for a drawing pass.
    /// </summary>
    private struct DrawingState
    {
        public readonly ServiceHost3 Canvas;
        public readonly float ScaleX;
        public readonly float ScaleY;

        public DrawingState(ServiceHost3 canvas, float scaleX, float scaleY)
        {
            this.Canvas = canvas;
            this.ScaleX = scaleX;
            this.ScaleY = scaleY;
        }
    }
}
