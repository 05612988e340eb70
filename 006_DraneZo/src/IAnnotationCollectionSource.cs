/*
 * Contract for supplying annotation items as a read-only indexed list.
 */
using System.Collections.Generic;

internal interface IAnnotationCollectionSource
{
	IReadOnlyList<AnnotationItem> GetAnnotations();
}
