/// <summary>
/// Form-context contract that reads annotation data and style, and gets or sets the annotation
/// text.
/// </summary>
internal interface IAnnotationSource2 : IFormContext
{
	AnnotationData GetAnnotationData();

	AnnotationStyle GetAnnotationStyle();

	string GetAnnotationText();

	void SetAnnotationText(string text);
}
