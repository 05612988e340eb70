/*
 * Declares a three-stage conversion pipeline from every note file type to PostScript and PCL. The
 * first two stages come from enumerator objects that are handed this pipeline, and the third comes
 * from the shared conversions provider.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ChildSequenceSource : ConversionPipeline2
{
	public ChildSequenceSource(ConverterSettings settings) : base(settings)
	{
	}

	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<NoteFileType>(), new FileType[] { PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl });

	protected override IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new ChildNodeEnumerator(-2) { eqn = this };
	}

	protected override IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new ChildTreeEnumerator(-2) { eqr = this };
	}

	protected override IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ConversionsProvider.GetConversions();
	}
}
