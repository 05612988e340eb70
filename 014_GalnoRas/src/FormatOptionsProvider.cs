/*
 * Sets up a three-stage conversion pipeline. The first two stages are FormatItemEnumerator and
 * FormatRecordEnumerator, each with Owner set to this instance. The third stage is built by
 * ColumnProvider from this pipeline's settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class FormatOptionsProvider : ConversionPipeline2
{
	public FormatOptionsProvider(ConverterSettings settings) : base(settings)
	{
	}

	/// <summary>
	/// Formed by SupportedFrom from SpreadsheetFileType.ExcludedSourceTypes, paired with Htm, Html,
	/// Mhtml and Mht as targets.
	/// </summary>
	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes), new FileType[]
	{
		WebFileType.Htm,
		WebFileType.Html,
		WebFileType.Mhtml,
		WebFileType.Mht
	});

	protected override IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new FormatItemEnumerator(-2)
		{
			Owner = this
		};
	}

	protected override IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new FormatRecordEnumerator(-2)
		{
			Owner = this
		};
	}

	protected override IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ColumnProvider.EnumerateSettings(this.GetSettings());
	}
}
