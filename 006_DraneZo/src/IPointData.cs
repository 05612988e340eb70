/*
 * Script-visible interface that exposes a point list and an animated point list as read-only
 * properties, under the script names points and animatedPoints.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserWindow]
[Flags2(DispatchKind.All)]
internal interface IPointData
{
    [ScriptName("points")]
    PointList Points { get; }

    [ScriptName("animatedPoints")]
    PointList AnimatedPoints { get; }
}
