/*
 * Sets up a three-stage conversion pipeline. The first two stages come from ArchiveItemEnumerator
 * and ArchiveRecordEnumerator, each with Owner set to this instance. The third stage is built by
 * ObjectSequenceProvider from the settings this pipeline returns.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed partial class ArchiveOptionsProvider : ConversionPipeline2
{
	public ArchiveOptionsProvider(ConverterSettings settings) : base(settings)
	{
	}

	/// <summary>
	/// Formed by UnsupportedFrom from the word-processing excluded source types plus Log and Sql,
	/// paired against the spreadsheet excluded target types.
	/// </summary>
	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes).Concat(new FileType[]
	{
		DatabaseFileType.Log,
		DatabaseFileType.Sql
	}), FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

	protected override IEnumerable<ConversionStep> GetFirstSteps()
	{
		// Owner is set in the object initializer, so it is already in place before anything
		// enumerates the returned sequence.
		return new ArchiveItemEnumerator(-2)
		{
			Owner = this
		};
	}

	protected override IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new ArchiveRecordEnumerator(-2)
		{
			Owner = this
		};
	}

	protected override IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ObjectSequenceProvider.GetPageDescriptions(this.GetSettings());
	}
}
