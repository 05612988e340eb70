/*
 * Script-visible image element whose string, number and flag properties read and write element
 * attributes through catalog keys. A change to the attribute under CatalogKey050, the key Src
 * uses, reaches ResetSource through AssignAttribute. ImageStateAccess.SetAttributeValue calls
 * ResetSource directly. Per-request state lives in ImageFields instances, and Dispose2 clears
 * their pixel data. The nested context classes pair the element with a logger and dispatch logged
 * events or exceptions back on the element.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents image element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLImageElement")]
[Scope(ElementKind.Window)]
sealed partial class HtmlImageElement : DomElement
{
    /// <summary>
    /// Two request records: imageRequest is created with the element, and the credentialed one may
    /// be null.
    /// </summary>
    ImageFields imageRequest;
    ImageFields imageRequestWithOriginCredentials;
    int imageRequestState;

    internal HtmlImageElement(QualifiedName name, DomDocument owner)
        : base(name, owner)
    {
        // Only imageRequest is created here, which is why Dispose2 null-checks the credentialed
        // request.
        imageRequest = new ImageFields();
    }

    [FactoryMethod]
    internal static HtmlImageElement FindImageElement([HostObject] object element)
    {
        // The element is created through the host window's document. With the as cast, a created
        // element that isn't an HtmlImageElement comes back as null.
        return ((IWindowHost2)element).Document2.CreateElement(StringDecoder2.GetString(1580449294)) as HtmlImageElement;
    }

    [FactoryMethod]
    internal static HtmlImageElement FindImageElementWithWidth([HostObject] object element, uint width)
    {
        var image = ((IWindowHost2)element).Document2.CreateElement(StringDecoder2.GetString(1580449294)) as HtmlImageElement;
        // The uint width converts implicitly to float for the attribute setter.
        image.Width = width;
        return image;
    }

    [FactoryMethod]
    internal static HtmlImageElement FindImageElementWithSize([HostObject] object element, uint width, uint height)
    {
        var image = ((IWindowHost2)element).Document2.CreateElement(StringDecoder2.GetString(1580449294)) as HtmlImageElement;
        image.Width = width;
        image.Height = height;
        return image;
    }

    #region DomProperties

    [Tag("name")]
    public String Name
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey009, value); }
    }

    [Tag("align")]
    public String Align
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey023, value); }
    }

    [Tag("alt")]
    public String AlternateText
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey022, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey022, value); }
    }

    [Tag("border")]
    public String Border
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey058, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey058, value); }
    }

    [Tag("height")]
    public float Height
    {
        set { SetAttribute(Config2.CatalogKeys.CatalogKey018, value); }
    }

    [Tag("hspace")]
    public int Hspace
    {
        set { SetAttribute(Config2.CatalogKeys.CatalogKey017, value); }
    }

    [Tag("isMap")]
    public bool IsMap
    {
        // IsMap behaves as a boolean attribute: it reads true whenever the attribute node exists,
        // whatever its value. The setter passes a nullable bool to Accessors.ApplyAttribute.
        get { return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey057); }
        set { Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey057, new bool?(value)); }
    }

    [Tag("longDesc")]
    public string LongDesc
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey045, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey045, value); }
    }

    [Tag("src")]
    public String Src
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey050, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey050, value); }
    }

    [Tag("useMap")]
    public String UseMap
    {
        get { return GetAttribute(Config2.CatalogKeys.CatalogKey056, string.Empty); }
        set { SetAttribute(Config2.CatalogKeys.CatalogKey056, value); }
    }

    [Tag("vspace")]
    public int Vspace
    {
        set { SetAttribute(Config2.CatalogKeys.CatalogKey015, value); }
    }

    [Tag("width")]
    public float Width
    {
        set { SetAttribute(Config2.CatalogKeys.CatalogKey014, value); }
    }
    #endregion

    #region Attribute Handling

    protected override void Dispose2(bool disposing)
    {
        // Pixel data is cleared on both requests before base disposal. The null checks cover a
        // request that was never created.
        if (imageRequest != null)
        {
            imageRequest.ClearPixelData();
        }

        if (imageRequestWithOriginCredentials != null)
        {
            imageRequestWithOriginCredentials.ClearPixelData();
        }

        base.Dispose2(disposing);
    }

    internal override void AssignAttribute(QualifiedName name, NullableText oldValue, NullableText newValue, ChangeContext context)
    {
        var attribute = Accessors.GetKind(name);

        // The attribute kind is compared by local name with the src key. ResetSource runs with the
        // new text before the base class processes the change.
        if (Config2.CatalogKeys.CatalogKey050.Equals(attribute.LocalName))
        {
            ResetSource(newValue.GetText());
        }

        base.AssignAttribute(name, oldValue, newValue, context);
    }
    #endregion

    private sealed class LoadFailureContext
    {
        public Exception LoadException;
        public ImageLoadContext LoadContext;

        /// <summary>
        /// The exception is turned into an event by the logger, and that event is dispatched on the
        /// element.
        /// </summary>
        internal void ReportLoadError()
        {
            HtmlImageElement element = LoadContext.Element;
            ILogSink3 logger = LoadContext.Logger;
            element.DispatchEvent(logger.LogException(LoadException, true));
        }
    }

    internal static class ImageStateAccess
    {
        /// <summary>
        /// Exposes the element's primary request only as IFileInfo.
        /// </summary>
        public static IFileInfo GetImageState(HtmlImageElement element)
        {
            return element.imageRequest;
        }

        public static void SetAttributeValue(HtmlImageElement element, string value)
        {
            // Resets the source directly with the given text, without any attribute change.
            element.ResetSource(value);
        }
    }

    private sealed class ReadFailureContext
    {
        public Exception ReadException;
        public ImageLoadContext ReadContext;

        internal void ReportReadError()
        {
            HtmlImageElement element = ReadContext.Element;
            ILogSink3 logger = ReadContext.Logger;
            element.DispatchEvent(logger.LogException(ReadException, true));
        }
    }

    /// <summary>
    /// Bundles the element, logger, request state and callbacks for one image load. Its methods
    /// dispatch logged events on the element.
    /// </summary>
    private sealed class ImageLoadContext
    {
        public HtmlImageElement Element;
        public ILogSink3 Logger;
        public int Status;
        public string Url;
        public WorkQueue2 ResourceEntry;
        public DocumentSession2 Decoder;
        public ImageFields State;
        public JobFactory Timer;
        public Action OnLoadCallback;
        public Action OnErrorCallback;
        public Action OnAbortCallback;
        public Action OnStallCallback;
        public Action OnSuspendCallback;
        public Action OnEndCallback;

        internal void StartLoad()
        {
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580435103)));
        }

        internal void ClearSourceAndDispatch()
        {
            // The source text is emptied before the event is dispatched, so handlers already see
            // the empty source.
            Element.imageRequest.SetSourceText(string.Empty);
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580488331)));
        }

        internal void CheckLoadResult()
        {
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580433742)));
        }

        internal void DispatchLoadEvent()
        {
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580488331)));
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580367393)));
        }

        internal void FinishLoad()
        {
            // Mutations on the owner document are unlocked first. The two events that follow are
            // the same pair DispatchLoadEvent sends.
            Node4.NodeAccess.GetUserData(Element.OwnerDocument).UnlockMutations(Node4.NodeMutationEvents.MutationLock);
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580488331)));
            Element.DispatchEvent(Logger.Log(StringDecoder2.GetString(1580367393)));
        }
    }

    /// <summary>
    /// Per-request image record behind IFileInfo. GetName returns the source text, GetDirectory the
    /// bitmap, GetParentDirectory the fallback bitmap and GetContent the pixel data.
    /// </summary>
    private sealed class ImageFields : IFileInfo
    {
        private byte state;
        private string sourceText;
        private MediaType bitmap;
        private MediaType fallbackBitmap;
        private byte[] pixelData;
        private float? aspectRatio;

        public byte GetState()
        {
            return state;
        }

        public void SetState(byte a)
        {
            state = a;
        }

        public string GetName()
        {
            return sourceText;
        }

        public void SetSourceText(string a)
        {
            sourceText = a;
        }

        public MediaType GetDirectory()
        {
            return bitmap;
        }

        public void SetBitmap(MediaType a)
        {
            bitmap = a;
        }

        public MediaType GetParentDirectory()
        {
            return fallbackBitmap;
        }

        public void SetFallbackBitmap(MediaType a)
        {
            fallbackBitmap = a;
        }

        public byte[] GetContent()
        {
            return pixelData;
        }

        public void SetPixelData(byte[] a)
        {
            pixelData = a;
        }

        public bool IsReadOnly()
        {
            // Read-only only when the state byte equals 2.
            return GetState() == 2;
        }

        public float? GetAspectRatio()
        {
            return aspectRatio;
        }

        public void SetAspectRatio(float? a)
        {
            aspectRatio = a;
        }

        public void ClearPixelData()
        {
            // Clearing goes through SetPixelData with null.
            SetPixelData(null);
        }
    }
}
