/*
 * Typed get/set holder for a T value that also implements bmu.
 */
using System.Runtime.CompilerServices;

internal interface IValueHolder3<T> : bmu
{
    T GetValue();

    void SetValue(T value);
}
