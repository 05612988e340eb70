/*
 * A COM-visible converter that turns an IStateHolder into an lvm.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[ComType(ExposureLevel.Interface)]
interface IResultConverter
{
    lvm Convert(IStateHolder p0);
}
