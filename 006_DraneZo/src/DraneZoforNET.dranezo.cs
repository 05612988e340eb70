/// <summary>
/// Holds several mostly independent types. BindingHost keeps the content of its two child decoders
/// in two lists. ContentKind maps fixed codes to four shared instances. ImageCanvas draws into an
/// in-memory GDI+ bitmap and, when finished, encodes it with a codec chosen from the installed
/// encoders and writes the bytes to its output stream. TierTable resolves tiers by index or by
/// value, and RequestHandler holds per-request settings with defaults. Copies of an ImageCanvas
/// share the bitmap and stream of the canvas they came from, so all copies draw into one image.
/// </summary>
internal sealed class BindingHost : BaseNode {
    /// <summary>
    /// Set by ApplyBindings from a ContentNode3 source, and replaced with an empty list each time
    /// __n9d2197e2c4a7425accd1acb8 runs.
    /// </summary>
    private ElementList primaryStore;
    /// <summary>
    /// Set by ApplyBindings from a ContentNode2 source, and reset together with primaryStore.
    /// </summary>
    private ElementList secondaryStore;
    public BindingHost(EncoderOptions options, BaseNode parent) : base(options, parent) {
        // dmeg gets one entry and dmef three, each the ASCII bytes of a looked-up string. ASCII
        // encoding turns any non-ASCII character into '?'.
        dmeg = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778302))};
        dmef = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778274)), System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778262)), System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778361))};
        // Both decoders are created with this host as parent and handed to dmeu together,
        // ContentNode3 first.
        DecoderBase[] decoders = new DecoderBase[]{new ContentNode3(options, this), new ContentNode2(options, this)};
        dmeu(decoders);
    }
    public ElementList GetPrimaryStore()
    {
        return primaryStore;
    }
    public void SetPrimaryStore(ElementList value)
    {
        primaryStore = value;
    }
    public ElementList GetSecondaryStore()
    {
        return secondaryStore;
    }
    public void SetSecondaryStore(ElementList value)
    {
        secondaryStore = value;
    }
    public override void __n9d2197e2c4a7425accd1acb8()
    {
        // Both stores are replaced with fresh empty lists before the base call, so content from an
        // earlier run is dropped rather than cleared in place.
        primaryStore = new ElementList();
        secondaryStore = new ElementList();
        base.__n9d2197e2c4a7425accd1acb8();
    }
    protected override void OnPhaseChanged(int phase)
    {
        base.OnPhaseChanged(phase);
    }
    public override void ApplyBindings(object source)
    {
        // Each call updates at most one store. A ContentNode3 source sets primaryStore, a
        // ContentNode2 source sets secondaryStore, and any other source, null included, leaves
        // both alone. The base method runs in every case.
        ContentNode3 primary = source as ContentNode3;
        if (primary != null) {
            primaryStore = primary.GetContent();
        } else {
            ContentNode2 secondary = source as ContentNode2;
            if (secondary != null) {
                secondaryStore = secondary.GetContent();
            }
        }
        base.ApplyBindings(source);
    }
}
internal sealed class ContentKind {
    private readonly string code;
    private ContentKind(string code)
    {
        this.code = code;
    }
    /// <summary>
    /// Each instance keeps the looked-up string it was built with. FromName compares against the
    /// same lookups, so FromName(k.GetCode()) returns k for all four instances.
    /// </summary>
    public static ContentKind Primary = new ContentKind(StringTable5.Lookup(-845075845));
    public static ContentKind Secondary = new ContentKind(StringTable5.Lookup(-844206884));
    public static ContentKind Tertiary = new ContentKind(StringTable5.Lookup(-844206870));
    public static ContentKind Quaternary = new ContentKind(StringTable5.Lookup(-844206855));
    internal string GetCode()
    {
        return code;
    }
    internal static ContentKind FromName(string name)
    {
        if (name == StringTable5.Lookup(-845075845)) {
            return ContentKind.Primary;
        }
        if (name == StringTable5.Lookup(-844206870)) {
            return ContentKind.Tertiary;
        }
        if (name == StringTable5.Lookup(-844206884)) {
            return ContentKind.Secondary;
        }
        if (name == StringTable5.Lookup(-844206855)) {
            return ContentKind.Quaternary;
        }
        // Matching uses string ==, which is ordinal and case-sensitive. A name matching none of
        // the four codes, null included, ends here with the name formatted into the message.
        throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844206967), (object)name));
    }
}
internal sealed class ReportNode : RenderTarget {
    internal override void Register()
    {
        base.Register();
        // Runs after the base registration. Unregister mirrors this by calling the base first and
        // then passing this node to __nd30fb4d378a7cbe8fd61e4b9 on the same returned object.
        __nbb918e2ebcfd71d98d6247f4().__n86554de49b496bfb6a710aea(this);
    }
    internal override void Unregister()
    {
        base.Unregister();
        __nbb918e2ebcfd71d98d6247f4().__nd30fb4d378a7cbe8fd61e4b9(this);
    }
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844717951);
    }
    public override int GetPriority()
    {
        return 73;
    }
}
internal sealed class ImageCanvas : GdiCanvas {
    /// <summary>
    /// Both arrays share their first two entries. Those two names are also the ones CreateBitmap
    /// maps to 24-bit RGB.
    /// </summary>
    private static readonly string[] primaryFormatNames;
    private static readonly string[] secondaryFormatNames;
    public static readonly string PrimaryLabel;
    public static readonly string SecondaryLabel;
    public static readonly string TertiaryLabel;
    /// <summary>
    /// Filled once by the static constructor, keyed by encoder FormatID. FindCodec reads it with
    /// ImageFormat.Guid.
    /// </summary>
    private static readonly System.Collections.Generic.IDictionary<System.Guid, System.Drawing.Imaging.ImageCodecInfo> encoders;
    private static readonly System.Collections.Generic.IDictionary<string, string> nameMap;
    /// <summary>
    /// The constructor taking a Graphics and a Bitmap sets only bitmap, so stream and format stay
    /// null on such a canvas.
    /// </summary>
    protected internal System.IO.Stream stream;
    protected internal System.Drawing.Bitmap bitmap;
    protected internal System.Drawing.Imaging.ImageFormat format;
    protected internal System.ComponentModel.Component component;
    public ImageCanvas(System.IO.Stream output, System.Drawing.Size size, System.Drawing.Imaging.ImageFormat imageFormat)
    {
        Initialize(output, size, imageFormat);
    }
    /// <summary>
    /// Copies share the source's bitmap and stream by reference, so drawing through any copy lands
    /// in the same image. Only the Graphics object is new: it is created on that bitmap, and the
    /// source's transform and clip are copied onto it.
    /// </summary>
    protected internal ImageCanvas(ImageCanvas other) : base((GdiCanvas)other)
    {
        bitmap = other.bitmap;
        stream = other.stream;
        format = other.format;
        Attach(System.Drawing.Graphics.FromImage((System.Drawing.Image)bitmap));
        graphics.Transform = other.graphics.Transform;
        graphics.Clip = other.graphics.Clip;
    }
    public ImageCanvas(System.Drawing.Graphics target, System.Drawing.Bitmap image) : base(target)
    {
        bitmap = image;
    }
    static ImageCanvas()
    {
        primaryFormatNames = new string[]{StringTable5.Lookup(-844735834), StringTable5.Lookup(-844749129), StringTable5.Lookup(-844749124)};
        secondaryFormatNames = new string[]{StringTable5.Lookup(-844735834), StringTable5.Lookup(-844749129), StringTable5.Lookup(-845039545)};
        ImageCanvas.PrimaryLabel = StringTable5.Lookup(-845046280);
        ImageCanvas.SecondaryLabel = StringTable5.Lookup(-844740068);
        ImageCanvas.TertiaryLabel = StringTable5.Lookup(-845046378);
        ImageCanvas.encoders = new System.Collections.Generic.Dictionary<System.Guid, System.Drawing.Imaging.ImageCodecInfo>();
        ImageCanvas.nameMap = new System.Collections.Generic.Dictionary<string, string>();
        // If two encoders report the same FormatID, the one enumerated last is kept, because the
        // indexer overwrites.
        foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders()) {
            ImageCanvas.encoders[codec.FormatID] = codec;
        }
    }
    /// <summary>
    /// The bitmap must exist before Attach, since the Graphics is built from it. The clip then
    /// covers the whole bitmap; for example, a 640x480 size gives a clip rectangle of (0, 0, 640,
    /// 480).
    /// </summary>
    private void Initialize(System.IO.Stream output, System.Drawing.Size size, System.Drawing.Imaging.ImageFormat imageFormat)
    {
        stream = output;
        format = imageFormat;
        SetDimensions(size);
        bitmap = ImageCanvas.CreateBitmap(imageFormat, size.Width, size.Height);
        Attach(System.Drawing.Graphics.FromImage((System.Drawing.Image)bitmap));
        graphics.Clip = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, size.Width, size.Height));
    }
    internal override DrawingElement Duplicate()
    {
        return new ImageCanvas(this);
    }
    /// <summary>
    /// The sub-canvas is a copy that draws into the same bitmap. It is moved to (x, y) and then
    /// given a box at 0,0 with the requested width and height through __n4abb3ba3f47356dede3352ec.
    /// </summary>
    protected internal override DrawingElement CreateSubCanvas(float x, float y, float width, float height)
    {
        ImageCanvas canvas = new ImageCanvas(this);
        canvas.MoveTo((double)x, y);
        canvas.__n4abb3ba3f47356dede3352ec(0.0, 0.0, width, height);
        return canvas;
    }
    internal override void BeginClip()
    {
        base.BeginClip();
    }
    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
        base.FillPath(path);
    }
    internal override void __n7004888a0b82becbe74731e0()
    {
        GetTint();
        // Passes the bitmap's full size; an 800x600 bitmap gives 0, 0, 800, 600.
        RoundedRect(0.0, 0.0, bitmap.Width, bitmap.Height);
    }
    internal override void __nfea8e18d0146ec296a91d26f()
    {
        // Only IOException is caught, and it is written to standard error instead of rethrown. If
        // WriteImage throws one, CloseStream is not reached. Other exception types propagate.
        try {
            WriteImage();
            CloseStream();
        } catch (System.IO.IOException ex) {
            HandleException(ex);
        }
    }
    protected internal void WriteImage()
    {
        ImageCanvas.SaveImage(bitmap, format, (SettingsStore)(object)GetProperties(), stream);
    }
    internal void CloseStream()
    {
        stream.Close();
    }
    protected internal void HandleException(System.Exception ex)
    {
        System.Console.Error.WriteLine(ex.ToString());
    }
    internal static System.Drawing.Bitmap CreateBitmap(System.Drawing.Imaging.ImageFormat imageFormat, int width, int height)
    {
        string name = ImageCanvas.GetFormatName(imageFormat);
        // Names are compared case-insensitively in the current culture. The two matching names get
        // 24 bits per pixel with no alpha. Every other name gets 32-bit ARGB, including the empty
        // string that a null format produces.
        System.Drawing.Imaging.PixelFormat pixelFormat = name.Equals(StringTable5.Lookup(-844735834), System.StringComparison.CurrentCultureIgnoreCase) || name.Equals(StringTable5.Lookup(-844749129), System.StringComparison.CurrentCultureIgnoreCase) ? System.Drawing.Imaging.PixelFormat.Format24bppRgb : System.Drawing.Imaging.PixelFormat.Format32bppArgb;
        return new System.Drawing.Bitmap(width, height, pixelFormat);
    }
    internal static string GetFormatName(object value)
    {
        // Because the current culture is passed, ConvertValue skips its IFormattable branch and
        // returns value.ToString(), or an empty string for null.
        return (string)ImageCanvas.ConvertValue(null, System.Globalization.CultureInfo.CurrentCulture, value, typeof(string));
    }
    /// <summary>
    /// Only string is supported as a destination. A null destination throws ArgumentNullException,
    /// and any other type throws a plain Exception.
    /// </summary>
    internal static object ConvertValue(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
    {
        if (destinationType == (System.Type)null) {
            throw new System.ArgumentNullException(StringTable5.Lookup(-845039539));
        }
        if (destinationType == typeof(string)) {
            if (value == null) {
                return string.Empty;
            }
            // A culture is applied only when it differs by reference from the current culture and
            // the value is IFormattable. For example, the double 1.5 under a German culture
            // becomes "1,5".
            if (culture != null && (object)culture != (object)System.Globalization.CultureInfo.CurrentCulture) {
                System.IFormattable formattable = value as System.IFormattable;
                if (formattable != null) {
                    return formattable.ToString(null, culture);
                }
            }
            return value.ToString();
        }
        throw new System.Exception(StringTable5.Lookup(-845039534));
    }
    internal static System.Drawing.Bitmap RenderThumbnail(nok source, System.Drawing.Size size)
    {
        int maxSide = System.Math.Max(size.Width, size.Height);
        if (maxSide < 0) {
            return null;
        }
        int sourceWidth = source.djsc().fsqh();
        int sourceHeight = source.djsc().fsqf();
        System.Drawing.Bitmap full = new System.Drawing.Bitmap(sourceWidth, sourceHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        source.djsk(full, new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight));
        // The longer requested side sets one dimension, and the other follows the source's aspect
        // ratio with integer division. For a 200x400 source and a 100x100 request, thumbHeight
        // stays 100 and thumbWidth = 200 * 100 / 400 = 50.
        int thumbWidth = maxSide;
        int thumbHeight = maxSide;
        if (sourceWidth < sourceHeight) {
            thumbWidth = sourceWidth * size.Height / sourceHeight;
        } else {
            thumbHeight = sourceHeight * size.Width / sourceWidth;
        }
        // This bitmap is allocated at the source size. The scaled image fills only its top-left
        // thumbWidth by thumbHeight area, and the remaining pixels are left untouched.
        System.Drawing.Bitmap thumbnail = new System.Drawing.Bitmap(sourceWidth, sourceHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage((System.Drawing.Image)thumbnail)) {
            graphics.DrawImage((System.Drawing.Image)full, 0, 0, thumbWidth, thumbHeight);
        }
        // The full-size render is disposed once drawn. The returned bitmap belongs to the caller.
        full.Dispose();
        return thumbnail;
    }
    internal static void SaveImage(System.Drawing.Bitmap image, System.Drawing.Imaging.ImageFormat imageFormat, SettingsStore settings, System.IO.Stream output)
    {
        // MemoryBmp is written by BitmapStreamWriter with the settings and never reaches
        // FindCodec.
        if (imageFormat.Equals((object)System.Drawing.Imaging.ImageFormat.MemoryBmp)) {
            new BitmapStreamWriter(output).__ne615c8d6406eccdde53b4a9c(image, settings);
            return;
        }
        System.Drawing.Imaging.ImageCodecInfo codec = ImageCanvas.FindCodec(imageFormat);
        if (codec == null) {
            throw new System.IO.IOException(typeof(ImageCanvas).ToString() + StringTable5.Lookup(-845046109) + imageFormat.ToString() + StringTable5.Lookup(-845045948));
        }
        SettingsStore store = new SettingsStore((System.Collections.Generic.Dictionary<string, object>)settings);
        System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1);
        // The quality key is the upper-cased format name plus a fixed suffix, read from a copy of
        // the settings.
        string key = imageFormat.ToString().ToUpper() + StringTable5.Lookup(-845046971);
        float quality = store.GetFloat(key);
        // A stored 0 is treated as 1. A value of 0.8 gives encoder quality 80, while 0 gives 100.
        if (quality == 0f) {
            quality = 1f;
        }
        parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)(100f * quality));
        byte[] data = null;
        // Encoding into a MemoryStream first means output receives bytes only after Save succeeds;
        // a failing Save leaves output unwritten.
        using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
            image.Save(buffer, codec, parameters);
            data = buffer.ToArray();
        }
        if (data != null) {
            output.Write(data, 0, data.Length);
        }
    }
    internal static System.Drawing.Imaging.ImageCodecInfo FindCodec(System.Drawing.Imaging.ImageFormat imageFormat)
    {
        System.Drawing.Imaging.ImageCodecInfo codec;
        // On a miss, TryGetValue sets codec to null, which SaveImage turns into an IOException.
        ImageCanvas.encoders.TryGetValue(imageFormat.Guid, out codec);
        return codec;
    }
}
internal sealed class TierTable : jfb {
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsReadOnly()
    {
        return false;
    }
    /// <summary>
    /// Indexes below 4 are 1-based into the tier array, so index 2 gives tiers[1]. From 4 upward,
    /// tiers alternate: even indexes give chgx()[2] and odd ones chgx()[1], so 6 gives [2] and 7
    /// gives [1].
    /// </summary>
    public override IDocumentContext GetTier(int index)
    {
        if (index >= 4) {
            if (index % 2 == 0) {
                return chgx()[2];
            }
            return chgx()[1];
        }
        IDocumentContext[] tiers = chgx();
        return tiers[index - 1];
    }
    public override float Normalize(float value)
    {
        return value;
    }
    public override System.Tuple<int, IDocumentContext> FindTier(float value)
    {
        // Tiers are scanned in array order. The first tier whose __n075407b7edde781406566adf value
        // exceeds value is returned with its 1-based position.
        for (int i = 0; i < chgx().Length; i++) {
            if ((ComparableValue)value < chgx()[i].__n075407b7edde781406566adf()) {
                return System.Tuple.Create<int, IDocumentContext>(i + 1, chgx()[i]);
            }
        }
        IDocumentContext[] tiers = chgx();
        System.Collections.Generic.List<float> weights = System.Linq.Enumerable.ToList<float>(System.Linq.Enumerable.Select<IDocumentContext, float>(tiers, tier => (float)tier.__n075407b7edde781406566adf()));
        // Past the last tier, positions continue from the first weight in steps of half the sum of
        // the second and third weights, and at least three tiers are needed. Weights 10, 20, 30
        // with value 45 give ceil(35 * 2 / 50) + 1 = 3, which is odd, so chgx()[1] is returned.
        int position = (int)System.Math.Ceiling((double)((value - weights[0]) * 2f / (weights[1] + weights[2]))) + 1;
        return System.Tuple.Create<int, IDocumentContext>(position, position % 2 != 0 ? chgx()[1] : chgx()[2]);
    }
}
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal class RequestHandler : ActionResult {
    private ImageFormatType context;
    private ksx mode;
    private xdm buffer;
    private bool enabled;
    public RequestHandler(ImageFormatType formatType)
    {
        // A new handler starts in ksx.Normal mode and enabled, with a new xdm buffer of its own.
        SetContext(formatType);
        SetMode(ksx.Normal);
        SetBuffer(new xdm());
        SetEnabled(true);
    }
    /// <summary>
    /// These size overrides only forward to the base members and add no behaviour.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override Quantity __ncfbbee35ed8f0cebb98cd5e7()
    {
        return base.__ncfbbee35ed8f0cebb98cd5e7();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void set_Width(Quantity value)
    {
        base.set_Width(value);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override Quantity get_Height()
    {
        return base.get_Height();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override void set_Height(Quantity value)
    {
        base.set_Height(value);
    }
    public ImageFormatType GetContext()
    {
        return context;
    }
    public void SetContext(ImageFormatType value)
    {
        context = value;
    }
    public ksx GetMode()
    {
        return mode;
    }
    public void SetMode(ksx value)
    {
        mode = value;
    }
    public xdm GetBuffer()
    {
        return buffer;
    }
    /// <summary>
    /// The setter is private, so outside code can read the buffer but not replace it.
    /// </summary>
    private void SetBuffer(xdm value)
    {
        buffer = value;
    }
    public bool IsEnabled()
    {
        return enabled;
    }
    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
