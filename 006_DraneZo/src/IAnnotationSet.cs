/*
 * Mutable set of hyt annotations that can also be configured from an IDrawingProcessor.
 */
using System.Collections.Generic;

internal interface IAnnotationSet
{
    List<hyt> GetAnnotations();

    void Add(hyt annotation);

    void Remove(hyt annotation);

    void Configure(IDrawingProcessor processor);
}
