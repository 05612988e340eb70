/*
 * Pairs an integer index with a double value in two public mutable fields.
 */
using System;
internal sealed class Sample
{
    public int Index;
    public double Value;
}
