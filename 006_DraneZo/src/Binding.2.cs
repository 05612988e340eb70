/*
 * Plain mutable holder that links a source object to a target object at an integer index.
 */
using System;

internal sealed class Binding
{
    public object Source;
    public object Target;
    public int Index;
}
