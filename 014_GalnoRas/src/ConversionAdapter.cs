/// <summary>
/// Exposes conversion as an IDocumentProcessor by creating a new ConversionContext from the stored
/// settings on each Process call and handing it the document, options and cancellation token.
/// </summary>
internal sealed class ConversionAdapter : ContentSegment, IDocumentProcessor
{
	private readonly GalnoRas.Conversion.ConverterSettings settings;
	public ConversionAdapter(GalnoRas.Conversion.ConverterSettings settings)
	{
		this.settings = settings;
	}
	public IDocument Process(IDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions options, System.Threading.CancellationToken cancellationToken = default)
	{
		ConversionContext context = new ConversionContext(settings, true);
		return context.Process(document, options, cancellationToken);
	}
}
