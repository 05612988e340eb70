/*
 * Declares access to a parent, an owner and a replaceable list of IComparableValue annotations.
 */
using System.Collections.Generic;

internal interface IAnnotationList2
{
	object GetParent();

	object GetOwner();

	IList<IComparableValue> GetAnnotations();

	void SetAnnotations(IList<IComparableValue> value);
}
