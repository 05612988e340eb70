/*
 * Exposes an owner and a tag read-only, plus a get/set pair for a list of IObjectValue
 * annotations.
 */
using System.Collections.Generic;

internal interface IAnnotationHolder2
{
    object GetOwner();
    object GetTag();
    System.Collections.Generic.IList<IObjectValue> GetAnnotations();
    void SetAnnotations(System.Collections.Generic.IList<IObjectValue> annotations);
}
