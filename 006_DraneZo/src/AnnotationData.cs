/// <summary>
/// Holds one untyped value in a public field, with no behavior or validation.
/// </summary>
internal sealed class AnnotationData
{
	public object Value;
}
