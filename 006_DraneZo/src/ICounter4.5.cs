/*
 * Integer count that can be read, assigned and reset; T is restricted to reference types.
 */
using System.Runtime.CompilerServices;

internal interface ICounter4<T> where T : class
{
    int GetCount();

    void SetCount(int count);

    void Reset();
}
