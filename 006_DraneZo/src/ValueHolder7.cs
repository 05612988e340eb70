/*
 * Wraps a struct value and hashes by it, while Equals stays the inherited reference comparison.
 */
using System;

internal class ValueHolder7<T> where T : struct, IEquatable<T>
{
    private T value;

    public ValueHolder7(T value)
    {
        this.value = value;
    }

    internal T GetValue()
    {
        return value;
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}
