/*
 * COM-visible DOM binding whose addColorStop method takes a numeric offset and a color given as a
 * string.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Restricted]
[ComVersion(ComVersion.Level3)]
internal interface IGradientStops
{
    [DomProperty("addColorStop")]
    void AddColorStop(double offset, string color);
}
