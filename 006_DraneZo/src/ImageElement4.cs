/*
 * Holds rendering state for one element: graphics context, size session, parent canvas, owner
 * element and two filter nodes for bounds queries. It also loads image bytes over the document's
 * network, reads the image header through the graphics context, and re-encodes JPEG data so its
 * stored orientation is applied. Window and surface are created lazily and cached, and Dispose
 * drops the references and disposes the surface.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;

#pragma warning disable
internal sealed partial class ImageElement4 : Canvas, ISessionScope, IDisposable, IImageResourceHost
{
    private IPaintStyle surface;
    private ITextMetrics textMetrics;
    private BrowserWindow window;
    private bool active;
    private double scale;
    private PlotSurface clipRegion;
    private Canvas parent;
    private TrimmedBounds session;
    private Element6 element;
    private bool ready;
    private IGraphicsContext context;
    /// <summary>
    /// Bounds queries use fallbackTransform when it is set and primaryTransform otherwise, so at
    /// least one must be assigned before they are called.
    /// </summary>
    private FilterNode primaryTransform;
    private FilterNode fallbackTransform;

    /// <summary>
    /// Top-level form: session and context come from the caller and there is no parent, so ready
    /// stays false until SetReady is called.
    /// </summary>
    public ImageElement4(IGraphicsContext graphicsContext, TrimmedBounds bounds, Element6 owner)
    {
        SetSession(bounds);
        SetElement(owner);
        SetContext(graphicsContext);
    }

    /// <summary>
    /// Child form: the ready flag and context are copied from owner, and the session is either
    /// derived from the owner's element or shared with owner.
    /// </summary>
    public ImageElement4(Canvas owner, Element6 target)
    {
        SetElement(target);
        SetParent(owner);
        SetReady(owner.GetReady());
        SetContext(owner.GetContext());
        // When the owner element's context key matches ActionKey119, a new session is sized from
        // that element instead of reusing the owner's.
        if (Config2.ActionKeys.ActionKey119.Equals(Accessors.GetContextValue(owner.GetElement()).Key))
        {
            if (owner.GetElement().HasAttribute(StringDecoder2.GetString(1580391376)))
            {
                ISvgStylable stylable = (ISvgStylable)(object)owner.GetElement();
                // The element is cast to ISvgStylable, and its animated viewBox width and height
                // become the session size.
                SetSession(new TrimmedBounds(Measurement.CreateHzmSeventh(stylable.ViewBox.AnimVal.Width), Measurement.CreateHzmSeventh(stylable.ViewBox.AnimVal.Height)));
                return;
            }
            // The 'as Amount' casts give null for surface values of any other type, so either
            // session dimension may be null.
            SetSession(new TrimmedBounds((object)owner.GetSurface().GetShadowColor() as Amount, (object)owner.GetSurface().GetEdgeColor() as Amount));
            return;
        }
        SetSession(owner.GetSession());
    }

    public bool GetActive()
    {
        return active;
    }

    public void SetActive(bool value)
    {
        active = value;
    }

    internal double GetScale()
    {
        return scale;
    }

    internal void SetScale(double value)
    {
        scale = value;
    }

    internal PlotSurface GetClipRegion()
    {
        return clipRegion;
    }

    internal void SetClipRegion(PlotSurface value)
    {
        clipRegion = value;
    }

    /// <summary>
    /// Created on first access and kept until Dispose, which disposes and clears it.
    /// </summary>
    public IPaintStyle GetSurface()
    {
        if (surface == null)
        {
            surface = new DisposableCache(this);
        }
        return surface;
    }

    public Canvas GetParent()
    {
        return parent;
    }

    private void SetParent(Canvas value)
    {
        parent = value;
    }

    public TrimmedBounds GetSession()
    {
        return session;
    }

    private void SetSession(TrimmedBounds value)
    {
        session = value;
    }

    public Element6 GetElement()
    {
        return element;
    }

    private void SetElement(Element6 value)
    {
        element = value;
    }

    public bool GetReady()
    {
        return ready;
    }

    public void SetReady(bool value)
    {
        ready = value;
    }

    public DomDocument GetOwnerDocument()
    {
        return GetElement().OwnerDocument;
    }

    /// <summary>
    /// Cached after the first lookup; the lookup goes through the element, so it fails once Dispose
    /// has cleared it.
    /// </summary>
    public BrowserWindow GetWindow()
    {
        if (window == null)
        {
            window = (BrowserWindow)(object)GetOwnerDocument().Context.Window;
        }
        return window;
    }

    /// <summary>
    /// Only element nodes (DOM node type 1) are resolved through the window; any other node type
    /// yields null.
    /// </summary>
    public ICssStyleDeclaration FindHitTarget()
    {
        if (GetElement().NodeType == 1)
        {
            BrowserWindow browserWindow = GetWindow();
            return browserWindow.Resolve(GetElement());
        }
        return null;
    }

    public IGraphicsContext GetContext()
    {
        return context;
    }

    private void SetContext(IGraphicsContext value)
    {
        context = value;
    }

    internal FilterNode GetPrimaryTransform()
    {
        return primaryTransform;
    }

    internal void SetPrimaryTransform(FilterNode value)
    {
        primaryTransform = value;
    }

    internal FilterNode GetFallbackTransform()
    {
        return fallbackTransform;
    }

    internal void SetFallbackTransform(FilterNode value)
    {
        fallbackTransform = value;
    }

    /// <summary>
    /// Starts from the identity matrix and leaves rectangles unchanged. When ignoreOwnTransform is
    /// true, the matrix callback substitutes identity for the node whose context is this element,
    /// so only that node's transform is dropped.
    /// </summary>
    public RectangleF GetTransformedBounds(bool ignoreOwnTransform)
    {
        return (GetFallbackTransform() ?? GetPrimaryTransform()).ComputeFilterRegion(
            GetContext(),
            GeometryFactory.CreateVector6(1f, 0f, 0f, 1f, 0f, 0f),
            new Func<RectangleF, FilterNode, RectangleF>((rect, node) => rect),
            new Func<SvgMatrix, FilterNode, SvgMatrix>((matrix, node) =>
            {
                if (!ignoreOwnTransform)
                {
                    return matrix;
                }
                if ((object)GetElement() == (object)node.GetContext())
                {
                    return GeometryFactory.CreateVector6(1f, 0f, 0f, 1f, 0f, 0f);
                }
                return matrix;
            }));
    }

    public RectangleF GetRenderBounds()
    {
        // SvgElementNode instances report their visual bounds; any other node falls back to its
        // own render bounds.
        SvgElementNode node = (object)(GetFallbackTransform() ?? GetPrimaryTransform()) as SvgElementNode;
        if (node != null)
        {
            return node.GetVisualBounds();
        }
        return (GetFallbackTransform() ?? GetPrimaryTransform()).GetRenderBounds();
    }

    public RectangleF GetFallbackBounds()
    {
        FilterNode node = GetFallbackTransform();
        if (node == null)
        {
            node = GetPrimaryTransform();
        }
        return node.GetBounds();
    }

    /// <summary>
    /// Returns false on a non-success response, on null or empty data, or when the decoder reports
    /// Unsupported; in that last case data is already filled. The response is disposed on every
    /// path.
    /// </summary>
    public bool TryLoadImage(Url url, LineSegment2 segment, out byte[] data, out ImageFormat3 format, CancellationToken cancellationToken)
    {
        data = null;
        format = ImageFormat3.None;
        using (ResponseWrapper response = GetOwnerDocument().Context.Network.Send(new HttpRequestOptions(url)))
        {
            if (!response.IsSuccessStatusCode())
            {
                return false;
            }
            // Responses whose media type equals Config2.Tokens.Token08 go through ReadImageData
            // with the segment and cancellation token; any other type reads the whole content
            // stream.
            data = response.GetData().GetHeaders().GetMediaType() == Config2.Tokens.Token08 ? ReadImageData(response, segment, cancellationToken) : DataHelpers.ReadAllBytes(response.GetContent().GetStream());
            if (data == null || data.Length == 0)
            {
                return false;
            }
            using (IImageDecoder2 decoder = GetContext().CreateDecoder(data))
            {
                // format comes from the original bytes, before any re-encoding below.
                format = decoder.GetHeader();
                if (decoder.GetHeader() == ImageFormat3.Jpeg)
                {
                    data = ApplyExifOrientation(data);
                }
            }
            if (format == ImageFormat3.Unsupported)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Identity or unknown orientation returns the input array itself. Otherwise the bitmap is
    /// transformed and saved as JPEG at quality 100, producing a new array; for example, a stored
    /// value of 6 maps to Rotate90FlipNone and forces a re-encode.
    /// </summary>
    private byte[] ApplyExifOrientation(byte[] data)
    {
        ImageOrientation orientation = ToOrientation(ReadExifOrientation(data));
        if (orientation == ImageOrientation.RotateNoneFlipNone)
        {
            return data;
        }
        using (IBitmapContext bitmap = GetContext().CreateBitmap(data))
        {
            bitmap.SetPalette(orientation);
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat3.Jpeg, 100);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Returns 0 unless there are at least 10 bytes and positions 0–3 and 6–9 hold fixed values.
    /// Bytes 4 and 5 give a big-endian length (0x00 0x40 gives 64), and the scan runs from index 10
    /// while index stays below length - 1 and index + 9 stays inside the array. At the first pair
    /// 1, 18 it returns the big-endian value eight bytes on; bytes 0x00 0x06 there return 6.
    /// </summary>
    private int ReadExifOrientation(byte[] data)
    {
        if (data == null || data.Length < 10)
        {
            return 0;
        }
        if (data[0] == 255 && data[1] == 216 && data[2] == 255 && data[3] == 225)
        {
            int length = (data[4] << 8) + data[5];
            if (data[6] == 69)
            {
                if (data[7] == 120 && data[8] == 105 && data[9] == 102)
                {
                    for (int index = 10; index < length - 1 && index + 9 < data.Length; index++)
                    {
                        if (data[index] == 1 && data[index + 1] == 18)
                        {
                            return (ushort)((data[index + 8] << 8) + data[index + 9]);
                        }
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Values 1 to 8 each map to one orientation; 0, which ReadExifOrientation returns when nothing
    /// is found, and any other value give RotateNoneFlipNone.
    /// </summary>
    private ImageOrientation ToOrientation(int exifOrientation)
    {
        switch (exifOrientation)
        {
            default:
                return ImageOrientation.RotateNoneFlipNone;
            case 1:
                return ImageOrientation.RotateNoneFlipNone;
            case 2:
                return ImageOrientation.RotateNoneFlipX;
            case 3:
                return ImageOrientation.Rotate180FlipNone;
            case 4:
                return ImageOrientation.Rotate180FlipX;
            case 5:
                return ImageOrientation.Rotate90FlipX;
            case 6:
                return ImageOrientation.Rotate90FlipNone;
            case 7:
                return ImageOrientation.Rotate270FlipX;
            case 8:
                return ImageOrientation.Rotate270FlipNone;
        }
    }

    /// <summary>
    /// Clears parent, element, window and session and disposes the surface; the context and both
    /// transform nodes are kept. Methods that reach through the element, such as GetOwnerDocument
    /// and TryLoadImage, no longer work afterwards.
    /// </summary>
    public void Dispose()
    {
        if (GetParent() != null)
        {
            SetParent(null);
        }
        if (GetElement() != null)
        {
            SetElement(null);
        }
        if (window != null)
        {
            window = null;
        }
        if (GetSession() != null)
        {
            SetSession(null);
        }
        if (surface != null)
        {
            surface.Dispose();
            surface = null;
        }
    }
}
#pragma warning restore
