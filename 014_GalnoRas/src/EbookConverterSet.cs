/*
 * Declares conversions from EPUB, MOBI and AZW3 sources to the PDF file types chosen by
 * GetFromArray with PdfFileType.ExcludedTargetTypes. The first and second pipeline stages come
 * from enumerators given a reference to this instance, and the third comes from
 * ConverterSettingsFactory using the current settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;


#nullable enable
internal sealed partial class EbookConverterSet : ConversionPipeline2
{
	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[3]
	{
		EBookFileType.Epub,
		EBookFileType.Mobi,
		EBookFileType.Azw3
	}, FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedTargetTypes));

	public EbookConverterSet(ConverterSettings settings)
		: base(settings)
	{
	}

	protected override IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new OneStageItemEnumerator(-2) { gvf = this };
	}

	protected override IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new OneStageNodeEnumerator(-2) { gvj = this };
	}

	protected override IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ConverterSettingsFactory.EnumerateItems(GetSettings());
	}
}
