/*
 * Generic enumerable contract that lets callers add an element at either end of the sequence.
 */
using System.Collections.Generic;

interface IAppendableList<T0> : IEnumerable<T0>, System.Collections.IEnumerable
{
    void Append(T0 p0);
    
    void Prepend(T0 p0);
}
