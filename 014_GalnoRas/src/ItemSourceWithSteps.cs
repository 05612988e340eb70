internal sealed partial class ItemSourceWithSteps : ConversionPipeline2
{
	public ItemSourceWithSteps(GalnoRas.Conversion.ConverterSettings a)
		: base(a)
	{
	}
	/// <summary>
	/// Sources are the PDF types from GetFromArray over ExcludedSourceTypes; targets are the
	/// presentation types from GetFromArray over ExcludedTargetTypes.
	/// </summary>
	public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
		GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PdfFileType>(GalnoRas.Conversion.FileTypes.PdfFileType.ExcludedSourceTypes),
		GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PresentationFileType>(GalnoRas.Conversion.FileTypes.PresentationFileType.ExcludedTargetTypes));
	/// <summary>
	/// The first-step enumerator is bound to this pipeline through owner so it can use this
	/// instance.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
	{
		return new StepItemEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The second-step enumerator is bound to this pipeline the same way.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
	{
		return new BlockStepEnumerator(-2)
		{
			owner = this
		};
	}
	/// <summary>
	/// The third steps are created by SourceExtensions from this pipeline's settings.
	/// </summary>
	protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
	{
		return SourceExtensions.CreateHandlers(GetSettings());
	}
}
