/// <summary>
/// Contract for reading swatch providers back as a List and adding swatches one at a time.
/// </summary>
internal interface IAnnotationCollection
{
	System.Collections.Generic.List<ISwatchProvider> GetSwatches();
	void AddSwatch(ISwatchProvider swatch);
}
