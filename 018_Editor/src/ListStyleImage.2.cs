/*
 * Represents a list-style-image value as a state byte plus an optional image: 0 means no image, 1
 * means an image is set, and 2 to 4 are the shared keyword instances. GetValueText and SerializeTo
 * turn the state into text. SerializeTo either embeds the image content with its MIME code or
 * writes its file name after an optional resource prefix. Serialize captures SerializeTo's output,
 * so both produce the same text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

internal sealed class ListStyleImage : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ListStyleImage>
{
	public const string Name = "list-style-image";

	byte state;

	GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource image;

	ListStyleImage(byte value)
	{
		state = value;
	}

	ListStyleImage(GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource value)
	{
		// A null image yields the unset state rather than an image state with no image, so state 1
		// always comes with an image.
		if (value == null) {
			state = 0;
			return;
		}
		state = 1;
		image = value;
	}

	public static readonly ListStyleImage Inherit = new ListStyleImage(2);

	public static readonly ListStyleImage Initial = new ListStyleImage(3);

	public static readonly ListStyleImage Unspecified = new ListStyleImage(4);
	public string CssKeyword()
	{
		return StringResolver.Resolve(-1069107522);
	}

	public bool IsSerializable()
	{
		return true;
	}

	public ValueKind GetValueKind()
	{
		return ValueKind.Keyword;
	}

	public bool IsDefault {
		get {
			return (this.state == 0);
		}
	}

	public bool IsGlobalKeyword()
	{
		return (this.state >= 2 && this.state <= 4);
	}

	public GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource GetImage()
	{
		// For keyword states the image field is never assigned, so this also returns null there.
		if (this.state == 0)
			return null;
		return this.image;
	}

	public void SetImage(GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource value)
	{
		if (value == null) {
			state = 0;
			image = null;
			return;
		}
		state = 1;
		image = value;
	}
	public string GetValueText()
	{
		switch (state) {
		case 0:
			return StringResolver.Resolve(-1069024623);
		case 2:
			return StringResolver.Resolve(-1069031508);
		case 3:
			return StringResolver.Resolve(-1069031580);
		case 4:
			return StringResolver.Resolve(-1069031620);
		default:
			throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), state));
		case 1:
			return string.Format(StringResolver.Resolve(-1069107641), image.FilenameWithExtension);
		}
	}

	public string Serialize(ISerializationOptions options)
	{
		StringBuilder bd = new StringBuilder();
		using (StringWriter writer = new StringWriter(bd))
			SerializeTo(options, writer);
		return bd.ToString();
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		if (options.IsPrettyPrint())
			writer.Write('\t');
		writer.Write(StringResolver.Resolve(-1069107522));
		writer.Write(StringResolver.Resolve(-1069069650));
		// Unset and keyword states write their plain text; only state 1 reaches the quoted image
		// branch, which reads image members.
		if (IsDefault || IsGlobalKeyword()) {
			writer.Write(GetValueText());
		} else {
			writer.Write(StringResolver.Resolve(-1069069099));
			writer.Write((char)options.GetQuoteType());
			if (options.IsEmbedResources()) {
				writer.Write(StringResolver.Resolve(-1069069086));
				writer.Write(image.Type.MimeCode);
				writer.Write(StringResolver.Resolve(-1069069058));
				writer.Write(image.TextContent);
			} else {
				// A blank prefix writes nothing, so the file name stands alone.
				writer.Write(StringHelpers.IsBlank(options.GetResourcePrefix()) ? string.Empty : options.GetResourcePrefix());
				writer.Write(image.FilenameWithExtension);
			}
			writer.Write((char)options.GetQuoteType());
			writer.Write(StringResolver.Resolve(-1069084235));
		}
		writer.Write(StringResolver.Resolve(-1069069644));
		if (options.IsPrettyPrint())
			writer.WriteLine();
	}

	static bool AreEqual(ListStyleImage x, ListStyleImage y)
	{
		if (ReferenceEquals(x, y))
			return true;
		if (ReferenceEquals(y, null))
			return false;
		if (ReferenceEquals(x, null))
			return false;
		// Images compare by reference, so two values holding equal but distinct image objects are
		// unequal.
		return x.state == y.state && x.image == y.image;
	}

	public bool Equals(ListStyleImage other)
	{
		return AreEqual(this, other);
	}

	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
	{
		// A value that is not a ListStyleImage becomes null through the as cast and compares
		// unequal.
		return this.Equals(other as ListStyleImage);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		ListStyleImage other = obj as ListStyleImage;
		return AreEqual(this, other);
	}

	public static bool operator ==(ListStyleImage a, ListStyleImage b)
	{
		return AreEqual(a, b);
	}

	public static bool operator !=(ListStyleImage a, ListStyleImage b)
	{
		return !AreEqual(a, b);
	}

	/// <summary>
	/// Returns a new unset instance each time, unlike the shared keyword instances.
	/// </summary>
	public static ListStyleImage CreateUnset()
	{
		return new ListStyleImage(0);
	}

	public static ListStyleImage CreateFromImage(GalnoRas.Editor.HtmlCss.Resources.Images.IImageResource value)
	{
		return new ListStyleImage(value);
	}
}
