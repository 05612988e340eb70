/*
 * Holds several independent internal helpers for document and SVG rendering code: an XML reader
 * that fills an entry from child elements and attributes, a fixed-size viewport operation, a page
 * layout holder, a mask renderer that merges a mask bitmap with rendered content pixel by pixel,
 * provider base classes, a certificate loader, an inline style command and a resource whose value
 * is resolved from its name. The classes share no state, and each looks up its names and literals
 * through StringTable5.Lookup. Call order matters in EntryParser, where children are read before
 * attributes, and in CertificateCollection, where every constructor first runs the password-only
 * constructor.
 */
using System;
using System.Xml;

/// <summary>
/// Builds an instance from an XML node; order is the only value stored in this class, and the other
/// values go through setters inherited from ElementLoader.
/// </summary>
internal sealed class EntryParser : ElementLoader
{
    private uint order;

    internal uint GetOrder()
    {
        return order;
    }

    internal void SetOrder(uint value)
    {
        order = value;
    }

    /// <summary>
    /// Creates an empty entry and fills it in two passes, child elements first and then the node's
    /// own attributes; nothing is validated, so a node with no recognized children or attributes
    /// yields an entry with only default values.
    /// </summary>
    internal static EntryParser FromXml4(XmlNode node)
    {
        var entry = new EntryParser();
        ParseChildren(node, entry);
        ParseAttributes(node, entry);
        return entry;
    }

