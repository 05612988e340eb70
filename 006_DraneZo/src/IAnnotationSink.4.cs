/// <summary>
/// Receives ikm annotations one at a time through AddAnnotation.
/// </summary>
internal interface IAnnotationSink
{
	void AddAnnotation(ikm annotation);
}
