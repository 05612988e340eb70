/*
 * Holds several internal helpers that share only the decoded-string lookup. ResourceEmbedder files
 * each name or image produced by its base cache under the resource opened by BeginResource, and
 * PreProcess later turns cached layouts and images into package items. MatrixShaperTransform
 * converts colour triples in place with three tone curves and a 3x3 colorant matrix, in either
 * direction. ConstraintValidator walks a tree of stream objects and reports values that exceed
 * limits taken from its converter. The rest are small XML readers, a shorthand resolver that
 * splits a string into positional values, and a 32-bit FNV-1a hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The current resource and the profile settings are plain fields. BeginResource must run before
/// ComputeName or GetEntry, and SetProfileSettings must run before PreProcess.
/// </summary>
internal sealed class ResourceEmbedder : CacheBase2
{
    private readonly StreamPackage _owner;
    private ResourceEntry5 _currentResource;
    private TrackState _profileSettings;

    internal ResourceEmbedder(StreamPackage a) : base(StringDecoder2.GetString(1580293026))
    {
        _owner = a;
    }

    /// <summary>
    /// Lets the base class build the name, then records it in the current resource's entry index.
    /// It dereferences _currentResource, so it fails if no resource has been opened.
    /// </summary>
    internal override string ComputeName(ItemSettings a)
    {
        string b = base.ComputeName(a);
        _currentResource.GetEntryIndex().Add(StringDecoder2.GetString(1580251437), b, false);
        return b;
    }

    /// <summary>
    /// Same recording step as ComputeName, but for image entries; the image's own name goes into
    /// the current resource's index.
    /// </summary>
    internal override ImageData GetEntry(byte[] a, CropMargins b)
    {
        ImageData c = base.GetEntry(a, b);
        _currentResource.GetEntryIndex().Add(StringDecoder2.GetString(1580251437), c.GetName(), false);
        return c;
    }

    /// <summary>
    /// Layout cache entries are exported before the images, so the owner's item list has all layout
    /// packages first and then one resource per image.
    /// </summary>
    internal override void PreProcess()
    {
        foreach (KeyValuePair<string, CharMapBuilder> e in GetLayoutCache())
        {
            _owner.GetItems().Add(PackageExporter.ExportPackage(e.Value, e.Key, _profileSettings.GetIsEnabled()));
        }

        foreach (ImageData f in GetEntries().Values)
        {
            ResourceEntry5 d = CreateResource(f);
            _owner.GetItems().Add(d);
        }
    }

    /// <summary>
    /// The new entry is added to the owner and becomes the target for all later ComputeName and
    /// GetEntry calls until the next BeginResource.
    /// </summary>
    internal void BeginResource(int a)
    {
        ResourceEntry5 b = new ResourceEntry5(string.Format(StringDecoder2.GetString(1580251628), a), StringDecoder2.GetString(1580251529));
        _owner.GetItems().Add(b);
        _currentResource = b;
    }

    /// <summary>
    /// The format is sniffed from the image bytes rather than taken from the name, and the whole
    /// byte array is written to the new entry's stream.
    /// </summary>
    private static ResourceEntry5 CreateResource(ImageData a)
    {
        ImageKind2 b = ImageUtilities.DetectFormat(a.GetBytes());
        ResourceEntry5 c = new ResourceEntry5(a.GetName(), GetFilterName(b));
        c.OpenStream().Write(a.GetBytes(), 0, a.GetBytes().Length);
        return c;
    }

    /// <summary>
    /// Only three detected kinds have a filter name. Any other kind throws, so PreProcess stops at
    /// the first image of another format.
    /// </summary>
    private static string GetFilterName(ImageKind2 a)
    {
        switch (a)
        {
            case ImageKind2.Jpeg:
                return StringDecoder2.GetString(1580723857);
            case ImageKind2.Jpeg2000:
                return StringDecoder2.GetString(1580723841);
            case ImageKind2.Jbig2:
                return StringDecoder2.GetString(1580722496);
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580251578));
        }
    }

    internal StreamPackage GetOwner()
    {
        return _owner;
    }

    internal ResourceEntry5 GetCurrentResource()
    {
        return _currentResource;
    }

    internal TrackState GetProfileSettings()
    {
        return _profileSettings;
    }

    internal void SetProfileSettings(TrackState a)
    {
        _profileSettings = a;
    }
}

internal sealed class MatrixShaperTransform : ColorTransform2
{
    /// <summary>
    /// Row-major 3x3 matrix. Each colorant tag fills one column, e.g. red goes to indices 0, 3 and
    /// 6, so row i occupies indices 3i to 3i+2.
    /// </summary>
    private float[] _matrix = new float[9];
    private readonly CurveInterpolator2[] _curves = new CurveInterpolator2[3];

    public MatrixShaperTransform()
    {
    }

    /// <summary>
    /// The profile's connection space must be XYZ data, or a ProfileMismatchException is thrown.
    /// The forward direction reads the tone curves as stored. The reverse direction builds lookup
    /// tables and inverts the matrix in place, throwing InvalidFormatException if it cannot be
    /// inverted. All three curves are then reset before use.
    /// </summary>
    public override void ComputeAdaptation()
    {
        if (GetProfile().GetHeader().ConnectionSpace != ColorSpaceSignature.XyzData)
        {
            throw new ProfileMismatchException();
        }

        base.ComputeAdaptation();
        LoadColorant(IccTagSignature.RedColorantTag, 0, 3, 6);
        LoadColorant(IccTagSignature.GreenColorantTag, 1, 4, 7);
        LoadColorant(IccTagSignature.BlueColorantTag, 2, 5, 8);
        if (IsForward())
        {
            _curves[0] = GetCurve(IccTagSignature.RedTrcTag);
            _curves[1] = GetCurve(IccTagSignature.GreenTrcTag);
            _curves[2] = GetCurve(IccTagSignature.BlueTrcTag);
        }
        else
        {
            _curves[0] = BuildLookupTable(IccTagSignature.RedTrcTag);
            _curves[1] = BuildLookupTable(IccTagSignature.GreenTrcTag);
            _curves[2] = BuildLookupTable(IccTagSignature.BlueTrcTag);
            if (!ColorMath3.TryInvertMatrix(_matrix))
            {
                throw new InvalidFormatException();
            }
        }

        _curves[0].Reset();
        _curves[1].Reset();
        _curves[2].Reset();
    }

    /// <summary>
    /// Works in place on at least three components. Forward: curve, then matrix, then ToHalfScale.
    /// Reverse: FromHalfScale, then the inverted matrix, clamped to 0..1 before the curve. For
    /// example, forward with curve outputs (1, 0, 0) yields the red colorant's X, Y and Z before
    /// scaling.
    /// </summary>
    public override void Transform(float[] a)
    {
        ApplyAdaptationForward(a);
        if (IsForward())
        {
            float b = _curves[0].Evaluate(a[0]);
            float c = _curves[1].Evaluate(a[1]);
            float d = _curves[2].Evaluate(a[2]);
            a[0] = LabPcsConverter.ToHalfScale(_matrix[0] * b + _matrix[1] * c + _matrix[2] * d);
            a[1] = LabPcsConverter.ToHalfScale(_matrix[3] * b + _matrix[4] * c + _matrix[5] * d);
            a[2] = LabPcsConverter.ToHalfScale(_matrix[6] * b + _matrix[7] * c + _matrix[8] * d);
        }
        else
        {
            float e = LabPcsConverter.FromHalfScale(a[0]);
            float f = LabPcsConverter.FromHalfScale(a[1]);
            float g = LabPcsConverter.FromHalfScale(a[2]);
            a[0] = _curves[0].Evaluate(ColorMath3.Clamp01(_matrix[0] * e + _matrix[1] * f + _matrix[2] * g));
            a[1] = _curves[1].Evaluate(ColorMath3.Clamp01(_matrix[3] * e + _matrix[4] * f + _matrix[5] * g));
            a[2] = _curves[2].Evaluate(ColorMath3.Clamp01(_matrix[6] * e + _matrix[7] * f + _matrix[8] * g));
        }

        ApplyAdaptationReverse(a);
    }

    /// <summary>
    /// The tag is cast directly, so a tag of another type throws InvalidCastException, while an
    /// absent tag throws MissingTagException. The indices b, c and d say where X, Y and Z land.
    /// </summary>
    private void LoadColorant(IccTagSignature a, byte b, byte c, byte d)
    {
        ColorOperandReader e = (ColorOperandReader)GetProfile().ReadTag(a);
        if (e == null)
        {
            throw new MissingTagException();
        }

        _matrix[b] = e.GetColorValue().X;
        _matrix[c] = e.GetColorValue().Y;
        _matrix[d] = e.GetColorValue().Z;
    }
}

internal sealed class ConstraintValidator
{
    private readonly PdfConverter2 _converter;
    private readonly IFontDescriptor _descriptor;
    private readonly IRange _range;
    private string _channelId;

    /// <summary>
    /// Both interfaces are optional: when the converter does not implement one, the `as` cast gives
    /// null and the checks that use it are skipped.
    /// </summary>
    internal ConstraintValidator(PdfConverter2 a)
    {
        _converter = a;
        _descriptor = a as IFontDescriptor;
        _range = a as IRange;
    }

    /// <summary>
    /// The channel id is kept as a string so every report entry written during this walk carries
    /// it.
    /// </summary>
    internal void Validate(IChannelState a)
    {
        int b = a.GetChannelId();
        _channelId = b.ToString();
        Validate(a.Resolve());
    }

    /// <summary>
    /// Only the first matching kind in this order is handled. A value with Osu or Abma is validated
    /// through GetOsu, a Wav value is accepted with no checks, and a value of none of these kinds
    /// is ignored.
    /// </summary>
    private void Validate(IStreamObject a)
    {
        if (a.HasWav())
        {
            return;
        }

        if (a.HasSdl())
        {
            Validate(a.GetSdl());
            return;
        }

        if (a.HasOsu() || a.HasAbma())
        {
            Validate(a.GetOsu());
            return;
        }

        if (a.HasYuv())
        {
            Validate(a.GetYuv());
            return;
        }

        if (a.HasSm())
        {
            Validate(a.GetSm());
        }
    }

    /// <summary>
    /// A list longer than the range's start value is reported once. Its elements are validated
    /// whether or not it was reported.
    /// </summary>
    private void Validate(IMutableNodeList a)
    {
        if (_range != null && a.GetCount() > _range.GetStart())
        {
            _converter.WriteReportEntry(StringDecoder2.GetString(1580487510), _range.FamilyName(), _channelId, null, StringDecoder2.GetString(1581145983), false, null);
        }

        foreach (IStreamObject d in a)
        {
            Validate(d);
        }
    }

    /// <summary>
    /// Same pattern as lists, but the map's key count is compared with the range's end value.
    /// </summary>
    private void Validate(INamedValueMap a)
    {
        if (_range != null && a.Keys().Count > _range.GetEnd())
        {
            _converter.WriteReportEntry(StringDecoder2.GetString(1580487510), _range.FamilyName(), _channelId, null, StringDecoder2.GetString(1581145912), false, null);
        }

        foreach (IStreamObject d in a.Values())
        {
            Validate(d);
        }
    }

    /// <summary>
    /// Compares the value's length with the descriptor's Style limit; there is no recursion here.
    /// </summary>
    private void Validate(INamedValue a)
    {
        if (_descriptor != null && a.GetValue().Length > _descriptor.Style())
        {
            _converter.WriteReportEntry(StringDecoder2.GetString(1580487510), _descriptor.FamilyName(), _channelId, null, StringDecoder2.GetString(1581146096), false, null);
        }
    }

    /// <summary>
    /// Reports only values that are non-integer and not accepted by the descriptor; this report
    /// passes true, unlike the others. When the converter allows changes, the value is truncated
    /// toward zero by the int cast, e.g. 2.7 becomes 2 and -2.7 becomes -2.
    /// </summary>
    private void Validate(INumericValue a)
    {
        double b = a.Precision();
        if (_descriptor != null)
        {
            if (CommonHelpers.IsNonInteger(b) && !_descriptor.AcceptsValue(b))
            {
                _converter.WriteReportEntry(StringDecoder2.GetString(1580487510), _descriptor.FamilyName(), _channelId, null, StringDecoder2.GetString(1581145667), true, null);
                if (_converter.CanModify())
                {
                    a.SetPrecision((int)b);
                }
            }
        }
    }
}

internal sealed class ItemListReader
{
    private XmlEntryMetadata[] _items;

    internal XmlEntryMetadata[] GetItems()
    {
        return _items;
    }

    internal void SetItems(XmlEntryMetadata[] a)
    {
        _items = a;
    }

    internal static ItemListReader Parse(XmlNode a)
    {
        ItemListReader b = new ItemListReader();
        ReadItems(a, b);
        return b;
    }

    /// <summary>
    /// Only direct children are scanned, and names match case-insensitively. With no matching child
    /// the reader gets an empty array, not null.
    /// </summary>
    private static void ReadItems(XmlNode a, ItemListReader b)
    {
        List<XmlEntryMetadata> c = new List<XmlEntryMetadata>();
        foreach (XmlNode e in a.ChildNodes)
        {
            if (!e.LocalName.Equals(StringDecoder2.GetString(1580727635), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            c.Add(XmlEntryMetadata.FromXmlNode(e));
        }

        b.SetItems(c.ToArray());
    }
}

internal sealed class TextElementReader
{
    private string _text;

    internal string GetText()
    {
        return _text;
    }

    internal void SetText(string a)
    {
        _text = a;
    }

    internal static TextElementReader Parse(XmlNode a)
    {
        TextElementReader b = new TextElementReader();
        ReadText(a, b);
        return b;
    }

    /// <summary>
    /// Each matching direct child overwrites the text, so the last one wins. With no match the text
    /// stays null.
    /// </summary>
    private static void ReadText(XmlNode a, TextElementReader b)
    {
        foreach (XmlNode d in a.ChildNodes)
        {
            if (!d.LocalName.Equals(StringDecoder2.GetString(1580952626), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            b.SetText(d.InnerText);
        }
    }
}

internal sealed class ShorthandValue : HandlerChain
{
    /// <summary>
    /// Pads the list with nulls up to index b before assigning, e.g. with an empty list and b = 2
    /// it adds three nulls, then sets index 2.
    /// </summary>
    private void SetAt(Value2 a, int b)
    {
        while (Values.Count < b + 1)
        {
            Values.Add(null);
        }

        Values[b] = a;
    }

    internal sealed class SignatureResolver : ResolverNode
    {
        private static PropertyId[] _propertyIds;

        /// <summary>
        /// A recognised keyword copies each property's current context value into its position.
        /// Otherwise a keyword that ParseKeyword accepts returns null. Any other value is split
        /// into a tail from the first quote, from the word holding the first comma, or from just
        /// after the first space; the tail becomes position 1. The word before the tail is split at
        /// '/' into positions 0 and 2, and any leading words feed positions 5 down to 3.
        /// </summary>
        public override Value2 ResolveTarget(ParseContext a, string b, TreeNodeBase c)
        {
            try
            {
                ShorthandValue f = new ShorthandValue();
                f.SetSource(b);
                string j = b;
                Value2 d = null;
                if (StringDecoder2.GetString(1580722336).Equals(j))
                {
                    for (int l = _propertyIds.Length - 1; l >= 0; l--)
                    {
                        d = a.GetPropertyValue((int)_propertyIds[l]);
                        f.SetAt(d, l);
                    }
                }
                else
                {
                    for (int p = _propertyIds.Length - 1; p >= 0; p--)
                    {
                        f.SetAt(null, p);
                    }

                    d = ParseKeyword(j);
                    if (d != null)
                    {
                        return null;
                    }

                    // A value needs a space, and that space must come before the first quote
                    // (single quote checked first, then double), or it is rejected.
                    int i = b.IndexOf(' ');
                    int h = b.IndexOf('\'') != -1 ? b.IndexOf('\'') : b.IndexOf('"');
                    if (i == -1 || h != -1 && i > h)
                    {
                        throw new LabelledItem(string.Concat(StringDecoder2.GetString(1579546005), b, StringDecoder2.GetString(1580700880)));
                    }

                    int e = i + 1;
                    bool r = false;
                    int m = b.IndexOf(',');
                    // Runs at most twice: a first pass picks the tail start from the comma, and
                    // the second pass (with m cleared) resolves the tail. A quote found after the
                    // comma overrides that start.
                    while (!r)
                    {
                        if (m == -1)
                        {
                            if (h != -1)
                            {
                                e = h;
                            }

                            d = TreeNodeBase.ItemAt((int)_propertyIds[1]).ResolveTarget(a, j.Substring(e), c);
                            f.SetAt(d, 1);
                            r = true;
                        }
                        else
                        {
                            if (h != -1 && h < m)
                            {
                                e = h;
                                h = -1;
                            }
                            else
                            {
                                e = b.LastIndexOf(' ', m) + 1;
                            }

                            m = -1;
                        }
                    }

                    // For "italic 12px/2 Arial, serif" the tail starts at "Arial," (index 14). The
                    // word before it, "12px/2", gives "12px" to position 0 and "2" to position 2,
                    // and "italic" is left for the keyword scan.
                    int g = e - 1;
                    e = b.LastIndexOf(' ', g - 1) + 1;
                    b = StringSlicer.Slice(j, e, g);
                    int n = b.IndexOf('/');
                    string v = StringSlicer.Slice(b, 0, n == -1 ? b.Length : n);
                    d = TreeNodeBase.ItemAt((int)_propertyIds[0]).ResolveTarget(a, v, c);
                    // Position 0 is also stored in the context, so later resolvers in the same
                    // context can read it.
                    a.SetPropertyValue((int)_propertyIds[0], d);
                    f.SetAt(d, 0);
                    if (n != -1)
                    {
                        string w = b.Substring(n + 1);
                        d = TreeNodeBase.ItemAt((int)_propertyIds[2]).ResolveTarget(a, w, c);
                        f.SetAt(d, 2);
                    }

                    if (e != 0)
                    {
                        g = e - 1;
                        b = StringSlicer.Slice(j, 0, g);
                        e = 0;
                        i = b.IndexOf(' ');
                        // Walks the leading words one space-separated token at a time until the
                        // token ending at the string's end is done. Consecutive spaces yield empty
                        // tokens.
                        do
                        {
                            g = i == -1 ? b.Length : i;
                            string q = StringSlicer.Slice(b, e, g);
                            int k = 6;
                            // Tries positions 5, 4 and 3 in turn, skipping any already filled. q
                            // is replaced by each alias mapping, so later positions see the mapped
                            // token, and one token can fill several positions.
                            while ((k = k - 1) >= 3)
                            {
                                if (f.Values[k] == null)
                                {
                                    ResolverNode id = TreeNodeBase.ItemAt((int)_propertyIds[k]);
                                    q = id.MapAlias(q);
                                    d = id.ParseKeyword(q);
                                    if (d != null)
                                    {
                                        f.SetAt(d, k);
                                    }
                                }
                            }

                            e = g + 1;
                            i = e < b.Length ? b.IndexOf(' ', e) : -1;
                        } while (g != b.Length);
                    }
                }

                // Positions 0 and 1 are required on every path, including the keyword copy when
                // the context holds nulls there.
                if (f.Values[0] == null || f.Values[1] == null)
                {
                    throw new LabelledItem(string.Concat(StringDecoder2.GetString(1579546032), b, StringDecoder2.GetString(1580700880)));
                }

                return f;
            }
            catch (LabelledItem ex)
            {
                // Adds the element's locator and this resolver's name to the error before it
                // propagates.
                ex.LoadFrom(a.GetElement().GetLocator());
                ex.SetLabel(GetName());
                throw ex;
            }
        }
    }
}

internal sealed class ElementCollection3 : NamedEntry2
{
    private GlyphRangeTable _parent;
    private KeyIndexMap _context;
    private List<ItemList19<PairTable2>> _items;

    public GlyphRangeTable GetParent()
    {
        return _parent;
    }

    public KeyIndexMap GetContext()
    {
        return _context;
    }

    public int GetCount()
    {
        return _items.Count;
    }

    public ItemList19<PairTable2> this[int a]
    {
        get
        {
            return _items[a];
        }
    }

    /// <summary>
    /// List.ToArray returns a new array, so changing it does not affect the collection.
    /// </summary>
    public ItemList19<PairTable2>[] ToArray()
    {
        return _items.ToArray();
    }

    internal override string GetName()
    {
        return StringDecoder2.GetString(1580480125);
    }
}

internal sealed class PrefixHandler4 : LocalizedParser
{
    public override bool CanParse(string a)
    {
        // Uses the single-argument StartsWith, which compares with the current culture.
        return a.StartsWith(StringDecoder2.GetString(1580711752));
    }

    internal override void Register(Dictionary<string, LocalizedParser> a)
    {
        // Dictionary.Add throws if the prefix is already registered, so each instance can be
        // registered only once per dictionary.
        a.Add(StringDecoder2.GetString(1580711752), this);
    }
}

internal sealed class DictionaryValueSource : EnumeratorWrapper
{
    public object GetCurrentValue()
    {
        // The wrapped enumerator is cast directly, so a non-dictionary enumerator throws
        // InvalidCastException.
        return ((IDictionaryEnumerator)Inner()).Value;
    }
}

internal sealed class TitleSyncHandler : INodeTreeEditor
{
    /// <summary>
    /// Only image elements are affected: replacing one clears its stored attribute state, and other
    /// node types are ignored.
    /// </summary>
    public void ReplaceNode(Node4 a, Node4 b)
    {
        HtmlImageElement c = a as HtmlImageElement;
        if (c != null)
        {
            HtmlImageElement.ImageStateAccess.SetAttributeValue(c, null);
        }
    }

    /// <summary>
    /// On removal, an image element's attribute under the configured key is copied into its stored
    /// state.
    /// </summary>
    public void RemoveNode(Node4 a)
    {
        HtmlImageElement b = a as HtmlImageElement;
        if (b != null)
        {
            string c = Accessors.GetAttribute(b, Config2.CatalogKeys.CatalogKey050);
            HtmlImageElement.ImageStateAccess.SetAttributeValue(b, c);
        }
    }

    /// <summary>
    /// Insert, bind and detach need no work for this handler, so they are left empty.
    /// </summary>
    public void InsertNode(Node4 a, Node4 b, DomDocument c, bool d)
    {
    }

    public void BindNode(Node4 a, DomDocument b)
    {
    }

    public void DetachNode(Node4 a)
    {
    }
}

internal sealed class Fnv1aHasher
{
    /// <summary>
    /// Null returns 0, and an empty string returns the offset basis 2166136261. Each UTF-16 code
    /// unit (not byte) is XORed in and then multiplied by 16777619, wrapping modulo 2^32. For "a":
    /// 0x811C9DC5 ^ 0x61 = 0x811C9DA4, and times the prime this gives 0xE40C292C.
    /// </summary>
    internal static uint ComputeFnv1aHash(string a)
    {
        uint b = default;
        if (a != null)
        {
            b = 2166136261u;
            int c = 0;
            while (c < a.Length)
            {
                b = (a[c] ^ b) * 16777619u;
                c++;
            }
        }

        return b;
    }
}
