/*
 * Reads Value from what GetEnumerator returns, cast to IDictionaryEnumerator; any other enumerator
 * type makes the cast throw.
 */
using System.Collections;

internal sealed class DictionaryValueEnumerator : EnumeratorWrapper {
    public DictionaryValueEnumerator(IDictionaryEnumerator peek) : base(peek) {
    }
    public object GetCurrentValue() {
      return ((IDictionaryEnumerator)this.GetEnumerator()).Value;
    }
}
