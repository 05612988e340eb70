/*
 * Declares font-to-font conversions whose sources and targets both come from FontFileType through
 * GetFromArray, using its excluded-source and excluded-target lists. Each of the three pipeline
 * stages returns a new enumerator created with -2, and none of them is given this instance or its
 * settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;


#nullable enable
internal sealed partial class FontConverter : ConversionPipeline2
{
	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<FontFileType>(FontFileType.ExcludedSourceTypes), FileType.GetFromArray<FontFileType>(FontFileType.ExcludedTargetTypes));

	public FontConverter(ConverterSettings settings)
		: base(settings)
	{
	}

	protected override IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new IdleItemEnumerator(-2);
	}

	protected override IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new IdleNodeEnumerator(-2);
	}

	protected override IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return new IdleObjectEnumerator(-2);
	}
}
