/*
 * Extends a counter with a settable integer minimum and maximum, a Clamp call and a Format call
 * that takes a width.
 */
using System;

internal interface IBoundedValue : ICounter4
{
    System.Int32 GetMinimum();
    void SetMinimum(System.Int32 minimum);
    System.Int32 GetMaximum();
    void SetMaximum(System.Int32 maximum);
    System.Int32 Clamp(System.Int32 value);
    string Format(System.Int32 value, System.Int32 width);
}