    private static void ParseChildren(XmlNode node, EntryParser entry)
    {
        XmlNode child = null;
        // The enumerator is disposed through the 'as IDisposable' cast; when the enumerator type
        // does not implement IDisposable the cast yields null and the using statement skips
        // disposal.
        var enumerator = node.ChildNodes.GetEnumerator();
        using var disposable = enumerator as IDisposable;

        while (enumerator.MoveNext())
        {
            var current = (XmlNode)enumerator.Current;
            child = current;
            // Names are compared case-insensitively on LocalName, so a namespace prefix does not
            // affect matching. A child matching neither key is ignored, and a repeated matching
            // child calls the setter again with its own parsed children.
            if (child.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
            {
                entry.SetSections(ChildParser.cemp(child.ChildNodes));
                continue;
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
                entry.SetFrames(ChildParser.cemq(child.ChildNodes));
        }
    }

    private static void ParseOrient(EntryParser entry, XmlAttribute attribute)
    {
        // Only three values are recognized, compared case-insensitively; any other value leaves
        // the mode as it was, so an unknown keyword is dropped without being reported.
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
            entry.SetMode(LineCap2.Auto);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            entry.SetMode(LineCap2.AutoStartReverse);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
            entry.SetMode(LineCap2.Angle);
    }

    private static void ParseUnits(EntryParser entry, XmlAttribute attribute)
    {
        // Follows the same pattern as ParseOrient, where an unrecognized value is ignored. The
        // lookup key in the second branch is the one ParseOrient uses for AutoStartReverse, so
        // that single string maps to a different member in each method.
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
            entry.SetKind(TextAlign.UserSpaceOnUse);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            entry.SetKind(TextAlign.ObjectBoundingBox);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
            entry.SetKind(TextAlign.StrokeWidth);
    }

    /// <summary>
    /// Each attribute is checked against a fixed chain of names; the first match handles it and the
    /// rest of the chain is skipped. Values that fail to parse are dropped without error and leave
    /// whatever the entry held before, so an order value of "-1" or "abc" keeps the previous order.
    /// </summary>
    private static void ParseAttributes(XmlNode node, EntryParser entry)
    {
        XmlAttribute attribute = null;
        var enumerator = node.Attributes.GetEnumerator();
        using var disposable = enumerator as IDisposable;

        while (enumerator.MoveNext())
        {
            var current = (XmlAttribute)enumerator.Current;
            attribute = current;
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                // uint.TryParse uses the current culture and integer style, so surrounding
                // whitespace is accepted but a minus sign or a decimal point rejects the value.
                if (!uint.TryParse(attribute.Value, out var parsedOrder))
                    continue;
                entry.SetOrder(parsedOrder);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457454), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var ordinal))
                    entry.SetOrdinal(ordinal);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
            {
                entry.SetLabel(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                entry.SetAuthor(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                // bool.TryParse accepts only "true" or "false" in any letter case, with
                // surrounding whitespace trimmed; "1" or "yes" leave the flag unchanged.
                if (bool.TryParse(attribute.Value, out var flag))
                    entry.SetFlag(flag);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
            {
                entry.SetCode(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var version))
                    entry.SetVersion(version);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                // With only AllowDecimalPoint and the invariant culture, "2.5" parses but "-2.5",
                // " 2.5", "1,5" and "1e3" all fail, so negative or exponent values are never
                // stored for scale, rate or offset.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var scale))
                    entry.SetScale(scale);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
            {
                ParseOrient(entry, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
            {
                ParseUnits(entry, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var rate))
                    entry.SetRate(rate);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var offset))
                    entry.SetOffset(offset);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
            {
                entry.SetNote(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out var level))
            {
                entry.SetLevel(level);
            }
        }
    }
}

/// <summary>
/// Serializable operation that applies a fixed viewport size to the evaluation stack and reports
/// success every time.
/// </summary>
[Serializable]
internal sealed class ShiftOperation2 : OperationSet
{
    /// <summary>
    /// Passed to ApplyViewportSize on every Execute; it is readonly, so each instance applies the
    /// same size.
    /// </summary>
    internal readonly System.Drawing.Size PageSize = new(612, 792);

    public ShiftOperation2()
    {
    }

    /// <summary>
    /// The deserialization constructor reads nothing from info, so a deserialized instance has only
    /// the field initializer values.
    /// </summary>
    public ShiftOperation2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetOperationName()
    {
        return StringTable5.Lookup(-844986981);
    }

    /// <summary>
    /// Does not inspect the model's current size; it applies PageSize and returns true.
    /// </summary>
    public override bool Execute(EvalStack flareVisualModel)
    {
        ApplyViewportSize(flareVisualModel, PageSize);
        return true;
    }
}

/// <summary>
/// Mutable holder of an operator list, an annotation collection, a page and an origin point.
/// </summary>
internal sealed class PageLayout6
{
    private PdfOperatorList context;

    private DraneZo.Annotations.AnnotationCollection annotations;

    private DraneZo.Page page;

    private System.Drawing.PointF origin;

    /// <summary>
    /// A new instance starts with its own empty PdfOperatorList and an origin of (0,0); annotations
    /// and page stay null until their setters are called, so callers must set them before reading
    /// them.
    /// </summary>
    internal PageLayout6()
    {
        this.SetContext(new PdfOperatorList());
        SetOrigin(default);
    }

    public PdfOperatorList GetContext()
    {
        return context;
    }

    public void SetContext(PdfOperatorList theme)
    {
        context = theme;
    }

    public DraneZo.Annotations.AnnotationCollection GetAnnotations()
    {
        return annotations;
    }

    public void SetAnnotations(DraneZo.Annotations.AnnotationCollection annotations)
    {
        this.annotations = annotations;
    }

    public DraneZo.Page GetPage()
    {
        return page;
    }

    public void SetPage(DraneZo.Page page)
    {
        this.page = page;
    }

    internal System.Drawing.PointF GetOrigin()
    {
        return origin;
    }

    internal void SetOrigin(System.Drawing.PointF value)
    {
        origin = value;
    }
}

/// <summary>
/// Applies a mask element to the current render: it renders the mask's children to a bitmap,
/// renders the masked content over the same region, then writes a result whose alpha is the content
/// alpha scaled by a per-pixel mask value.
/// </summary>
internal sealed class MaskRenderer
{
    private ElementKind48 maskElement;

    internal MaskRenderer(ElementKind48 element)
    {
        maskElement = element;
    }

    public cpe Render(IRenderingSession session, IRenderContext3 context, System.Threading.CancellationToken cancellationToken)
    {
        // The region is derived from the mask's x, y, width, height and units; if either its catf
        // or its cath is zero, null is returned before any bitmap is created.
        var bounds = ComputeRegion(context, context.GetContentBounds());
        if (bounds.catf() == 0 || bounds.cath() == 0)
            return null;

        var children = new System.Collections.Generic.List<SvgElement>();
        // Only SvgElement children are considered, and a child is kept only when its hljr differs
        // from one default CSS text and its hlmo differs from another; matching either default
        // excludes it.
        foreach (var node in Node3.ChildIterator.gnlf(maskElement))
        {
            var svgElement = node as SvgElement;
            var child = svgElement;
            if (child == null)
                continue;
            var declaration = context.GetLayout().__n284e8decb7265d19e9efcd8f(child);
            var style = declaration;
            if (style.hljr != Registry6.Defaults.emys.CSSText && style.hlmo != Registry6.Defaults.encr.CSSText)
                children.Add(child);
        }

        var size = BitmapHelper.GetScaledSize((int)session.GetCanvas().__neebb3f6ce7e654ffa80cbc02().__ncfbbee35ed8f0cebb98cd5e7().ckui(), (int)session.GetCanvas().__neebb3f6ce7e654ffa80cbc02().__nae3ab2a56ed455d154e204d7().ckui(), bounds);
        int width = size.Item1;
        var height = size.Item2;
        // The pixel size from GetScaledSize is divided by 96 to form the scale; a size of 192 by
        // 96 gives factors 2 and 1. outputTransform starts as a copy of this scale and ctm starts
        // as identity.
        var scale = new System.Drawing.Drawing2D.Matrix(width / 96f, 0f, 0f, height / 96f, 0f, 0f);
        var contentTransform = new System.Drawing.Drawing2D.Matrix();
        var outputTransform = scale.Clone();
        System.Drawing.Drawing2D.Matrix ctm = new System.Drawing.Drawing2D.Matrix();
        // When MaskContentUnits is 2, content is stretched by the client bounds' width and height
        // and moved to their rounded origin, and only the scale is applied to the region.
        // Otherwise the CTM of the context's SvgGraphicsElement is applied to the region before
        // the scale and folded into both transforms; with no graphics element, neither is applied
        // to the region.
        if (maskElement.MaskContentUnits.AnimVal == 2)
        {
            var clientBounds = context.GetClientBounds();
            var origin = NumberRounder.cnlh(clientBounds.Location);
            contentTransform = new System.Drawing.Drawing2D.Matrix(clientBounds.Width, 0f, 0f, clientBounds.Height, origin.X, origin.Y);
            bounds = bounds.catq(scale);
        }
        else
        {
            var graphics = context.__n6bec40015defe97b261752b5() as SvgGraphicsElement;
            if (graphics != null)
            {
                var matrix = graphics.GetCTM();
                ctm = new System.Drawing.Drawing2D.Matrix(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F);
                bounds = bounds.catq(ctm);
                bounds = bounds.catq(scale);
                // contentTransform is identity here, so after this line it equals ctm; Multiply
                // prepends by default, so outputTransform applies the CTM first and then the
                // scale.
                contentTransform.Multiply(ctm);
                outputTransform.Multiply(contentTransform);
            }
        }

        // The mask bitmap is drawn from the kept children at the scaled size through
        // contentTransform; it is disposed in the finally block, including when cancellation
        // throws inside the pixel loop.
        var bitmap = BitmapHelper.ckrs(maskElement.OwnerDocument, children, session, context, width, height, contentTransform, cancellationToken);
        try
        {
            // convert is true when the mask's property named by the lookup equals the eobo
            // default; it is passed to the mask surface and also turns on the extra cubp step for
            // each transformed pixel.
            var convert = context.GetLayout().__n284e8decb7265d19e9efcd8f(maskElement).GetPropertyCssValue(StringTable5.Lookup(-844954384)).Equals(Registry6.Defaults.eobo);
            var maskSurface = new ImageSurface(bounds, new Dimensions2(0, 0, bitmap.Width, bitmap.Height), bitmap, false);
            maskSurface.cuas(convert);
            var content = BitmapHelper.RenderPage(bounds, context, session, width, height, false, ctm, cancellationToken);
            var result = new ImageSurface(bounds);
            var colorMatrix = dmo.bcjw(null, 4);
            // The fifth entry is set once to 1 and never overwritten; cubb refills only the first
            // four entries for each pixel before they go through colorMatrix.
            var pixel = new float[5];
            pixel[4] = 1f;
            // The outer loop runs over x and the inner over y, so cancellation is checked once per
            // column rather than once per pixel.
            for (var px = bounds.catb(); px < bounds.casx(); px++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                for (var py = bounds.catc(); py < bounds.casy(); py++)
                {
                    maskSurface.cubb(px, py, out pixel[0], out pixel[1], out pixel[2], out pixel[3]);
                    var transformed = vbg.flrh(colorMatrix, pixel);
                    if (convert)
                        transformed = ImageFilterBase.cubp(transformed, ImageFilterBase.cubs);
                    // The transformed alpha is multiplied by the mask's own alpha and then scales
                    // the content alpha; transformed alpha 0.5, mask alpha 0.8 and content alpha 1
                    // give 0.4, while the content's color channels pass through unchanged.
                    var alpha = transformed[3] * pixel[3];
                    content.cubb(px, py, out var red, out var green, out var blue, out var contentAlpha);
                    result.cubc(px, py, red, green, blue, contentAlpha * alpha);
                }
            }

            // The output transform includes the CTM only in the branch for units other than 2 and
            // only when a graphics element was found.
            var rendered = zxc.gqsy(result, width, height, bounds, outputTransform, context);
            return rendered;
        }
        finally
        {
            if (bitmap != null)
                ((IDisposable)bitmap).Dispose();
        }
    }

    /// <summary>
    /// Resolves the mask rectangle through yad.gcdt from the element's animated x, y, width, height
    /// and mask units against the given bounds, then copies it into a Dimensions2.
    /// </summary>
    private Dimensions2 ComputeRegion(IRenderContext3 context, System.Drawing.RectangleF bounds)
    {
        var rectangle = yad.gcdt(maskElement, context, bounds, maskElement.X.AnimVal, maskElement.Y.AnimVal, maskElement.Width.AnimVal, maskElement.Height.AnimVal, maskElement.MaskUnits.AnimVal, null);
        var region = rectangle;
        return new Dimensions2(region.X, region.Y, region.Width, region.Height);
    }
}

/// <summary>
/// Base for providers that create writers for a ColorValue4 and are matched by name;
/// GetDefaultValue returns null unless a subclass overrides it.
/// </summary>
internal abstract class IProvider3
{
    public abstract IDocumentWriter CreateRenderer(ColorValue4 p0);

    public virtual IHandlerSink GetDefaultValue(ColorValue4 value)
    {
        return null;
    }

    public abstract bool IsEnabled();

    public abstract string[] GetNames();

    /// <summary>
    /// Uses string.Equals, so matching is ordinal and case-sensitive; GetNames is called anew on
    /// each check, and an empty array or a null value returns false.
    /// </summary>
    public bool MatchesName(string value)
    {
        foreach (var name in GetNames())
        {
            if (name.Equals(value))
                return true;
        }
        return false;
    }
}

/// <summary>
/// Holds two Triplet values fixed at construction; the setters are private, so subclasses can read
/// the values but not replace them.
/// </summary>
internal abstract class ProviderBase4
{
    private Triplet first;

    private Triplet second;

    protected ProviderBase4(Triplet first, Triplet second)
    {
        SetFirst(first);
        SetSecond(second);
    }

    public Triplet GetFirst()
    {
        return first;
    }

    private void SetFirst(Triplet value)
    {
        first = value;
    }

    public Triplet GetSecond()
    {
        return second;
    }

    private void SetSecond(Triplet value)
    {
        second = value;
    }
}

/// <summary>
/// Loads an X.509 certificate with its password from bytes, a stream or a file, keeping its
/// version, private key and the chain built from it. The stream and path routes copy the data into
/// a byte array and end in the byte-array loader.
/// </summary>
internal sealed class CertificateCollection
{
    /// <summary>
    /// Kept after construction so GetPasswordBytes can encode it on demand.
    /// </summary>
    private readonly string password;

    internal readonly System.Security.Cryptography.AsymmetricAlgorithm privateKey;

    /// <summary>
    /// Starts empty in the private constructor and receives each chain element when LoadCertificate
    /// builds the chain; the reference is readonly but the collection still grows through Add.
    /// </summary>
    internal readonly System.Security.Cryptography.X509Certificates.X509Certificate2Collection chain;

    internal readonly int version;

    /// <summary>
    /// Every public constructor first runs the private one, so password and an empty chain exist
    /// before LoadCertificate adds chain elements.
    /// </summary>
    internal CertificateCollection(byte[] data, string password)
        : this(password)
    {
        var certificate = this.LoadCertificate(data, password);
        version = certificate.Version;
        // GetPrivateKey yields null when the certificate has no private key, so privateKey can be
        // null even after a successful load.
        privateKey = GetPrivateKey(certificate);
    }

    internal CertificateCollection(System.IO.Stream stream, string password)
        : this(password)
    {
        // Rewinding lets a stream that was already read from still be loaded whole, since the bytes
        // below are read from the current position to the end. A non-seekable stream is read from
        // its current position.
        if (stream.CanSeek)
            stream.Seek(0L, System.IO.SeekOrigin.Begin);
        var certificate = LoadCertificate(stream, password);
        version = certificate.Version;
        privateKey = GetPrivateKey(certificate);
    }

    internal CertificateCollection(string path, string password)
        : this(password)
    {
        // The file is opened read-only and copied into memory before parsing; a missing file
        // throws from the FileStream constructor.
        var certificate = LoadCertificate(path, password);
        version = certificate.Version;
        privateKey = GetPrivateKey(certificate);
    }

    private CertificateCollection(string password)
    {
        this.password = password;
        chain = [];
    }

    /// <summary>
    /// Encodes the password as big-endian UTF-16 plus a two-byte zero terminator unless the string
    /// already ends in a null character; a null or empty password gives an empty array. For "abc"
    /// the terminator is 1 and the size is (3 + 1) &lt;&lt; 1 = 8, since + binds tighter than
    /// &lt;&lt;; GetBytes fills 6 bytes and the last 2 stay zero.
    /// </summary>
    internal byte[] GetPasswordBytes()
    {
        if (string.IsNullOrEmpty(password))
            return new byte[0];
        byte terminator = 0;
        if (password[password.Length - 1] != 0)
            terminator = 1;
        var array = new byte[password.Length + terminator << 1];
        System.Text.Encoding.BigEndianUnicode.GetBytes(password, 0, password.Length, array, 0);
        return array;
    }

    /// <summary>
    /// Keeps the given certificate when its private key can be read; otherwise it reloads the data
    /// with the user key set, then with the machine key set, and returns the last attempt even if
    /// its key is still unreadable.
    /// </summary>
    private System.Security.Cryptography.X509Certificates.X509Certificate2 ReloadWithPrivateKey(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, byte[] data, string password)
    {
        var result = certificate;
        if (!TryReadPrivateKey(result, out var key))
        {
            result = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.UserKeySet);
            if (!TryReadPrivateKey(result, out key))
                result = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
        }
        return result;
    }

    private System.Security.Cryptography.X509Certificates.X509Certificate2 ReloadWithPrivateKeyAlt(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, byte[] data, string password)
    {
        var result = certificate;
        if (!TryReadPrivateKeyAlt(result, out var key))
        {
            result = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.UserKeySet);
            if (!TryReadPrivateKeyAlt(result, out key))
                result = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
        }
        return result;
    }

