using System;
using System.Collections.Generic;

/// <summary>
/// A Stack is a list with the following LIFO semantics.
/// Values are added to the top of the <code>Stack</code>.
/// Values are returned LIFO (last-in first-out) by <code>Pop()</code>.
/// </summary>
internal sealed class ObjectStack2 : List<object>
{
    /// <summary>
    /// Add a value to the top of this <code>Stack</code>.
    /// </summary>
    public void Push(object value)
    {
        this.Add(value);
    }

    /// <summary>
    /// Return the top <code>Object</code> of this <code>Stack</code> as well as removing it from this <code>Stack</code>.
    /// </summary>
    public object Pop()
    {
        // An empty stack yields null instead of throwing, so callers cannot tell a stored null
        // from an empty stack.
        if (this.Count == 0)
        {
            return null;
        }
        object vPeek = this[this.Count - 1];
        this.RemoveAt(this.Count - 1);
        return vPeek;
    }

    /// <summary>
    /// Return the top <code>Object</code> of this <code>Stack</code>.
    /// </summary>
    public object Peek()
    {
        // Same empty rule as Pop, but the list is left unchanged.
        if (this.Count == 0)
        {
            return null;
        }
        var vPeek = this[this.Count - 1];
        return vPeek;
    }
}
