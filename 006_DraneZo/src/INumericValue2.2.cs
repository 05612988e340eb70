/*
 * Numeric object holding a Double that can be converted to the common integer and floating-point
 * types.
 */
using System;

internal interface INumericValue2 : IPdfObject {
    int ToInt32();
    UInt32 ToUInt32();
    Double ToDouble();
    long ToInt64();
    float ToSingle();
    Double GetValue();
    void SetValue(Double value);
    String ToString();
}
