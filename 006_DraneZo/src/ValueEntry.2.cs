/*
 * Mutable holder of an object key, an object value and an int count; the fields start as null,
 * null and zero.
 */
using DraneZo;

internal sealed class ValueEntry
{
    public object Key;
    public object Value;
    public int Count;
}
