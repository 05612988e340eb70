/*
 * COM-visible contract that exposes a read-only Elements property of type orb.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Public)]
internal interface IElementHost
{
    orb Elements { get; }
}
