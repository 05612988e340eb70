/*
 * Named filter that tests whether an annotation source matches it.
 */
using System;

internal interface IFilter2
{
    String GetName();
    bool Matches(IAnnotationSource annotation);
}
