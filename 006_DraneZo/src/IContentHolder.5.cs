/*
 * COM-visible contract, marked for window-level exposure, with a read-only nbc Content property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Window)]
internal interface IContentHolder
{
    nbc Content { get; }
}
