internal sealed partial class FourItemSource : ConversionPipeline2
{
	public FourItemSource(GalnoRas.Conversion.ConverterSettings settings)
		: base(settings)
	{
	}
	/// <summary>
	/// Sources are the word-processing types from GetFromArray over ExcludedSourceTypes, with the
	/// Log and Sql database types appended; each is paired with the four web targets Htm, Html,
	/// Mhtml and Mht.
	/// </summary>
	public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
		System.Linq.Enumerable.Concat<GalnoRas.Conversion.FileTypes.FileType>(
			GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.WordProcessingFileType>(GalnoRas.Conversion.FileTypes.WordProcessingFileType.ExcludedSourceTypes),
			new GalnoRas.Conversion.FileTypes.FileType[]
			{
				GalnoRas.Conversion.FileTypes.DatabaseFileType.Log,
				GalnoRas.Conversion.FileTypes.DatabaseFileType.Sql
			}),
		new GalnoRas.Conversion.FileTypes.FileType[]
		{
			GalnoRas.Conversion.FileTypes.WebFileType.Htm,
			GalnoRas.Conversion.FileTypes.WebFileType.Html,
			GalnoRas.Conversion.FileTypes.WebFileType.Mhtml,
			GalnoRas.Conversion.FileTypes.WebFileType.Mht
		});
	/// <summary>
	/// The first-step enumerator is bound to this pipeline through owner, so it works against this
	/// instance.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new FourItemEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The second-step enumerator is bound to this pipeline the same way.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new PairBlockEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The third steps are produced by ColumnProvider from this pipeline's settings.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ColumnProvider.EnumerateSettings(GetSettings());
	}
}
