/*
 * Chooses font adapters by runtime font type: a TtfFont gets a TtfTableValidator or an
 * Os2MetricsUpdater, and any other font gets an EmptyOutlineSource. The TrueType-only factory
 * returns null for any other font, so its callers must handle null.
 */
using Aspose.Font;
using Aspose.Font.Loader;
using Aspose.Font.Ttf;

internal sealed class FontAdapterFactory
{
	public static FontSourceBase CreateFontAdapter(IFont font)
	{
		if (font is TtfFont)
		{
			return new TtfTableValidator(font as TtfFont);
		}
		return new EmptyOutlineSource(font);
	}

	internal static FontSourceBase CreateGenericAdapter(IFont font)
	{
		return new EmptyOutlineSource(font);
	}

	public static po CreateTtfOnlyAdapter(IFont font)
	{
		if (!(font is TtfFont))
		{
			return null;
		}
		return new Os2MetricsUpdater(font as TtfFont);
	}
}
