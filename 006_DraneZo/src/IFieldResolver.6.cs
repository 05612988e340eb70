/*
 * Turns lists of qao into lists of DomElement and resolves named values whose type is constrained
 * to aabq.
 */
using System.Collections.Generic;

internal interface IFieldResolver : IImageSource2
{
    List<DomElement> Transform(List<qao> items);
    TValue Resolve<TValue>(string name) where TValue : aabq;
}
