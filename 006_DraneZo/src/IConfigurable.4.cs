/*
 * Declares a COM-visible interface whose Configure method takes a callback over an IBuilder and
 * returns an IConfigurable, so configuration calls can be chained.
 */
using System;
using System.Reflection.Emit;
using DraneZo;
using DraneZo.Facades;

[System.Runtime.InteropServices.ComVisible(true)]
[ComType(ExposureLevel.ezei | ExposureLevel.ezej)]
internal interface IConfigurable
{
    IConfigurable Configure(Action<IBuilder> configure);
}
