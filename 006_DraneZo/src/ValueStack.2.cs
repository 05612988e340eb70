/*
 * Stack backed by a list: Push appends, and Pop and Peek use the last element; both throw
 * ArgumentOutOfRangeException when the stack is empty.
 */
using System.Collections.Generic;

internal sealed class ValueStack<T> : List<T>
{
    public void Push(T value)
    {
        Add(value);
    }

    public T Pop()
    {
        T value = this[Count - 1];
        RemoveAt(Count - 1);
        return value;
    }

    public T Peek()
    {
        return this[Count - 1];
    }
}
