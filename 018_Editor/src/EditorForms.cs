/*
 * Models CSS-style values (`clear` and `color` keywords, attribute selectors), moves header images
 * from a ZenbeMex section into HTML/CSS output, and derives key bytes from integer inputs. The two
 * value structs hold a small code that picks a keyword or, for color, a stored color, and write
 * themselves through MarkupWriter as a name/value pair. HeaderImageInserter reads the header for a
 * section and type, keeps the shapes whose names match a resolved string, and emits their images
 * as CSS backgrounds or as positioned image elements. KeyDerivation2 turns an integer value and
 * nonce into big-endian bytes, mixes them, and passes them through the supplied block transform.
 */
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

/// <summary>
/// Wraps one of nine fixed codes; each static instance below fixes one code, and GetValueText maps
/// it to its output keyword.
/// </summary>
internal struct ClearValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ClearValue>
{
    public const string Name = "clear";
    private readonly byte _code;

    private ClearValue(byte code)
    {
        _code = code;
    }

    public static readonly ClearValue None = new ClearValue(0);
    public static readonly ClearValue Left = new ClearValue(1);
    public static readonly ClearValue Right = new ClearValue(2);
    public static readonly ClearValue Both = new ClearValue(3);
    public static readonly ClearValue Start = new ClearValue(4);
    public static readonly ClearValue End = new ClearValue(5);
    public static readonly ClearValue InlineStart = new ClearValue(6);
    public static readonly ClearValue InlineEnd = new ClearValue(7);
    public static readonly ClearValue Inherit = new ClearValue(8);

