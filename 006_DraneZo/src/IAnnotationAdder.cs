/*
 * A one-method contract that takes a raa annotation to add.
 */
using System.Resources;

internal interface IAnnotationAdder
{
    void AddAnnotation(raa annotation);
}
