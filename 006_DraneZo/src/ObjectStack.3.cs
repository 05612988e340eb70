/*
 * List used as a last-in, first-out stack, with the end of the list as the top. Pop and Peek
 * return null when the stack is empty, so a stored null cannot be told apart from emptiness.
 */
using System.Collections.Generic;

internal sealed class ObjectStack : List<object>
{
    public void Push(object item)
    {
        Add(item);
    }

    public object Pop()
    {
        if (Count == 0)
        {
            return null;
        }
        object result = this[Count - 1];
        RemoveAt(Count - 1);
        return result;
    }

    public object Peek()
    {
        if (Count == 0)
        {
            return null;
        }
        return this[Count - 1];
    }
}