    /// <summary>
    /// Reads PrivateKey and treats a null key or any exception from the property as failure, so
    /// callers get a boolean instead of an exception.
    /// </summary>
    internal static bool TryReadPrivateKey(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, out System.Security.Cryptography.AsymmetricAlgorithm key)
    {
        key = null;
        try
        {
            key = certificate.PrivateKey;
            if (key == null)
                return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    internal static bool TryReadPrivateKeyAlt(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, out System.Security.Cryptography.AsymmetricAlgorithm key)
    {
        key = null;
        try
        {
            key = certificate.PrivateKey;
            if (key == null)
                return false;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Loads with the default key set first; if that certificate has a private key whose algorithm
    /// equals the looked-up string, ReloadWithPrivateKey runs, otherwise ReloadWithPrivateKeyAlt. A
    /// CryptographicException from any of these loads, including the reloads, falls back to
    /// LoadWithKeySetFallback.
    /// </summary>
    private System.Security.Cryptography.X509Certificates.X509Certificate2 LoadCertificate(byte[] data, string password)
    {
        System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate;
        try
        {
            var certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.DefaultKeySet);
            x509Certificate = certificate2;
            if (x509Certificate.HasPrivateKey && StringTable5.Lookup(-844351200) == x509Certificate.GetKeyAlgorithm())
            {
                var reloaded = ReloadWithPrivateKey(x509Certificate, data, password);
                x509Certificate = reloaded;
            }
            else
            {
                var reloadedAlt = ReloadWithPrivateKeyAlt(x509Certificate, data, password);
                x509Certificate = reloadedAlt;
            }
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            x509Certificate = LoadWithKeySetFallback(data, password);
        }

        // With revocation set to NoCheck no revocation lookups are made; the elements Build
        // produced are then appended to chain in ChainElements order, starting with the
        // certificate itself.
        var x509Chain = new System.Security.Cryptography.X509Certificates.X509Chain()
        {
            ChainPolicy =
            {
                RevocationMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck,
                RevocationFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain
            }
        };
        x509Chain.Build(x509Certificate);
        var enumerator = x509Chain.ChainElements.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var element = enumerator.Current;
            chain.Add(element.Certificate);
        }

        return x509Certificate;
    }

    private System.Security.Cryptography.X509Certificates.X509Certificate2 LoadCertificate(System.IO.Stream stream, string password)
    {
        // Copies the stream from its current position to the end into memory, because the
        // byte-array loader may construct the certificate several times from the same data.
        using var memory = new System.IO.MemoryStream();
        stream.CopyTo(memory);
        var array = memory.ToArray();
        return this.LoadCertificate(array, password);
    }

    private System.Security.Cryptography.X509Certificates.X509Certificate2 LoadCertificate(string path, string password)
    {
        using System.IO.FileStream fileStream = new(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        return this.LoadCertificate(fileStream, password);
    }

    private System.Security.Cryptography.AsymmetricAlgorithm GetPrivateKey(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
    {
        if (!certificate.HasPrivateKey)
            return null;
        return certificate.PrivateKey;
    }

    /// <summary>
    /// Tries the user key set and, on a CryptographicException, the machine key set; an exception
    /// from the second attempt is not caught and reaches the constructor's caller.
    /// </summary>
    private System.Security.Cryptography.X509Certificates.X509Certificate2 LoadWithKeySetFallback(byte[] data, string password)
    {
        System.Security.Cryptography.X509Certificates.X509Certificate2 x509Certificate;
        try
        {
            var x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.UserKeySet);
            x509Certificate = x509Certificate2;
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            var x509Certificate2 = new System.Security.Cryptography.X509Certificates.X509Certificate2(data, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.MachineKeySet);
            x509Certificate = x509Certificate2;
        }

        return x509Certificate;
    }
}

/// <summary>
/// Inline command whose apply and remove steps are paired: ApplyStyle pushes an Element state and
/// RemoveStyle pops it, so calls must stay balanced.
/// </summary>
internal sealed class StyleRule3 : CommandBase5
{
    public override bool ApplyStyle(Element6 element, EmitContext context)
    {
        context.PushState(GroupKind.Element);
        context.GetPool().ampx(context, StringTable5.Lookup(-845068303));
        return false;
    }

    public override bool RemoveStyle(Element6 element, EmitContext context)
    {
        // Removal calls ampl with new gwl(2), then ampx with the same looked-up string used on
        // apply, then ampn; PopAndRelease comes last, so the state pushed by ApplyStyle is still
        // current while these pool calls use context.
        context.GetPool().ampl(new gwl(2));
        context.GetPool().ampx(context, StringTable5.Lookup(-845068303));
        context.GetPool().ampn();
        context.PopAndRelease();
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return true;
    }

    /// <summary>
    /// Accepts only when a parent context exists, its target is enabled and its target's flags lack
    /// Block; a missing parent or a block-level parent target is rejected.
    /// </summary>
    public override CompareResult Validate(EmitContext context)
    {
        if (context.GetParent() != null && context.GetParent().GetTarget().IsEnabled() && (context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Block) != NodeFlags.Block)
        {
            return CompareResult.Accept;
        }
        return CompareResult.Reject;
    }

    public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext current, EmitContext other)
    {
        if (current.GetTarget().IsEnabled())
        {
            return CompareResult.Accept;
        }
        return CompareResult.Reject;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlags __nddeb90ce4190b80e476a3602()
    {
        return NodeFlags.Inline;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override MarkValue __n54f9f9ddc6f96e31bbbce876()
    {
        return MarkValue.Open;
    }

    /// <summary>
    /// Rejects whenever the other context's target carries the Block flag, whatever current holds.
    /// </summary>
    public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext current, EmitContext other)
    {
        if ((other.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Block) == NodeFlags.Block)
        {
            return CompareResult.Reject;
        }
        return CompareResult.Accept;
    }
}

/// <summary>
/// Resource whose value is resolved from its name: ancp supplies the default, and two name checks
/// may replace it.
/// </summary>
internal sealed class FactoryProduct279 : ResourceBase
{
    private string pattern = StringTable5.Lookup(-844885074);

    /// <summary>
    /// Every instance gets anct set to true and ancp set to a looked-up default.
    /// </summary>
    public FactoryProduct279(string name, ActionBase3 owner)
    {
        ancq = name;
        anco = owner;
        anct = true;
        ancp = StringTable5.Lookup(-844725559);
    }

    public override void Initialize(ActionBase3 node)
    {
    }

    /// <summary>
    /// ancr starts as the default ancp. If bequ passes for the pattern and ancq wrapped on both
    /// sides in the same looked-up string, ancr becomes the name itself; a name equal to the last
    /// looked-up string then overrides either result with a style value read from the owner's bnfe.
    /// </summary>
    public override void ResolveValue()
    {
        ancr = ancp;
        if (StreamCopier.bequ(pattern, StringTable5.Lookup(-844753871) + ancq + StringTable5.Lookup(-844753871), true))
            ancr = ancq;
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
            ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844738421));
    }
}
