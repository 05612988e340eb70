/*
 * Presents a list of enumerators as one sequence, moving to the next entry when the current one
 * runs out; Dispose and Reset apply to every entry in the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
internal sealed class ChainedEnumerator2<T0> : IEnumerator<T0>, IEnumerator, IDisposable
{
    private readonly List<IEnumerator<T0>> enumerators;
    private IEnumerator<T0> current;
    public T0 Current => current.Current;
    object IEnumerator.Current => Current;
    public ChainedEnumerator2(List<IEnumerator<T0>> enumerators)
    {
        this.enumerators = enumerators;
        current = ((enumerators.Count > 0) ? enumerators[0] : null);
    }
    public void Dispose()
    {
        foreach (IEnumerator<T0> enumerator in enumerators)
        {
            enumerator.Dispose();
        }
    }
    /// <summary>
    /// Empty enumerators are skipped by recursing after each advance, so [A(1,2), B(), C(3)] yields
    /// 1, 2, 3. Once the last entry is exhausted, current becomes null and every later call returns
    /// false.
    /// </summary>
    public bool MoveNext()
    {
        if (current == null)
        {
            return false;
        }
        if (current.MoveNext())
        {
            return true;
        }
        int num = enumerators.IndexOf(current);
        num++;
        if (num < enumerators.Count)
        {
            current = enumerators[num];
        }
        else
        {
            current = null;
        }
        return MoveNext();
    }
    public void Reset()
    {
        foreach (IEnumerator<T0> enumerator in enumerators)
        {
            enumerator.Reset();
        }
        current = ((enumerators.Count > 0) ? enumerators[0] : null);
    }
}