    public string GetKeyword()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Keyword;
    }

    public bool IsDefault
    {
        get { return _code == 0; }
    }

    /// <summary>
    /// True for codes 6 to 8 (InlineStart, InlineEnd, Inherit).
    /// </summary>
    public bool IsPreset()
    {
        return _code >= 6 && _code <= 8;
    }

    /// <summary>
    /// Codes outside 0–8 can only come from `default(ClearValue)`-style misuse; the default struct
    /// has code 0 and reads as "none".
    /// </summary>
    public string GetValueText()
    {
        switch (_code)
        {
            case 0: return "none";
            case 1: return "left";
            case 2: return "right";
            case 3: return "both";
            case 4: return "-epub-keep-with-next";
            case 5: return "-epub-keep-with-previous";
            case 6: return "same-as-float";
            case 7: return "same-as-float-left";
            case 8: return "same-as-float-right";
            default: throw new InvalidOperationException(string.Format("Value of Clear is incorrect: {0}.", _code));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter css)
    {
        MarkupWriter.WriteAttribute(Name, GetValueText(), options, css);
    }

    public bool Equals(ClearValue other)
    {
        return _code == other._code;
    }

    /// <summary>
    /// Routes through Equals(object), so only a boxed ClearValue with the same code compares equal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        return obj is ClearValue && Equals((ClearValue)obj);
    }

    public override int GetHashCode()
    {
        return _code.GetHashCode();
    }

    public static bool operator ==(ClearValue left, ClearValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ClearValue left, ClearValue right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Matches case-insensitively against six keywords only, so "-EPUB-KEEP-WITH-NEXT" gives Start;
    /// no keyword yields codes 6–8, and any other text, including null, gives null.
    /// </summary>
    public static ClearValue? TryFromKeyword(string keyword)
    {
        if ("none".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return None;
        if ("both".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Both;
        if ("left".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Left;
        if ("right".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Right;
        if ("-epub-keep-with-next".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return Start;
        if ("-epub-keep-with-previous".Equals(keyword, StringComparison.OrdinalIgnoreCase)) return End;
        return null;
    }
}

internal sealed class NamedToken : CssProperty
{
    private NamedToken(string data) : base(data, string.Empty) { }
    public static readonly NamedToken Empty = new NamedToken(":root");

    /// <summary>
    /// Looks the text up from a fresh ":root" token; the `as` cast makes the result null when
    /// GetByName returns something other than a NamedToken.
    /// </summary>
    internal static NamedToken Create(string text)
    {
        return new NamedToken(":root").GetByName(text) as NamedToken;
    }
}

internal sealed class SlideComponentWrapper : ShapeFactoryBase, ISlideTextBinder
{
    public SlideComponentWrapper(ShapeBase2 parentSlide, NodeWrapper docComponent) : base(parentSlide, docComponent) { }

    /// <summary>
    /// Both arguments are ignored; the call only hands this wrapper to AddAutoShape.
    /// </summary>
    public void BindText(Aspose.Slides.ISlideComponent component, Aspose.Slides.ITextFrame header = null)
    {
        ShapeFactoryBase.AddAutoShape(this);
    }
}

internal static class HeaderImageInserter
{
    /// <summary>
    /// Adds a background rule per matching header image and tags the element's id tokens with the
    /// selector; nothing happens when the section has no header of this type.
    /// </summary>
    internal static void InsertHeaderImages(ZenbeMex.Section section, int type, Element3 element, CssStylesheet stylesheet)
    {
        DeclarationCollection partCollection;
        var docs = HeaderFooterSynchronizer.GetHeader(section, type);
        if (docs == null) return;
        foreach (ZenbeMex.Paragraph paragraph in docs.GetChildNodes(ZenbeMex.NodeType.Paragraph, true))
        {
            // The collection is reset per paragraph but shared by the shapes within it, so a
            // second match in the same paragraph adds a rule whose collection also holds the first
            // image.
            partCollection = null;
            // Only direct shape children of each paragraph are searched; paragraphs themselves
            // come from a deep search of the header.
            foreach (ZenbeMex.Drawing.Shape shape in paragraph.GetChildNodes(ZenbeMex.NodeType.Shape, false))
            {
                if (shape.Name.IndexOf(StringResolver.GetString(-1069178405), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    if (partCollection == null) partCollection = new DeclarationCollection();
                    string selectorText;
                    string imageName = shape.Name;
                    Stream imageStream = ShapeHtmlConverter.GetImageStream(shape);
                    BackgroundStyle image = new BackgroundStyle(
                        new BackgroundImageValue(new PngImage(imageName, imageStream)),
                        BackgroundPosition.ParsePair(StringResolver.GetString(-1069048349), StringResolver.GetString(-1069048349)),
                        BackgroundRepeat.NoRepeatBoth);
                    partCollection.Add(image);
                    // The selector depends only on the header type, so every matching shape for
                    // one type produces the same selector text, e.g. type 1 gives "#background_1".
                    selectorText = string.Format("#background_{0}", type);
                    StyleBlock ruleSet = new StyleBlock(new IdSelector(selectorText), partCollection);
                    stylesheet.TryAddItem(ruleSet);
                    element.GetAttributes().GetIdTokens().Append(selectorText);
                }
            }
        }
    }

    /// <summary>
    /// Places the header's matching images as absolutely positioned image elements inside a new
    /// container prepended to the fragment.
    /// </summary>
    internal static void InsertHeaderImages(ZenbeMex.Section section, int type, FragmentElement fragment, CssStylesheet stylesheet)
    {
        ZenbeMex.HeaderFooter header = HeaderFooterSynchronizer.GetHeader(section, type);
        if (header == null) return;
        // The container is created only after the null check, so a section without this header
        // leaves the fragment untouched.
        FragmentElement div = fragment.PrependElement<FragmentElement>(new FragmentElement());

        StyleEntries.GetOrCreateEntries(div, null, stylesheet)
            .Add(new CssDeclaration2(StringResolver.GetString(-1069178389), StringResolver.GetString(-1069178470)));

        foreach (ZenbeMex.Node paragraph in header.GetChildNodes(ZenbeMex.NodeType.Paragraph, true))
        {
            foreach (ZenbeMex.Drawing.Shape shape in ((ZenbeMex.Paragraph)paragraph).GetChildNodes(ZenbeMex.NodeType.Shape, false))
            {
                if (shape.Name.IndexOf(StringResolver.GetString(-1069178405), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    string imageName = shape.Name;
                    Stream imageStream = ShapeHtmlConverter.GetImageStream(shape);
                    PngImage image = new PngImage(imageName, imageStream);
                    // Each image is prepended, so the images end up in reverse of their order in
                    // the header.
                    ImageElement2 img = div.PrependElement<ImageElement2>(new ImageElement2(image));
                    img.SetTitle(shape.AlternativeText);

                    DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(img, null, stylesheet);
                    declarations.Add(PositionKeyword.Absolute);
                    // A large negative z-index puts the image below any content in the same
                    // stacking context with z-index 0 or higher, so it acts as a backdrop.
                    declarations.Add(ZIndex.FromNumber(-65536));
                }
            }
        }
    }
}

internal static class KeyDerivation2
{
    /// <summary>
    /// Both inputs go through ToBytes, so the nonce is always 8 bytes and the value 4 or 8 bytes.
    /// </summary>
    public static byte[] DeriveKey(object value, ulong ikNonceIndex, IBlockTransform cipher)
    {
        return DeriveKey(ToBytes(value), ToBytes(ikNonceIndex), cipher);
    }

    /// <summary>
    /// Fills a block of the cipher's input size with derived bytes, writes the value right-aligned
    /// into its first 8 bytes, mixes the block with XXTEA under the nonce, then runs it through the
    /// block transform to get an output-sized result.
    /// </summary>
    public static byte[] DeriveKey(byte[] value, byte[] rndNonce, IBlockTransform cipher)
    {
        // Short values get 200 iterations and values of 8 bytes or more get 1.
        int c = Padding(value.Length);
        byte[] rndBlock = new FallbackDeriveBytes(value, rndNonce, c).GetBytes(cipher.InputSize());
        // The block must be at least 8 bytes long, and the value at most 8, so the copy below
        // stays inside this cleared prefix; e.g. a 4-byte value {0,0,0,5} lands in bytes 4–7 with
        // bytes 0–3 left zero.
        Array.Clear(rndBlock, 0, 8);
        Buffer.BlockCopy(value, 0, rndBlock, 8 - value.Length, value.Length);

        // Only the largest multiple of 4 bytes is encrypted, e.g. a 10-byte block encrypts bytes
        // 0–7 and leaves the last 2 as derived.
        XxteaCipher.Encrypt(rndBlock, 0, rndBlock.Length / 4 * 4, rndNonce);

        byte[] iv = new byte[cipher.OutputSize()];
        cipher.TransformBlock(rndBlock, 0, rndBlock.Length, iv, 0);

        return iv;
    }

    private static int Padding(int lengthValue)
    {
        if (lengthValue < 8)
        {
            return 200;
        }

        return 1;
    }

    /// <summary>
    /// Accepts boxed int, uint, long or ulong only; anything else, including null, throws.
    /// </summary>
    public static byte[] ToBytes(object value)
    {
        switch (value)
        {
            case int interceptorCount: return ToByteArray(interceptorCount);
            case uint i: return ToByteArray(i);
            case long l: return ToByteArray(l);
            case ulong i: return ToByteArray(i);
            default: throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Big-endian: 0x01020304 gives {0x01, 0x02, 0x03, 0x04}; negative ints keep their
    /// two's-complement bits.
    /// </summary>
    private static byte[] ToByteArray(int value)
    {
        byte[] bytes = { 0, 0, 0, (byte)value };
        bytes[2] = (byte)(value >> 8);
        bytes[1] = (byte)(value >> 16);
        bytes[0] = (byte)(value >> 24);
        return bytes;
    }

    private static byte[] ToByteArray(uint value)
    {
        byte[] bytes = { 0, 0, 0, (byte)value };
        bytes[2] = (byte)(value >> 8);
        bytes[1] = (byte)(value >> 16);
        bytes[0] = (byte)(value >> 24);
        return bytes;
    }

    /// <summary>
    /// Big-endian over 8 bytes, most significant byte first, so 1L gives seven zero bytes followed
    /// by 0x01.
    /// </summary>
    private static byte[] ToByteArray(long value)
    {
        byte[] bytes = new byte[8];
        bytes[7] = (byte)value;
        bytes[6] = (byte)(value >> 8);
        bytes[5] = (byte)(value >> 16);
        bytes[4] = (byte)(value >> 24);
        bytes[3] = (byte)(value >> 32);
        bytes[2] = (byte)(value >> 40);
        bytes[1] = (byte)(value >> 48);
        bytes[0] = (byte)(value >> 56);
        return bytes;
    }

    private static byte[] ToByteArray(ulong value)
    {
        byte[] bytes = new byte[8];
        bytes[7] = (byte)value;
        bytes[6] = (byte)(value >> 8);
        bytes[5] = (byte)(value >> 16);
        bytes[4] = (byte)(value >> 24);
        bytes[3] = (byte)(value >> 32);
        bytes[2] = (byte)(value >> 40);
        bytes[1] = (byte)(value >> 48);
        bytes[0] = (byte)(value >> 56);
        return bytes;
    }
}

/// <summary>
/// Holds a replaceable list through a getter/setter method pair; a new holder starts with an empty
/// list, and the setter may replace it with null.
/// </summary>
internal sealed class ItemHolder
{
    private IList<KeywordLookup> conditions;

    internal ItemHolder()
    {
        Items(new List<KeywordLookup>());
    }

    internal IList<KeywordLookup> Items()
    {
        return conditions;
    }

    internal void Items(IList<KeywordLookup> value)
    {
        conditions = value;
    }
}

internal sealed class AttributeSelector2 : IAttributeSelector, ISelector, IEquatable<ISelector>
{
    private readonly string name;
    private readonly string value;
    private readonly AttributeSelectorKind selectorType;

    /// <summary>
    /// A blank name always throws; a null value is allowed only when the kind just tests that the
    /// attribute is present.
    /// </summary>
    public AttributeSelector2(string name, string value, AttributeSelectorKind selectorType)
    {
        if (StringHelpers.IsBlank(name))
        {
            throw new ArgumentException(string.Format("{0} must not be empty or null", "name"));
        }

        this.name = name;

        if (selectorType != AttributeSelectorKind.AttributeNameIsSet && value == null)
        {
            throw new ArgumentNullException("value", string.Format("value must not be null with match type {0}", selectorType.ToString()));
        }

        this.value = value;
        this.selectorType = selectorType;
    }

    public string Name()
    {
        return name;
    }

    public string Value()
    {
        return value;
    }

    public AttributeSelectorKind Operator()
    {
        return selectorType;
    }

    /// <summary>
    /// Returns the text inside the brackets, e.g. name "lang", value "en" with ValueIsOrPrefix
    /// gives lang|="en", and ToString wraps it as [lang|="en"]; the value is inserted as given.
    /// </summary>
    public string GetSelectorText()
    {
        switch (selectorType)
        {
            case AttributeSelectorKind.AttributeNameIsSet: return name;
            case AttributeSelectorKind.AttributeAndValue: return string.Format("{0}=\"{1}\"", name, value);
            case AttributeSelectorKind.OneValueInList: return string.Format("{0}~=\"{1}\"", name, value);
            case AttributeSelectorKind.ValueSubstring: return string.Format("{0}*=\"{1}\"", name, value);
            case AttributeSelectorKind.ValueIsOrPrefix: return string.Format("{0}|=\"{1}\"", name, value);
            case AttributeSelectorKind.ValueStart: return string.Format("{0}^=\"{1}\"", name, value);
            case AttributeSelectorKind.ValueEnd: return string.Format("{0}$=\"{1}\"", name, value);
            default: throw new InvalidEnumArgumentException("selectorType", (int)selectorType, selectorType.GetType());
        }
    }

    public override string ToString()
    {
        return "[" + GetSelectorText() + "]";
    }

    public PackedBytes GetSpecifier()
    {
        return PackedBytes.Byte1Unit;
    }

    /// <summary>
    /// Equality is decided entirely by StyleValueComparer, not by comparing the fields here.
    /// </summary>
    public bool Equals(ISelector other)
    {
        return new StyleValueComparer().Equals(this, other);
    }
}

/// <summary>
/// Type 0 is the default, 1 a concrete color, and 2–4 the inherit, initial and unset keywords.
/// </summary>
internal struct ColorValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ColorValue>
{
    public const string Name = "color";
    private readonly byte type;
    private readonly PackedColor color;

    private ColorValue(byte type)
    {
        this.type = type;
        // Keyword instances all store the same empty color, so equality between them depends on
        // the type alone.
        color = PackedColor.NamedColors.Empty;
    }

    public ColorValue(PackedColor color)
    {
        type = 1;
        this.color = color;
    }

    public ColorValue(Color color)
    {
        type = 1;
        this.color = PackedColor.FromColor(color);
    }

    /// <summary>
    /// The explicit byte casts select the private keyword constructor instead of the PackedColor
    /// one.
    /// </summary>
    public static readonly ColorValue Default = new ColorValue((byte)0);
    public static readonly ColorValue Inherited = new ColorValue((byte)2);
    public static readonly ColorValue Initial = new ColorValue((byte)3);
    public static readonly ColorValue Unset = new ColorValue((byte)4);

    public string GetKeyword()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return true;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Color;
    }

    public bool IsDefault
    {
        get { return type == 0; }
    }

    public bool IsPreset()
    {
        return type >= 2 && type <= 4;
    }

    private bool IsValue()
    {
        return type == 1;
    }

    /// <summary>
    /// Only type 1 carries a color; the default and the keyword values throw here.
    /// </summary>
    public PackedColor GetColor()
    {
        if (IsValue())
        {
            return color;
        }

        throw new InvalidOperationException("ColorValue does not contain a value.");
    }

    public string GetValueText()
    {
        switch (type)
        {
            case 0: return StringResolver.GetString(-1069029631);
            // Concrete colors are written in PackedColor's default text form.
            case 1: return color.SerializeDefault();
            case 2: return "inherit";
            case 3: return "initial";
            case 4: return "unset";
            default: throw new InvalidOperationException(string.Format("Value of ColorValue is incorrect: {0}.", type));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(Name, GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter css)
    {
        MarkupWriter.WriteAttribute(Name, GetValueText(), options, css);
    }

    public bool Equals(ColorValue other)
    {
        // Compares both fields, so two concrete values with different colors differ.
        return type == other.type && color == other.color;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return obj is ColorValue && Equals((ColorValue)obj);
    }

    public override int GetHashCode()
    {
        // Mixes type and color hashes, so keyword values with their shared empty color still hash
        // apart by type.
        return type.GetHashCode() * 397 ^ color.GetHashCode();
    }

    public static bool operator ==(ColorValue left, ColorValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ColorValue left, ColorValue right)
    {
        return !left.Equals(right);
    }
}
