/*
 * Typed value with a pmp kind and readers for int, double and string values.
 */
using System;

internal abstract class ValueRecordBase : vis
{
    public abstract pmp GetKind();

    public abstract int GetIntValue();

    public abstract double GetDoubleValue();

    public abstract String GetStringValue();
}
