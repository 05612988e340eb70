/*
 * Float value with a getter, a setter, a byte-cursor unit and a kind-specific min–max range.
 */
using System.Security.Cryptography;

internal interface IFloatProperty
{
    IByteCursor GetUnit();

    float GetValue();

    void SetValue(float value);

    void SetRange(jjk kind, float min, float max);
}
