/*
 * A marker attribute that can be placed once per class and is inherited by derived classes; it
 * carries no data.
 */
using System;



[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]

internal sealed class ClassOnlyAttribute : Attribute
{
    public ClassOnlyAttribute()
    {
    }
}
