/*
 * Resolves font faces by first asking a FontResolver2 built over the given stream sources and,
 * when it finds nothing, falling back to the shared FontCatalog instance. The name lookup, the
 * style-only lookup and the default-font lookup all follow this two-step order. The overload
 * taking a delimiter and a warning callback asks only the FontResolver2.
 */
using Aspose.Diagram;

internal sealed class FontResolver : FontFactory
{
	// FieldOfs
	private readonly FontResolver2 fontSource;

	// Constructors
	public FontResolver(StreamSource[] paths)
	{
		fontSource = new FontResolver2(paths);
	}

	// Functions
	[System.Runtime.CompilerServices.SpecialName]
	protected override FontResolver2 GetFontSource()
	{
		return fontSource;
	}

	public override FontFace TryCreateFont(string fontName, System.Drawing.FontStyle style)
	{
		FontFace font = fontSource.FindFontByName(fontName, style);
		if (font == null)
		{
			font = FontCatalog.GetInstance().TryCreateFont(fontName, style);
		}
		return font;
	}

	public override FontFace TryCreateFont(string fontName, System.Drawing.FontStyle style, string delimiter, IWarningCallback callback)
	{
		// This overload has no FontCatalog fallback; whatever ResolveFont returns, including null,
		// goes straight to the caller.
		FontFace result = fontSource.ResolveFont(fontName, style, delimiter, callback);
		return result;
	}

	internal override FontFace CreateFont(System.Drawing.FontStyle style)
	{
		FontFace font = fontSource.FindDefaultFont(style);
		if (font == null)
		{
			font = FontCatalog.GetInstance().CreateFont(style);
		}
		return font;
	}

	[ConditionalWrite(true)]
	internal override FontFace GetDefaultFont()
	{
		FontFace font = fontSource.FindAnyFont();
		if (font == null)
		{
			font = FontCatalog.GetInstance().GetDefaultFont();
		}
		return font;
	}
}
