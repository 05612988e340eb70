/*
 * Reads values as long, tick or int arrays, as raw or boxed objects, or as a decimal or long. Sets
 * a decimal or long, each with an overload adding a bool.
 */
using System.Diagnostics.CodeAnalysis;

internal interface IPrimitiveValues
{
    long[] GetLongs();

    long[] GetTicks();

    int[] GetIntValues();

    object GetRawValue();

    object GetBoxedValue();

    void SetDecimal(decimal p0);

    void SetLong(long p0);

    void SetLong(long p0, bool p1);

    void SetDecimal(decimal p0, bool p1);

    decimal GetDecimal();

    long GetLong();
}
