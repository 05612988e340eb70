using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

/// <summary>
/// Represents an HTML IMG element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("HTMLImageElement")]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed partial class ImageElement3 : LinkElement
{
    /// <summary>
    /// The currently active image.
    /// </summary>
    CacheEntry m_active_image;

    /// <summary>
    /// The pending image (loading or failed to load).
    /// </summary>
    CacheEntry m_pending_image;

    int m_image_rendering;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImageElement3"/> class.
    /// </summary>
    internal ImageElement3(ElementContext2 context, Document3 document)
        : base(context, document)
    {
        // The active entry starts as an empty CacheEntry, so code that reads or clears it needs no
        // null check. Only the pending entry is ever null.
        m_active_image = new CacheEntry();
    }

    /// <summary>
    /// Gets an image element from the window's document.
    /// </summary>
    [fke]
    internal static ImageElement3 Find([ycj] object window)
    {
        return ((IWindow)window).Document.euow(StringTable.bjbg(391254316)) as ImageElement3;
    }

    /// <summary>
    /// Gets an image element from the window's document and sets its width.
    /// </summary>
    [fke]
    internal static ImageElement3 Find([ycj] object window, uint width)
    {
        var image = ((IWindow)window).Document.euow(StringTable.bjbg(391254316)) as ImageElement3;
        // The found element must be an ImageElement3. Otherwise the cast yields null and this
        // assignment throws NullReferenceException.
        image.Width = width;
        return image;
    }

    /// <summary>
    /// Gets an image element from the window's document and sets its width and height.
    /// </summary>
    [fke]
    internal static ImageElement3 Find([ycj] object window, uint width, uint height)
    {
        var image = ((IWindow)window).Document.euow(StringTable.bjbg(391254316)) as ImageElement3;
        image.Width = width;
        image.Height = height;
        return image;
    }

    /// <summary>
    /// Retrieves the name of the object.
    /// </summary>
    [DomName("name")]
    public string Name
    {
        get { return cvck(ElementNames.zou.gloj, string.Empty); }
        set { cvcm(ElementNames.zou.gloj, value); }
    }

    /// <summary>
    /// Sets or retrieves how the object is aligned with adjacent text.
    /// </summary>
    [DomName("align")]
    public string Align
    {
        get { return cvck(ElementNames.zou.glox, string.Empty); }
        set { cvcm(ElementNames.zou.glox, value); }
    }

    /// <summary>
    /// Retrieves a text alternative to the graphic.
    /// </summary>
    [DomName("alt")]
    public string Alt
    {
        get { return cvck(ElementNames.zou.glow, string.Empty); }
        set { cvcm(ElementNames.zou.glow, value); }
    }

    /// <summary>
    /// Sets or retrieves the width of the border to draw around the object.
    /// </summary>
    [DomName("border")]
    public string Border
    {
        get { return cvck(ElementNames.zou.glqg, string.Empty); }
        set { cvcm(ElementNames.zou.glqg, value); }
    }

    /// <summary>
    /// Sets the height of the object.
    /// </summary>
    [DomName("height")]
    public float Height
    {
        set { cvcm(ElementNames.zou.glos, value); }
    }

    /// <summary>
    /// Sets the horizontal margin for the object.
    /// </summary>
    [DomName("hspace")]
    public int Hspace
    {
        set { cvcm(ElementNames.zou.glor, value); }
    }

    /// <summary>
    /// Retrieves whether the object is a server-side image map.
    /// </summary>
    [DomName("isMap")]
    public bool IsMap
    {
        get { return ElementUtil.blyv(this, ElementNames.zou.glqf); }
        set { ElementUtil.blyw(this, ElementNames.zou.glqf, new bool?(value)); }
    }

    /// <summary>
    /// Sets or retrieves a long description of the object.
    /// </summary>
    [DomName("longDesc")]
    public string LongDesc
    {
        get { return cvck(ElementNames.zou.glpt, string.Empty); }
        set { cvcm(ElementNames.zou.glpt, value); }
    }

    /// <summary>
    /// Retrieves the URL to an external file that contains the source code or data. Reflects the SRC HTML attribute.
    /// </summary>
    [DomName("src")]
    public string Src
    {
        get { return cvck(ElementNames.zou.glpy, string.Empty); }
        set { cvcm(ElementNames.zou.glpy, value); }
    }

    /// <summary>
    /// Retrieves the URL of the object.
    /// </summary>
    [DomName("useMap")]
    public string UseMap
    {
        get { return cvck(ElementNames.zou.glqe, string.Empty); }
        set { cvcm(ElementNames.zou.glqe, value); }
    }

    /// <summary>
    /// Sets the vertical margin for the object.
    /// </summary>
    [DomName("vspace")]
    public int Vspace
    {
        set { cvcm(ElementNames.zou.glop, value); }
    }

    /// <summary>
    /// Sets the width of the object.
    /// </summary>
    [DomName("width")]
    public float Width
    {
        set { cvcm(ElementNames.zou.gloo, value); }
    }

    /// <summary>
    /// When the object is to be destroyed, release the image data.
    /// </summary>
    protected override void __nac26c7b3e7c478f11045a608(bool disposing)
    {
        // Only the image bytes are dropped here. The pending slot is null whenever no load is
        // waiting, hence the check.
        if (m_active_image != null)
        {
            m_active_image.ClearData();
        }
        if (m_pending_image != null)
        {
            m_pending_image.ClearData();
        }
        base.__nac26c7b3e7c478f11045a608(disposing);
    }

    /// <summary>
    /// Called when an attribute value is changed on the element.
    /// If the source was changed, the image is loaded again.
    /// </summary>
    internal override void OnAttributeChanged(ElementContext2 context, ParsedValue oldValue, ParsedValue newValue, pom reflect)
    {
        // Look for a SRC change.
        mhj info = ElementUtil.blyo(context);
        // Only a SRC change starts a new load, and it starts before the base handler sees the
        // change. Other attributes pass straight to the base.
        if (ElementNames.zou.glpy.Equals(info.dddd))
        {
            fdab(newValue.gftj());
        }

        base.OnAttributeChanged(context, oldValue, newValue, reflect);
    }

    internal static class ImageElementExtensions
    {
        /// <summary>
        /// This returns the active entry, never the pending one.
        /// </summary>
        public static ITextSource2 GetCacheEntry(ImageElement3 element)
        {
            return element.m_active_image;
        }

        public static void SetSource(ImageElement3 element, string source)
        {
            element.fdab(source);
        }
    }

    /// <summary>
    /// State values used by the loader: 1 and 2 are set during validation, and 3 marks a failed
    /// load. The text set by SetMimeType is used as the request address and as the image cache key.
    /// </summary>
    private sealed class CacheEntry : ITextSource2
    {
        private byte state;
        private string text;
        private fcb source;
        private byte[] data;
        private float? scale;

        public byte GetState()
        {
            return state;
        }

        public void SetState(byte value)
        {
            state = value;
        }

        public string GetText()
        {
            return text;
        }

        public void SetMimeType(string value)
        {
            text = value;
        }

        public fcb GetSource()
        {
            return source;
        }

        public void SetSource(fcb value)
        {
            source = value;
        }

        public byte[] GetBytes()
        {
            return data;
        }

        public void SetData(byte[] value)
        {
            data = value;
        }

        /// <summary>
        /// This is true only after Validate has accepted the data and set state 2.
        /// </summary>
        public bool __n78b2ebb9a25b1e3c309afce7()
        {
            return GetState() == 2;
        }

        public float? GetScale()
        {
            return scale;
        }

        public void SetScale(float? value)
        {
            scale = value;
        }

        /// <summary>
        /// This drops the bytes only. State, text and source type stay as they were.
        /// </summary>
        public void ClearData()
        {
            SetData(null);
        }
    }

    /// <summary>
    /// Holds everything for one load run. The Action fields cache delegates so that repeated
    /// scheduling reuses the same instance.
    /// </summary>
    private sealed class ImageLoader
    {
        public ImageElement3 owner;
        public IErrorFactory errorFactory;
        public int attempt;
        public string sourceUrl;
        public eyo scheduler;
        public IDocumentContext session;
        public CacheEntry entry;
        public opr handle;
        public Action LoadAction;
        public Action ErrorAction;
        public Action RetryAction;
        public Action CommitAction;
        public Action FailAction;
        public Action FinishAction;

        internal void CheckPending()
        {
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391256472)));
        }

        internal void ShowLoading()
        {
            // The active entry's text is emptied before the event is raised.
            owner.m_active_image.SetMimeType(string.Empty);
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391506418)));
        }

        internal void ShowPending()
        {
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391256521)));
        }

        internal void ShowBroken()
        {
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391506418)));
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391368653)));
        }

        /// <summary>
        /// Requests the image and stores its data in the cache entry.
        /// </summary>
        internal void Load()
        {
            try
            {
                using (HttpSession request = new HttpSession(entry.GetText()))
                {
                    request.GetHeaders().Set(HttpRequestHeader.Accept, StringTable.bjbg(391368671));
                    // Request the image file.
                    using (ISecondSlot response = session.Network.__n30d79a2e59588bbb1aa12b3d(request))
                    {
                        if (response.feye())
                        {
                            // Responses of type gkyx are re-encoded as PNG, and the source becomes
                            // gkyu so that later checks see the converted type. Other types are
                            // stored as received.
                            if (response.fexv().ejwx().aryw() == ElementNames.zod.gkyx)
                            {
                                // Convert the image to PNG.
                                using (AnimatedImage image = new AnimatedImage(response.fexw().eonx()))
                                using (Bitmap bitmap = image.ToBitmap())
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    bitmap.Save(stream, ImageFormat.Png);
                                    entry.SetSource(ElementNames.zod.gkyu);
                                    entry.SetData(stream.ToArray());
                                }
                            }
                            else
                            {
                                entry.SetSource(response.fexv().ejwx().aryw());
                                entry.SetData(response.fexw().eony());
                            }
                        }
                        else
                        {
                            Exception error;
                            // A NotImplemented status becomes a FileNotFoundException that names
                            // the requested address. Any other failure uses the error taken from
                            // the response body.
                            if (response.feyc() == HttpStatusCode.NotImplemented)
                            {
                                error = new FileNotFoundException(StringTable.bjbg(391368681) + entry.GetText() + StringTable.bjbg(391512790));
                            }
                            else
                            {
                                error = ((hit)response.fexw()).bwhu();
                            }
                            // The error event goes through the scheduler and is not raised inline.
                            // The data stays null, so the branch below marks the entry failed.
                            scheduler.bevq(new Action(() => owner.__na703b84545b6d5169c13fe77(errorFactory.CreateError(error, true))), sbw.elrp, owner.OwnerDocument);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the request or the conversion is reported the same way.
                // Execution then falls through to the null-data check, so the entry still ends in
                // a definite state.
                scheduler.bevq(new Action(() => owner.__na703b84545b6d5169c13fe77(errorFactory.CreateError(ex, true))), sbw.elrp, owner.OwnerDocument);
            }

            // Null data means no usable response. The entry gets state 3, both slots lose their
            // bytes, and a failed pending entry replaces the active one before FinishLoad is
            // scheduled.
            if (entry.GetBytes() == null)
            {
                entry.SetState(3);
                owner.m_active_image.ClearData();
                if (owner.m_pending_image != null)
                {
                    owner.m_pending_image.ClearData();
                }
                if (entry == owner.m_pending_image)
                {
                    owner.m_active_image = owner.m_pending_image;
                    owner.m_pending_image = null;
                }
                // The delegate is created on first use and reused afterwards.
                if (CommitAction == null)
                {
                    CommitAction = FinishLoad;
                }
                scheduler.bevq(CommitAction, sbw.elrp, owner.OwnerDocument);
                return;
            }
            // When data is present, it is checked later by Validate on the scheduler, not inline.
            if (FailAction == null)
            {
                FailAction = Validate;
            }
            scheduler.bevq(FailAction, sbw.elrp, owner.OwnerDocument);
        }

        internal void FinishLoad()
        {
            Config.hgz.broj(owner.OwnerDocument).brnv(ConfigOptions.brno);
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391506418)));
            owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391368653)));
        }

        /// <summary>
        /// Checks the loaded data and makes it the active image.
        /// </summary>
        internal void Validate()
        {
            Config.hgz.broj(owner.OwnerDocument).brnv(ConfigOptions.brno);
            if (session.Disposable.bjxc() || session.Disposable.bjxb())
            {
                return;
            }
            // An entry already marked failed (state 3), or a missing entry, ends validation
            // without raising events.
            if (entry == null || entry.GetState() == 3)
            {
                return;
            }
            try
            {
                // Data of source type gkyq is only required to be non-empty. Every other type must
                // decode as a Bitmap with a non-zero size. Data the Bitmap constructor cannot
                // decode throws, and the catch handles it.
                if (entry.GetSource() == ElementNames.zod.gkyq)
                {
                    if (entry.GetBytes().Length == 0)
                    {
                        Guards.aruh();
                    }
                }
                else
                {
                    using (MemoryStream stream = new MemoryStream(entry.GetBytes()))
                    using (Bitmap bitmap = new Bitmap(stream))
                    {
                        if (bitmap.Width == 0 || bitmap.Height == 0)
                        {
                            Guards.aruh();
                        }
                    }
                }
                // State 1 is set on whichever slot holds the entry before the swap. The same call
                // replaces it with 2 once promotion is done.
                if (entry == owner.m_pending_image)
                {
                    entry.SetState(1);
                }
                if (entry == owner.m_active_image)
                {
                    entry.SetState(1);
                }
                // Promotion releases the old active bytes, makes the pending entry active and
                // empties the pending slot.
                if (entry == owner.m_pending_image)
                {
                    owner.m_active_image.ClearData();
                    owner.m_active_image = owner.m_pending_image;
                    owner.m_pending_image = null;
                }
                entry.SetState(2);
                // The cache is keyed by the entry text and stores the entry that is now active.
                session.ImageCache[entry.GetText()] = owner.m_active_image;
                owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391256472)));
                owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391368653)));
            }
            catch (Exception)
            {
                // On failure a pending entry still replaces the active one, so the element shows
                // the failed state and not the previous image. State 3 also makes later Validate
                // calls return at the check above.
                if (entry == owner.m_pending_image)
                {
                    owner.m_active_image.ClearData();
                    owner.m_pending_image.ClearData();
                    owner.m_active_image = owner.m_pending_image;
                    owner.m_pending_image = null;
                }
                else
                {
                    owner.m_active_image.ClearData();
                }
                owner.m_active_image.SetState(3);
                owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391506418)));
                owner.__na703b84545b6d5169c13fe77(errorFactory.CreateEvent(StringTable.bjbg(391368653)));
            }
        }
    }
}
