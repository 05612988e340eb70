internal sealed partial class ConversionSetCatalog : ConversionPipeline2
{
	public ConversionSetCatalog(GalnoRas.Conversion.ConverterSettings settings)
		: base(settings)
	{
	}
	/// <summary>
	/// Pairs every presentation file type as a source with the e-book target types that
	/// GetFromArray yields for ExcludedTargetTypes.
	/// </summary>
	public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
		GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.PresentationFileType>(),
		GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.EBookFileType>(GalnoRas.Conversion.FileTypes.EBookFileType.ExcludedTargetTypes));
	/// <summary>
	/// The enumerator's owner is set to this pipeline so it can reach this instance while producing
	/// the first steps.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new ThreeItemEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The second-step enumerator is likewise bound to this pipeline through owner.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new TwoBlockEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The third steps come from ConversionStepFactory2 using this pipeline's settings.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return ConversionStepFactory2.CreateSteps(GetSettings());
	}
}
