/*
 * Returns the value half of the current pair from the adapter's enumerator, cast to a typed
 * dictionary enumerator.
 */
using System.Collections.Generic;

internal sealed class DictionaryValueReader<TKey, TValue> : EnumeratorAdapter
{
    internal object CurrentValue()
    {
        return ((IEnumerator<KeyValuePair<TKey, TValue>>)GetEnumerator()).Current.Value;
    }
}
