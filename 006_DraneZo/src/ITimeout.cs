/*
 * COM-visible contract to get and set a TimeSpan timeout.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface ITimeout
{
    TimeSpan GetTimeout();
    void SetTimeout(TimeSpan timeout);
}
