/*
 * Picks concrete font objects by runtime font type. For saving, a TtfFont gets CffToTtfConverter
 * when mts() is non-zero and TtfSubsetter otherwise, a Type1Font gets Type1ToTtfConverter, and any
 * other font gets CffTableRebuilder for OTF or CffToTtfConverter2 for any other format. The
 * requested format only matters in that last case.
 */
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Cff.Dicts;
using Aspose.Font.Cff.Items;
using Aspose.Font.Exceptions;
using Aspose.Font.RenderingPath;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.Type1;

internal sealed class FontObjectFactory : aqj
{
	public PathOutline CreateSegmentPath(Aspose.Font.RenderingPath.SegmentPath path)
	{
		return new PathTransformer(path);
	}

	public ConverterBase CreateFontSaver(Font font, FontSavingFormats format)
	{
		if (font is TtfFont)
		{
			if ((font as TtfFont).mts() != 0)
			{
				return new CffToTtfConverter(font);
			}
			return new TtfSubsetter(font);
		}
		if (font is Type1Font)
		{
			return new Type1ToTtfConverter(font);
		}
		if (format == FontSavingFormats.OTF)
		{
			return new CffTableRebuilder(font);
		}
		return new CffToTtfConverter2(font);
	}

	public NameReaderBase CreateFontWrapper(Font font)
	{
		if (!(font is TtfFont))
		{
			// Only TrueType fonts get a name wrapper; any other font fails with error code 2501.
			throw FontErrors.CreateException(ErrorCodes2.ErrorCode2501);
		}
		return new NameReader(font as TtfFont);
	}

	public FontLoaderBase CreateStreamFont(StreamSource source, TtfFont ttfData)
	{
		return new XmlFontLoader(source, ttfData);
	}
}
