/*
 * Holds an object that is either null or a boxed value type; a reference-type argument is rejected
 * with ArgumentException.
 */
using System;

internal sealed partial class BoxedValue : ValueHolderBase
{
    private object value;

    public BoxedValue(object value) : base(25)
    {
        if (value != null && !(value is ValueType))
        {
            throw new ArgumentException();
        }
        this.value = value;
    }
}
