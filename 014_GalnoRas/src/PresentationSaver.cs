internal sealed partial class PresentationSaver : ConverterBase<ProtectedPresentationLoader, GalnoRas.Conversion.Options.Convert.PresentationConvertOptions>
{
	public PresentationSaver(ConversionRequest request)
		: base(request)
	{
	}
	/// <summary>
	/// Pairs every type PresentationFileSet can load with each of the twelve presentation targets
	/// listed.
	/// </summary>
	public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<ProtectedPresentationLoader, GalnoRas.Conversion.Options.Convert.PresentationConvertOptions>.CreateSourceTargetPairs(
		PresentationFileSet.CanLoad,
		new GalnoRas.Conversion.FileTypes.FileType[]
		{
			GalnoRas.Conversion.FileTypes.PresentationFileType.Ppt,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Pps,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Pptx,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Ppsx,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Odp,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Otp,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Potx,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Potm,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Pptm,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Ppsm,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Fodp,
			GalnoRas.Conversion.FileTypes.PresentationFileType.Pot
		});
	protected override void WriteOutput(ProtectedPresentationLoader source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
	{
		// Every layout slide whose name is null or empty gets string.Empty before saving, so a
		// null name is replaced by an empty string.
		foreach (Aspose.Slides.ILayoutSlide layoutSlide in source.GetDocument().LayoutSlides)
		{
			if (string.IsNullOrEmpty(layoutSlide.Name))
			{
				layoutSlide.Name = string.Empty;
			}
		}
		// The save format is derived from the loaded presentation by GetSaveFormat, and the whole
		// document is written in that format.
		Aspose.Slides.Export.SaveFormat format = GetSaveFormat(source.GetDocument());
		source.GetDocument().Save(output, format);
	}
	protected override void WritePage(ProtectedPresentationLoader source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default)
	{
		// Single-slide export is delegated to SlideExporter, with SavePresentation passed as the
		// writer callback. Per-page output therefore uses the same GetSaveFormat choice as
		// whole-document output.
		SlideExporter.ExportSingleSlide(source, output, pageNumber, new SlideExporter.PresentationWriter(SavePresentation));
	}
	private void SavePresentation(System.IO.Stream output, Aspose.Slides.Presentation presentation)
	{
		// The format is chosen from the presentation handed to the callback, not from the original
		// source document.
		Aspose.Slides.Export.SaveFormat format = GetSaveFormat(presentation);
		presentation.Save(output, format);
	}
}
