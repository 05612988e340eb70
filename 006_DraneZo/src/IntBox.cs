/*
 * Mutable holder of eight public int fields, Value1 through Value8.
 */
using System;

internal sealed class IntBox
{
    public Int32 Value1;
    public Int32 Value2;
    public Int32 Value3;
    public Int32 Value4;
    public Int32 Value5;
    public Int32 Value6;
    public Int32 Value7;
    public Int32 Value8;
}
