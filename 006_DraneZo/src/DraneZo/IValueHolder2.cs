/*
 * Node contract extending IPdfNode that wraps an untyped object value with get and set.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IValueHolder2 : IPdfNode
{
    object GetValue();

    void SetValue(object value);
}
