/*
 * Factory-derived contract with paired getters and setters for one annotation and one content
 * context, plus a list of fields.
 */
using System.Collections.Generic;

internal interface IAnnotationHost : IObjectFactory2
{
	AnnotationInfo GetAnnotation();

	IStyleContext2 GetContent();

	List<IContentProcessor> GetFields();

	void SetContent(IStyleContext2 content);

	void SetAnnotation(AnnotationInfo annotation);
}
