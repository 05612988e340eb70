/*
 * Disposable, COM-visible contract that filters a knj node into a wdg result.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IFilterable : IDisposable
{
    wdg Filter(knj node);
}
