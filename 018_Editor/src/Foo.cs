/*
 * Models CSS property values (z-index, font-weight, declaration blocks), builds named values from
 * a property name and its text, converts images and streams to and from base64, formats Roman
 * numerals, and turns an element tree into Aspose.Slides text portions and tables. PortionBuilder
 * resolves each node's style when it is constructed, then Render either appends a text portion to
 * the shared paragraph or recurses into the node's children. TableBuilder fills its row list in
 * AddToSlide from the header, body and footer sections, and BindText later binds those same rows
 * to the table, so AddToSlide must run first. ProductInfo holds one process-wide instance that
 * SetInstance replaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Serialization;
using Image = System.Drawing.Image;
using ImageFormat = System.Drawing.Imaging.ImageFormat;

/// <summary>
/// Packs a z-index into a type tag and an integer: tag 0 renders as "auto" and is the default, tag
/// 1 carries a number, and tags 2 to 4 are the keywords inherit, initial and unset.
/// </summary>
internal struct ZIndex : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ZIndex>
{
	public const string Name = "z-index";

	/// <summary>
	/// Tag in the range 0 to 4; Keyword throws for any other value, and equality and hashing both
	/// use it.
	/// </summary>
	private readonly byte type;

	/// <summary>
	/// Read as a number only when the tag is 1; every keyword instance and the default hold 0 here.
	/// </summary>
	private readonly int value;

	/// <summary>
	/// Initializes a new instance of <see cref="ZIndex" /> <see langword="struct" />.
	/// </summary>
	/// <param name="type">The enumeration value.</param>
	/// <param name="value">The 32-bit normal number.</param>
	private ZIndex(byte type, int value)
	{
		this.type = type;
		this.value = value;
	}

	/// <summary>
	/// Gets the default (no) z-index value.
	/// </summary>
	public static readonly ZIndex Unspecified = new ZIndex(0, 0);

	/// <summary>
	/// Gets the inherited z-index value.
	/// </summary>
	public static readonly ZIndex Inherit = new ZIndex(2, 0);

	/// <summary>
	/// Gets the initial z-index value.
	/// </summary>
	public static readonly ZIndex Initial = new ZIndex(3, 0);

	/// <summary>
	/// Gets the unset z-index value.
	/// </summary>
	public static readonly ZIndex Unset = new ZIndex(4, 0);

	public string PropertyName
	{
		get
		{
			return "z-index";
		}
	}

	public bool IsSerializable
	{
		get
		{
			return false;
		}
	}

	public ValueKind Kind
	{
		get
		{
			return ValueKind.Integer;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this instance represents the default value of the property.
	/// </summary>
	public bool IsDefault
	{
		get
		{
			// Both fields of default(ZIndex) are zero, so an uninitialized struct compares equal
			// to Unspecified and reports itself as the default.
			return this.type == 0;
		}
	}

	public bool IsKeyword
	{
		get
		{
			// Numbers (tag 1) and auto (tag 0) are not keywords, so a caller can tell a numeric
			// value apart from a CSS-wide keyword.
			return this.type >= 2 && this.type <= 4;
		}
	}

	/// <summary>
	/// Gets the 32-bit normal integer of the z-index value.
	/// </summary>
	/// <returns>The actual z-index number.</returns>
	/// <exception cref="T:System.InvalidOperationException">If other than integer value of z-index is used.</exception>
	public int AsNumber()
	{
		// Only values created by FromNumber pass this check; Unspecified and every keyword
		// instance throw.
		if (this.type == 1)
		{
			return this.value;
		}
		throw new InvalidOperationException("The normal integer value canot be used for keyword z-indexes.");
	}

	public string Keyword
	{
		get
		{
			switch (type)
			{
			case 0:
				return "auto";
			case 1:
				return this.value.ToString();
			case 2:
				return "inherit";
			case 3:
				return "initial";
			case 4:
				return "unset";
			default:
				throw new InvalidOperationException("Invalid enumeration value: " + type + ".");
			}
		}
	}

	/// <summary>
	/// Converts this instance to its CSS string representation.
	/// </summary>
	/// <param name="context">A context object that specifies the serialization mode.</param>
	/// <returns>A valid CSS property value of the instance.</returns>
	public string Serialize(ISerializationOptions context)
	{
		// Keyword supplies the value text, so FromNumber(10) is written with "10" and Inherit with
		// "inherit".
		return MarkupWriter.SerializeAttribute("z-index", Keyword, context);
	}

	/// <summary>
	/// Gets the string representation of this instance as an object, and writes that string to an existing instance of <see cref="T:System.IO.TextWriter" />.
	/// </summary>
	/// <param name="context">A context object that specifies the serialization mode.</param>
	/// <param name="result">The output object for serialization.</param>
	public void SerializeTo(ISerializationOptions context, TextWriter result)
	{
		MarkupWriter.WriteAttribute("z-index", Keyword, context, result);
	}

	/// <summary>
	/// Determines whether the specified <see cref="ZIndex" /> is semantically equal to this instance.
	/// </summary>
	/// <param name="other">The value to compare with this instance.</param>
	/// <returns>Whether the <paramref name="other" /> is semantically equal to this instance.</returns>
	public bool Equals(ZIndex other)
	{
		// Comparing the tag as well keeps FromNumber(0) distinct from Unspecified, even though
		// both store a value of 0.
		return type == other.type && value == other.value;
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// Boxing routes the call through Equals(object), so only another ZIndex can match; any
		// other IOptionalValue yields false.
		return Equals((object)other);
	}

	/// <summary>
	/// Determines whether this instance and a specified object, which must also be an <see cref="ZIndex" /> <see langword="struct" /> object, have the same value.
	/// </summary>
	/// <param name="obj">The object to compare to this instance.</param>
	/// <returns>
	/// <see langword="true" /> if <paramref name="obj" /> is a <see cref="ZIndex" /> object and
	/// its enumeration value is equal to the enumeration value of this instance; otherwise, <see langword="false" />.
	/// </returns>
	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (!(obj is ZIndex))
		{
			return false;
		}
		return this.Equals((ZIndex)obj);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	/// <returns>A 32-bit signed integer hash code.</returns>
	public override int GetHashCode()
	{
		// Multiplication binds before XOR. Inherit hashes to 2*397 ^ 0 = 794, and FromNumber(5) to
		// 397 ^ 5 = 392.
		return type.GetHashCode() * 397 ^ value;
	}

	/// <summary>
	/// Determines whether the specified <see cref="ZIndex" /> is semantically equal to another.
	/// </summary>
	/// <param name="lhs">The left hand side value to compare.</param>
	/// <param name="rhs">The right hand side value to compare.</param>
	/// <returns>Whether the <paramref name="lhs" /> is semantically equal to the <paramref name="rhs" />.</returns>
	public static bool operator ==(ZIndex lhs, ZIndex rhs)
	{
		return lhs.Equals(rhs);
	}

	/// <summary>
	/// Determines whether the specified <see cref="ZIndex" /> is semantically not equal to another.
	/// </summary>
	/// <param name="lhs">The left hand side value to compare.</param>
	/// <param name="rhs">The right hand side value to compare.</param>
	/// <returns>Whether the <paramref name="lhs" /> is semantically not equal to the <paramref name="rhs" />.</returns>
	public static bool operator !=(ZIndex lhs, ZIndex rhs)
	{
		return !lhs.Equals(rhs);
	}

	/// <summary>
	/// Initializes a new instance of <see cref="ZIndex" /> <see langword="struct" /> using a 32-bit normal integer number.
	/// </summary>
	/// <param name="value">The number value.</param>
	/// <returns>The z-index instance.</returns>
	public static ZIndex FromNumber(int value)
	{
		// Tag 1 is the only tag for which AsNumber returns the stored value.
		return new ZIndex(1, value);
	}
}

/// <summary>
/// Maps a property name to a typed value. The trimmed, lower-cased name is compared with a fixed
/// set of keys, and any name that matches none becomes a generic declaration.
/// </summary>
internal static class ValueFactory
{
	/// <summary>
	/// Creates a named value based on the given property name and the value text.
	/// </summary>
	/// <param name="name">The name of the value.</param>
	/// <param name="value">The text of the value.</param>
	/// <returns>An instance of <see cref="INamedValue" />.</returns>
	/// <exception cref="T:System.ArgumentException">If the <paramref name="name" /> is <c>null</c> or white space.</exception>
	/// <exception cref="T:System.ArgumentNullException">If the <paramref name="value" /> is <c>null</c>.</exception>
	internal static INamedValue CreateValue(string name, string value)
	{
		// A blank name raises ArgumentException and a null value raises ArgumentNullException. An
		// empty value passes both checks.
		if (StringHelpers.IsBlank(name))
		{
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069073051), StringResolver.bsm(-1069101028)), StringResolver.bsm(-1069101024));
		}
		if (value == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069100995), string.Format(StringResolver.bsm(-1069100086), name));
		}
		// This normalized text is used only for matching; the fallback at the end receives the
		// caller's original, untrimmed name.
		string text = name.Trim().ToLowerInvariant();
		if (text == StringResolver.bsm(-1069087564))
		{
			return new NamedReference(value);
		}
		if (text == StringResolver.bsm(-1069097494))
		{
			return new CssClassList(value, false);
		}
		if (text == StringResolver.bsm(-1069074058))
		{
			// A failed parse comes back as null rather than an exception, and it is reported as an
			// ArgumentException that names both the property and the value.
			QuoteStyle? quoteStyle = QuoteStyle.TryParse(value);
			if (!quoteStyle.HasValue)
			{
				throw new ArgumentException(string.Format(StringResolver.bsm(-1069100146), StringResolver.bsm(-1069074058), name, value));
			}
			return quoteStyle.Value;
		}
		if (text == StringResolver.bsm(-1069087677))
		{
			// This is the same key that DeclarationBlock.GetKey returns and that PortionBuilder
			// reads inline styles under, so a value built here round-trips through those paths.
			return new DeclarationBlock(HtmlCssDocumentLoader.ParseDocument(value, null));
		}
		if (text == StringResolver.bsm(-1069074055))
		{
			// An exception thrown by Language.Parse and a null result both end in the same
			// ArgumentException below; the original exception is discarded.
			try
			{
				Language? language = Language.Parse(value);
				if (language.HasValue)
				{
					return language.Value;
				}
			}
			catch (Exception)
			{
			}
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069100146), StringResolver.bsm(-1069074055), name, value));
		}
		if (text == StringResolver.bsm(-1069100045))
		{
			AttributeValueKind? kind = AttributeValueKind.ParseOrNull(value);
			if (!kind.HasValue)
			{
				throw new ArgumentException(string.Format(StringResolver.bsm(-1069100146), StringResolver.bsm(-1069100045), name, value));
			}
			return kind.Value;
		}
		// Any unrecognized name, including an empty value for it, is kept as a plain name/value
		// declaration.
		return new CssDeclaration3(name, value);
	}
}

/// <summary>
/// Represents helper library to deal with image source data values.
/// </summary>
internal static class Base64Images
{
	/// <summary>
	/// Encodes the image in the requested format into a memory buffer and returns that buffer as
	/// base64. The finally block disposes the buffer even when Save throws.
	/// </summary>
	internal static string ImageToBase64(Image source, ImageFormat format)
	{
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			source.Save(memoryStream, format);
			return Convert.ToBase64String(memoryStream.ToArray());
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}

	internal static string StreamToBase64(Stream source, bool trimWhitespace)
	{
		// The whole stream is read from its current position before encoding, so the result
		// reflects only what remains unread.
		return Convert.ToBase64String(StreamUtilities.ReadAllBytes(source, trimWhitespace));
	}

	internal static Image Base64ToImage(string value)
	{
		// Convert.FromBase64String throws FormatException on malformed input, before any stream is
		// created.
		byte[] array = Convert.FromBase64String(value);
		MemoryStream memoryStream = new MemoryStream(array, 0, array.Length);
		// Writing the decoded bytes back into a stream built over the same array leaves the
		// position at the end; the stream is rewound before Image.FromStream, and the
		// stream is not disposed because the returned image may still read from it.
		memoryStream.Write(array, 0, array.Length);
		memoryStream.Position = 0;
		return Image.FromStream(memoryStream, true);
	}

	/// <summary>
	/// Decodes the base64 text and writes the bytes at the stream's current position. When seek is
	/// set, the stream is moved back by the written length; for example, a stream at 10 that
	/// receives 6 bytes ends at 16 and is returned to 10, so a caller can read the data straight
	/// back. Both stream checks run before decoding, so an unusable stream is rejected before
	/// anything is written.
	/// </summary>
	internal static void WriteBase64(string value, Stream decodedStream, bool seek)
	{
		if (!decodedStream.CanWrite)
		{
			throw new ArgumentException("The 'decodedStream' must be a valid stream that can be written.", "decodedStream");
		}
		if (seek && !decodedStream.CanSeek)
		{
			throw new ArgumentException("The 'decodedStream' cannot seek.", "decodedStream");
		}
		byte[] array = Convert.FromBase64String(value);
		decodedStream.Write(array, 0, array.Length);
		if (seek)
		{
			decodedStream.Seek(-array.Length, SeekOrigin.Current);
		}
	}

	/// <summary>
	/// Trims the data value header from the specified source.
	/// </summary>
	/// <param name="source">The source which contains <c>base64</c> data value.</param>
	/// <returns>Source without data header info if available; otherwise a <see langword="null" />.</returns>
	/// <exception cref="T:System.ArgumentException">If the <paramref name="source" /> is <see langword="null" />, empty or white-space characters.</exception>
	internal static string ExtractUrl(string source)
	{
		// A null, empty or white-space source throws rather than returning null; null is reserved
		// for input that has no data header.
		if (StringHelpers.IsBlank(source))
		{
			throw new ArgumentException(string.Format(StringResolver.bsm(-1069073051), StringResolver.bsm(-1069202287)), StringResolver.bsm(-1069202241));
		}
		string text = source.Trim();
		// The first five characters are compared with a fixed prefix, ignoring case. A source that
		// does not start with it is rejected before the more expensive range search runs.
		if (!TextSpan.Slice(text, 0, 5).Value().Equals(StringResolver.bsm(-1069069086), StringComparison.OrdinalIgnoreCase))
		{
			return null;
		}
		if (StringHelpers.FindEnclosedRange(text, StringResolver.bsm(-1069069086), StringResolver.bsm(-1069069058), 0, 0, false, StringHelpers.Direction.LeftToRight, StringComparison.OrdinalIgnoreCase) == null)
		{
			return null;
		}
		// Keeps only the text up to a marker found by searching from the right. A blank remainder
		// counts as no usable data and returns null.
		string text2 = StringHelpers.TruncateAtMarker(text, StringResolver.bsm(-1069148738), false, StringHelpers.Direction.RightToLeft, StringComparison.OrdinalIgnoreCase);
		if (StringHelpers.IsBlank(text2))
		{
			return null;
		}
		return text2;
	}
}

/// <summary>
/// One builder per node under a paragraph. Builders link to their parents, so a nested text node
/// can take formatting from every enclosing builder.
/// </summary>
internal sealed class PortionBuilder : ShapeBase2
{
	/// <summary>
	/// Every builder made through AddChildPortions receives the same paragraph, so all descendants
	/// of one node append to one portion list.
	/// </summary>
	private readonly IParagraph paragraph;

	public PortionBuilder(ShapeBase2 parent, NodeWrapper node, IParagraph paragraph)
		: base(parent, node)
	{
		this.paragraph = paragraph;
		// The style is resolved once, at construction, from the stylesheet and the node's
		// attributes; later changes to either do not reach this builder.
		Resolver = CreateResolver(this);
	}

	private PortionBuilder GetParentBuilder()
	{
		return GetParent() as PortionBuilder;
	}

	/// <summary>
	/// Adds declaration sources to the resolver in a fixed order: an id rule when the resolver's
	/// flag is set, then one rule per class name, then the inline declaration block. It returns
	/// early with whatever has been collected so far when the shape or the element is missing.
	/// </summary>
	private static Resolver CreateResolver(ShapeBase2 shape)
	{
		Resolver resolver = new Resolver();
		StyleBlock block;
		CssStylesheet stylesheet = shape.__n1e0cefa0aa427f49cbcafa13;
		if (shape.GetShape() == null)
		{
			return resolver;
		}
		DeclarationBlock declarationBlock;
		if (resolver.GetFlag())
		{
			IdSelector selector = new IdSelector(StringResolver.bsm(-1069179709));
			// The indexer returns null when no rule matches the selector text; that rule is then
			// skipped.
			block = stylesheet[selector.ToString(), false];
			if (block != null)
			{
				resolver.AddItem(block.GetContents());
			}
		}
		if (shape.GetElement() == null)
		{
			return resolver;
		}
		if (shape.GetShape().GetAttributes().iky().ggu() != null)
		{
			foreach (string className in shape.GetShape().GetAttributes().iky().ggu())
			{
				// Each class name is looked up through the string form of an IdSelector. Names
				// without a matching rule add nothing.
				IdSelector classSelector = new IdSelector(className);
				block = stylesheet[classSelector.ToString(), false];
				if (block != null)
				{
					resolver.AddItem(block.GetContents());
				}
			}
		}
		// The attribute stored under the declaration-block key is cast directly, so a value of any
		// other type stored under that key throws InvalidCastException here.
		declarationBlock = (DeclarationBlock)shape.GetShape().GetAttributes().ilb(StringResolver.bsm(-1069087677));
		if (declarationBlock != null)
		{
			resolver.AddItem(declarationBlock.Declarations());
		}
		return resolver;
	}

	/// <summary>
	/// Builds and renders one builder for each non-null child, in child order, so portions reach
	/// the paragraph in document order. The recursion runs Render, then AppendGroupPortion, then
	/// back into this method.
	/// </summary>
	internal static void AddChildPortions(ShapeBase2 parent, NodeWrapper node, IParagraph paragraph)
	{
		foreach (TreeNode<NodeWrapper> child in node.TreeLink.GetChildList())
		{
			if (child != null)
			{
				NodeWrapper element = child.GetValue();
				new PortionBuilder(parent, element, paragraph).Render();
			}
		}
	}

	/// <summary>
	/// Returns false only when the node is not a text element, which lets Render try the group
	/// path. Text made only of white space or control characters returns true but adds no portion.
	/// </summary>
	internal static bool AppendTextPortion(PortionBuilder builder, IParagraph paragraph, TextElement textElement)
	{
		if (textElement == null)
		{
			return false;
		}
		IPortion portion;
		// A builder with no parent builder styles the portion from its own resolver. A nested one
		// takes its formatting from the whole parent chain through ApplyHyperlinkFormat.
		if (builder.GetParentBuilder() == null)
		{
			portion = new Portion();
			ApplyStyle(portion, builder.Resolver.Entities, false);
		}
		else
		{
			portion = builder.GetParentBuilder().ApplyHyperlinkFormat(new Portion());
		}
		bool isBlank = false;
		string text = textElement.GetText2();
		// The scan stops at the first visible character. An empty string never enters the loop, so
		// isBlank stays false and an empty portion is still added.
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			isBlank = char.IsControl(c) || char.IsWhiteSpace(c);
			if (!isBlank)
			{
				break;
			}
		}
		if (isBlank)
		{
			return true;
		}
		portion.Text += textElement.GetText2();
		paragraph.Portions.Add(portion);
		return true;
	}

	internal static bool AppendGroupPortion(ShapeBase2 parent, IParagraph paragraph, Element3 element)
	{
		if (element == null)
		{
			return false;
		}
		AddChildPortions(parent, element, paragraph);
		return true;
	}

	/// <summary>
	/// Copies the resolved style onto the portion. Font name, size, baseline shift and line height
	/// are mapped first, then the boolean style tests each set one format flag, and a non-default
	/// text decoration finally sets a solid fill color.
	/// </summary>
	private static void ApplyStyle(IPortion portion, StyleDeclarationReader style, bool isScript)
	{
		if (portion == null)
		{
			return;
		}
		// Only a font keyword equal to one fixed name, ignoring case, becomes the symbol font;
		// every other name becomes the Latin font.
		if (style.ikj().Keyword.Trim().ToLower().Equals(StringResolver.bsm(-1069181966).ToLower()))
		{
			portion.PortionFormat.SymbolFont = new FontData(style.ikj().Keyword);
		}
		else
		{
			portion.PortionFormat.LatinFont = new FontData(style.ikj().Keyword);
		}
		if (style.HasFontSize())
		{
			portion.PortionFormat.Spacing = style.GetFontSize();
		}
		float baselineShift = style.GetBaselineShift();
		// Escapement is set unconditionally, so a zero shift overwrites any escapement the portion
		// already had.
		portion.PortionFormat.Escapement = baselineShift;
		if (style.HasLineHeight())
		{
			// With a shift of 0 on a non-script portion, the line height goes to FontHeight. A
			// nonzero shift or a script portion sends it to KerningMinimalSize instead.
			if (baselineShift == 0f && !isScript)
			{
				portion.PortionFormat.FontHeight = style.GetLineHeight();
			}
			else
			{
				portion.PortionFormat.KerningMinimalSize = style.GetLineHeight();
			}
		}
		if (style.HasFontVariant())
		{
			portion.PortionFormat.TextCapType = style.GetFontVariant();
		}
		if (style.IsFloatLeft())
		{
			portion.PortionFormat.FontBold = NullableBool.True;
		}
		if (style.IsHidden())
		{
			portion.PortionFormat.FontItalic = NullableBool.True;
		}
		if (style.IsBlockLevel())
		{
			portion.PortionFormat.StrikethroughType = TextStrikethroughType.Single;
		}
		if (style.IsInlineLevel())
		{
			portion.PortionFormat.FontUnderline = TextUnderlineType.Single;
		}
		// Without a non-default text decoration the method stops here, so the fill below is
		// touched only when a decoration value is present.
		if (!style.HasTextDecoration() || style.GetTextDecoration().IsDefault)
		{
			return;
		}
		portion.PortionFormat.FillFormat.FillType = FillType.Solid;
		portion.PortionFormat.FillFormat.SolidFillColor.Color = style.GetTextDecoration().ikw().iod();
	}

	/// <summary>
	/// A text node is handled first; any other node is treated as a group, and a node that is
	/// neither adds nothing.
	/// </summary>
	public void Render()
	{
		NodeWrapper element = GetElement();
		if (!AppendTextPortion(this, paragraph, element as TextElement))
		{
			AppendGroupPortion(this, paragraph, element as Element3);
		}
	}

	/// <summary>
	/// Applies each ancestor's formatting before this builder's own, and each ancestor call walks
	/// its own ancestors in turn. Settings from the nearest builder are therefore applied last and
	/// win where both set the same property.
	/// </summary>
	internal IPortion ApplyHyperlinkFormat(IPortion portion)
	{
		for (PortionBuilder ancestor = GetParent() as PortionBuilder; ancestor != null; ancestor = ancestor.GetParent() as PortionBuilder)
		{
			ancestor.ApplyHyperlinkFormat(portion);
		}
		// A button element turns the portion into a click hyperlink built from the button's value.
		ButtonElement2 button = GetElement() as ButtonElement2;
		if (button != null)
		{
			portion.PortionFormat.HyperlinkClick = new Hyperlink(button.dew());
		}
		if (button != null)
		{
			portion.PortionFormat.HyperlinkClick = new Hyperlink(button.dew());
		}
		// Span and inline-span elements count as script, which routes their line height to
		// KerningMinimalSize inside ApplyStyle.
		ApplyStyle(portion, Resolver.Entities, GetElement() is SpanElement3 || GetElement() is InlineSpan);
		if (GetElement() is SpanElement3)
		{
			// This overrides the escapement that ApplyStyle just set: -25 for SpanElement3 here,
			// and 30 for InlineSpan below.
			portion.PortionFormat.KerningMinimalSize = Resolver.Entities.GetLineHeight();
			portion.PortionFormat.Escapement = -25f;
		}
		if (GetElement() is InlineSpan)
		{
			portion.PortionFormat.KerningMinimalSize = Resolver.Entities.GetLineHeight();
			portion.PortionFormat.Escapement = 30f;
		}
		return portion;
	}
}

internal static class CollectionBuilder
{
	/// <summary>
	/// Both arguments must be non-null; either null raises ArgumentNullException before any
	/// document is created.
	/// </summary>
	internal static HtmlCssDocument BuildCollection(LinkedNodeList nodes, CssEditOptions options)
	{
		if (nodes == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069169155));
		}
		if (options == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069169270));
		}
		HtmlCssDocument document = new HtmlCssDocument();
		return document;
	}
}

/// <summary>
/// Holds a target style state, a label and an enabled flag behind plain accessors; it reports key
/// type 0.
/// </summary>
internal sealed class FormatState : KeyProvider
{
	private StyleState2 target;

	private string label;

	private bool enabled;

	public FormatState()
	{
	}

	public StyleState2 GetTarget()
	{
		return target;
	}

	public void SetTarget(StyleState2 target)
	{
		this.target = target;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string label)
	{
		this.label = label;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool enabled)
	{
		this.enabled = enabled;
	}

	public override byte KeyType
	{
		get
		{
			return 0;
		}
	}
}

internal abstract class ProductInfo
{
	/// <summary>
	/// A single process-wide slot. GetInstance returns null until SetInstance runs, and each later
	/// call replaces the stored instance.
	/// </summary>
	private static ProductInfo instance;

	public abstract string Version { get; }

	public abstract string Edition { get; }

	public abstract string ProductName { get; }

	protected ProductInfo()
	{
	}

	public static void SetInstance(ProductInfo info)
	{
		instance = info;
	}

	public static ProductInfo GetInstance()
	{
		return instance;
	}

	public string FullProductName()
	{
		return string.Format(StringResolver.bsm(-1069156781), ProductName, Edition);
	}

	public string CopyrightNotice()
	{
		// The year comes from DateTime.Now, so the notice follows the local clock at the time of
		// the call.
		return string.Format(StringResolver.bsm(-1069156767), ProductName, DateTime.Now.Year);
	}
}

/// <summary>
/// A selector that wraps one name; its text form is a fixed prefix followed by that name.
/// </summary>
internal sealed class Identifier : IAttributeSelector, ISelector, IEquatable<ISelector>
{
	private readonly string name;

	public Identifier(string name)
	{
		this.name = name;
	}

	public string Name
	{
		get
		{
			return name;
		}
	}

	public PackedBytes GetSpecifier
	{
		get
		{
			return PackedBytes.Byte2Unit;
		}
	}

	public override string ToString()
	{
		return StringResolver.bsm(-1069086803) + name;
	}

	public bool Equals(ISelector other)
	{
		// Equality is delegated to StyleValueComparer, so any comparison rules come from that
		// class.
		return new StyleValueComparer().Equals(this, other);
	}
}

/// <summary>
/// Stores a font weight as one byte tag: 0 is normal, 1 to 3 and 5 to 9 are named weights, 10 and
/// 11 are relative, and 12 to 14 are the CSS-wide keywords. No instance uses tag 4, and Keyword
/// throws for it.
/// </summary>
internal struct FontWeight : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<FontWeight>
{
	public const string Name = "font-weight";

	private readonly byte value;

	private FontWeight(byte value)
	{
		this.value = value;
	}

	public static readonly FontWeight Thin = new FontWeight(1);

	public static readonly FontWeight ExtraLight = new FontWeight(2);

	public static readonly FontWeight Light = new FontWeight(3);

	public static readonly FontWeight Normal = new FontWeight(0);

	public static readonly FontWeight Medium = new FontWeight(5);

	public static readonly FontWeight SemiBold = new FontWeight(6);

	public static readonly FontWeight Bold = new FontWeight(7);

	public static readonly FontWeight ExtraBold = new FontWeight(8);

	public static readonly FontWeight Black = new FontWeight(9);

	public static readonly FontWeight Bolder = new FontWeight(10);

	public static readonly FontWeight Lighter = new FontWeight(11);

	public static readonly FontWeight Inherit = new FontWeight(12);

	public static readonly FontWeight Initial = new FontWeight(13);

	public static readonly FontWeight Unset = new FontWeight(14);

	public string PropertyName
	{
		get
		{
			return StringResolver.bsm(-1069149616);
		}
	}

	public bool IsSerializable
	{
		get
		{
			return true;
		}
	}

	public ValueKind Kind
	{
		get
		{
			return ValueKind.Keyword;
		}
	}

	public string Keyword
	{
		get
		{
			switch (value)
			{
			case 0:
				return StringResolver.bsm(-1069146214);
			case 1:
				return StringResolver.bsm(-1069109141);
			case 2:
				return StringResolver.bsm(-1069109151);
			case 3:
				return StringResolver.bsm(-1069109121);
			case 5:
				return StringResolver.bsm(-1069109131);
			case 6:
				return StringResolver.bsm(-1069109245);
			case 7:
				return StringResolver.bsm(-1069109223);
			case 8:
				return StringResolver.bsm(-1069109226);
			case 9:
				return StringResolver.bsm(-1069109204);
			case 10:
				return StringResolver.bsm(-1069109190);
			case 11:
				return StringResolver.bsm(-1069109196);
			case 12:
				return "inherit";
			case 13:
				return "initial";
			case 14:
				return "unset";
			default:
				throw new InvalidOperationException("Invalid enumeration value: " + value + ".");
			}
		}
	}

	public bool IsNumericWeight()
	{
		return value >= 0 && value <= 9;
	}

	/// <summary>
	/// Normal maps to 400, and the named weight with tag n maps to n times 100; for example, Bold
	/// (tag 7) gives 700.
	/// </summary>
	public ushort ToNumericWeight()
	{
		switch (value)
		{
		case 0:
			return 400;
		case 1:
			return 100;
		case 2:
			return 200;
		case 3:
			return 300;
		case 5:
			return 500;
		case 6:
			return 600;
		case 7:
			return 700;
		case 8:
			return 800;
		case 9:
			return 900;
		case 10:
		// Relative weights and CSS-wide keywords have no fixed number, so they throw with a
		// message built around their Keyword text.
		case 11:
			throw new InvalidOperationException(StringResolver.bsm(-1069108281) + Keyword + StringResolver.bsm(-1069108247));
		case 12:
		case 13:
		case 14:
			throw new InvalidOperationException(StringResolver.bsm(-1069108281) + Keyword + StringResolver.bsm(-1069108317));
		default:
			throw new InvalidOperationException("Invalid enumeration value: " + value + ".");
		}
	}

	public bool IsDefault
	{
		get
		{
			// default(FontWeight) has tag 0, so an uninitialized struct equals Normal.
			return value == 0;
		}
	}

	public bool IsKeyword
	{
		get
		{
			// Only the three CSS-wide keywords count; Bolder and Lighter are relative weights, not
			// keywords here.
			return value >= 12 && value <= 14;
		}
	}

	public string Serialize(ISerializationOptions context)
	{
		return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069149616), Keyword, context);
	}

	public void SerializeTo(ISerializationOptions context, TextWriter result)
	{
		MarkupWriter.WriteAttribute(StringResolver.bsm(-1069149616), Keyword, context, result);
	}

	public bool Equals(FontWeight other)
	{
		return value == other.value;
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
		// Only a boxed FontWeight can match; equality then compares the byte tag alone.
		return obj is FontWeight && Equals((FontWeight)obj);
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public static bool operator ==(FontWeight lhs, FontWeight rhs)
	{
		return lhs.Equals(rhs);
	}

	public static bool operator !=(FontWeight lhs, FontWeight rhs)
	{
		return !lhs.Equals(rhs);
	}

	/// <summary>
	/// Blank input gives null. Otherwise the lower-cased, trimmed text is matched against each
	/// weight's Keyword text, and Normal and Bold also accept one extra spelling each; anything
	/// else gives null.
	/// </summary>
	public static FontWeight? TryFromKeyword(string keyword)
	{
		if (StringHelpers.IsBlank(keyword))
		{
			return null;
		}
		string text = keyword.ToLowerInvariant().Trim();
		if (text == StringResolver.bsm(-1069146214) || text == StringResolver.bsm(-1069108377))
		{
			return Normal;
		}
		if (text == StringResolver.bsm(-1069109141))
		{
			return Thin;
		}
		if (text == StringResolver.bsm(-1069109151))
		{
			return ExtraLight;
		}
		if (text == StringResolver.bsm(-1069109121))
		{
			return Light;
		}
		if (text == StringResolver.bsm(-1069109131))
		{
			return Medium;
		}
		if (text == StringResolver.bsm(-1069109245))
		{
			return SemiBold;
		}
		if (text == StringResolver.bsm(-1069109223) || text == StringResolver.bsm(-1069108355))
		{
			return Bold;
		}
		if (text == StringResolver.bsm(-1069109226))
		{
			return ExtraBold;
		}
		if (text == StringResolver.bsm(-1069109204))
		{
			return Black;
		}
		if (text == StringResolver.bsm(-1069109190))
		{
			return Bolder;
		}
		if (text == StringResolver.bsm(-1069109196))
		{
			return Lighter;
		}
		return null;
	}
}

/// <summary>
/// Wraps a declaration collection as one named value. Its key is the same one ValueFactory matches
/// and PortionBuilder reads inline styles under.
/// </summary>
internal sealed class DeclarationBlock : INamedValue, IStringSerializable, IEquatable<INamedValue>
{
	private readonly DeclarationCollection declarations;

	public DeclarationBlock()
	{
		declarations = new DeclarationCollection();
	}

	public DeclarationBlock(IOptionalValue value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069102955));
		}
		declarations = new DeclarationCollection(value);
	}

	public DeclarationBlock(DeclarationCollection declarations)
	{
		if (declarations == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069102942));
		}
		this.declarations = declarations;
	}

	public string GetKey
	{
		get
		{
			return StringResolver.bsm(-1069087677);
		}
	}

	public DeclarationCollection Declarations()
	{
		return declarations;
	}

	public string ValueText
	{
		get
		{
			// An empty collection yields an empty string without taking a builder from the pool.
			if (declarations.IsEmpty)
			{
				return string.Empty;
			}
			FormatOptions options = new FormatOptions();
			options.SetInnerQuote(QuoteType.SingleQuote);
			options.SetCompact(false);
			StringBuilder builder = StringBuilderPool.Acquire();
			// Each declaration is serialized with single inner quotes in non-compact form and
			// appended in order; an item that does not implement IStringSerializable throws
			// InvalidCastException.
			foreach (IOptionalValue item in declarations)
			{
				builder.Append(((IStringSerializable)item).Serialize(options));
			}
			// Release hands back the built text, and TrimEnd drops any white space left after the
			// last declaration.
			return StringBuilderPool.Release(builder).TrimEnd();
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		// The key, a character taken from the options and the value text are combined through one
		// format string; SerializeTo writes the same three parts to the writer.
		return string.Format(StringResolver.bsm(-1069097843), GetKey, (char)options.__n2a2dd9228041bdf4293e7121, ValueText);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		writer.Write(StringResolver.bsm(-1069097843), GetKey, (char)options.__n2a2dd9228041bdf4293e7121, ValueText);
	}

	public bool Equals(INamedValue other)
	{
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		DeclarationBlock block = other as DeclarationBlock;
		if (block == null)
		{
			return false;
		}
		// Two blocks are equal when their collections are equal; reference identity returns true
		// early, and null or any other INamedValue returns false.
		return declarations.Equals(block.declarations);
	}
}

internal static class RomanNumerals
{
	/// <summary>
	/// Accepts 0 to 3999 inclusive and throws outside that range. Zero formats as an empty string,
	/// and the lowercase form is the uppercase result lower-cased.
	/// </summary>
	internal static string FormatRoman(int number, bool upperCase)
	{
		if (number < 0 || number > 3999)
		{
			throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069188905), StringResolver.bsm(-1069188884));
		}
		if (upperCase)
		{
			return ToRoman(number);
		}
		return ToRoman(number).ToLowerInvariant();
	}

	/// <summary>
	/// Greedy recursion: each call emits the token of the largest branch that fits and recurses on
	/// the remainder. For 1994, the branches taken are 1000 (leaving 994), 900 (94), 90 (4) and 4
	/// (0), and 0 ends with an empty string.
	/// </summary>
	private static string ToRoman(int number)
	{
		if (number < 1)
		{
			return string.Empty;
		}
		if (number >= 1000)
		{
			return StringResolver.bsm(-1069188969) + ToRoman(number - 1000);
		}
		if (number >= 900)
		{
			return StringResolver.bsm(-1069188945) + ToRoman(number - 900);
		}
		if (number >= 500)
		{
			return StringResolver.bsm(-1069076990) + ToRoman(number - 500);
		}
		if (number >= 400)
		{
			return StringResolver.bsm(-1069188954) + ToRoman(number - 400);
		}
		if (number >= 100)
		{
			return StringResolver.bsm(-1069188931) + ToRoman(number - 100);
		}
		if (number >= 90)
		{
			return StringResolver.bsm(-1069188939) + ToRoman(number - 90);
		}
		if (number >= 50)
		{
			return StringResolver.bsm(-1069189044) + ToRoman(number - 50);
		}
		if (number >= 40)
		{
			return StringResolver.bsm(-1069189052) + ToRoman(number - 40);
		}
		if (number >= 10)
		{
			return StringResolver.bsm(-1069069636) + ToRoman(number - 10);
		}
		if (number >= 9)
		{
			return StringResolver.bsm(-1069189037) + ToRoman(number - 9);
		}
		if (number >= 5)
		{
			return StringResolver.bsm(-1069189014) + ToRoman(number - 5);
		}
		if (number >= 4)
		{
			return StringResolver.bsm(-1069189022) + ToRoman(number - 4);
		}
		if (number >= 1)
		{
			return StringResolver.bsm(-1069089166) + ToRoman(number - 1);
		}
		throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069188999), number));
	}
}

internal sealed partial class TableBuilder : ShapeFactoryBase, ISlideTextBinder
{
	/// <summary>
	/// Filled only by BuildRows, in header, body, footer order, with each row given a running
	/// index.
	/// </summary>
	private readonly List<TableRowBinder> rows;

	public TableBuilder(ShapeBase2 parent, NodeWrapper node)
		: base(parent, node)
	{
		rows = new List<TableRowBinder>();
		// Holds the node cast to AlignAttribute; it is null when the node is of another type, and
		// FirstDescendant then receives null.
		ftg = node as AlignAttribute;
	}

	public void BindText(ISlideComponent component, ITextFrame textFrame = null)
	{
		// Nothing is bound unless the created shape is a table.
		ITable table = ShapeFactoryBase.AddAutoShape(this) as ITable;
		if (table == null)
		{
			return;
		}
		FillApplier.ApplyFill(table.FillFormat, this);
		// All rows are bound in a first full pass and text in a second, so no text binding runs
		// until every row has been bound.
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].BindRow(table);
		}
		for (int j = 0; j < rows.Count; j++)
		{
			rows[j].BindText(table, null);
		}
	}

	internal IShape AddToSlide(ShapeTextFormat format)
	{
		// The running offset numbers rows across sections. With 2 header rows and 3 body rows, the
		// header gets 0 and 1, the body 2 to 4, and the footer starts at 5.
		int offset = BuildRows<PlainMarkerElement, PositionElement>(ftg, 0, afp.Header);
		offset = BuildRows<ContainerElement3, ContainerElement>(ftg, offset, afp.Body);
		BuildRows<NavElement, PositionElement>(ftg, offset, afp.Footer);
		ListAccumulator<double[], double[]> sizes = CollectSizes();
		return GetShapes.InsertTable(format.ColumnCount(), format.Spacing(), format.Indent(), sizes.gfm(), sizes.gfk());
	}

	/// <summary>
	/// Collects one height per row. The widths come from the row with the most columns, and the
	/// strict comparison keeps the first such row on a tie; with rows of 3, 5 and 5 columns, the
	/// widths come from the second row.
	/// </summary>
	private ListAccumulator<double[], double[]> CollectSizes()
	{
		List<double> heights = new List<double>();
		double[] widths = new double[0];
		for (int i = 0; i < rows.Count; i++)
		{
			TableRowBinder row = rows[i];
			heights.Add(row.GetColumnWidths().gfk());
			if (widths.Length < row.GetColumnWidths().gfm().Length)
			{
				widths = row.GetColumnWidths().gfm();
			}
		}
		return PairFactory.CreatePair<double[], double[]>(heights.ToArray(), widths);
	}

	internal static TElement FirstDescendant<TElement>(Element3 element) where TElement : Element3
	{
		List<TElement> found = FindDescendants<TElement>(element);
		if (found.Count != 0)
		{
			return found[0];
		}
		// When nothing matches, the default is null, since TElement is a reference type derived
		// from Element3.
		return default(TElement);
	}

	internal static List<TElement> FindDescendants<TElement>(Element3 element) where TElement : Element3
	{
		return element.FindElementsByTypeName<TElement>();
	}

	private int BuildRows<T, TCell>(Element3 root, int offset, afp kind) where T : Element3 where TCell : Element3
	{
		// A missing section leaves the offset unchanged, so the next section continues numbering
		// from the same index.
		T section = FirstDescendant<T>(root);
		if (section == null)
		{
			return offset;
		}
		List<ContainerNode> rowNodes = FindDescendants<ContainerNode>(section);
		for (int i = 0; i < rowNodes.Count; i++)
		{
			ContainerNode rowNode = rowNodes[i];
			// Cells are bound as each row is created, using the cell element type given by the
			// section being built.
			TableRowBinder row = new TableRowBinder(this, rowNode, i + offset, kind);
			row.BindCells<TCell>();
			rows.Add(row);
		}
		return offset + rowNodes.Count;
	}
}

/// <summary>
/// Thin wrappers around the two Aspose.Cells Workbook constructors: one loads from a stream with
/// options, the other creates an empty workbook.
/// </summary>
internal static class WorkbookFactory
{
	public static Aspose.Cells.Workbook OpenWorkbook(Stream stream, Aspose.Cells.LoadOptions options)
	{
		return new Aspose.Cells.Workbook(stream, options);
	}

	public static Aspose.Cells.Workbook NewWorkbook()
	{
		return new Aspose.Cells.Workbook();
	}
}

internal sealed partial class DisposableWrapper : IBlockTransform, IDisposable
{
	private readonly SelectorScope scope;

	private readonly bool flag;

	private readonly bool option;

	private readonly int first;

	private readonly int last;

	private OwnerState state;

	private bool disposed;

	private readonly object syncRoot = new object();

	public DisposableWrapper(bool flag, SelectorScope scope, bool option = false)
	{
		this.flag = flag;
		this.scope = scope;
		this.option = option;
		this.option = true;
		// scope must be non-null with a primary value. The first and last bounds are both derived
		// from that value and the flag.
		int primary = scope.GetPrimary().ift();
		first = ftt(primary, flag);
		last = ftu(primary, flag);
	}

	public void Dispose()
	{
		// With no state, or an inner transform that is not IDisposable, nothing happens and the
		// state is kept.
		IDisposable disposable = state?.inner as IDisposable;
		if (disposable != null)
		{
			disposable.Dispose();
			state = null;
		}
	}

	/// <summary>
	/// Pairs an inner block transform with a flag recording whether it is owned.
	/// </summary>
	private sealed class OwnerState
	{
		public bool isOwned;

		public IBlockTransform inner;

		public OwnerState()
		{
		}
	}
}
