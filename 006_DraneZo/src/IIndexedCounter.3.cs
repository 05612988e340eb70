/*
 * Extends ICounter4<T> with get/set pairs for an aawu<T> and an ItemBuffer<T>.
 */
using System.Runtime.CompilerServices;

internal interface IIndexedCounter<T> : ICounter4<T> where T : class
{
    aawu<T> GetFirst();

    void SetFirst(aawu<T> value);

    ItemBuffer<T> GetSecond();

    void SetSecond(ItemBuffer<T> value);
}
