/*
 * A COM-visible element that exposes two read-only lists to script, named points and
 * animatedPoints.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.IInspectable)]
internal interface IPointsHolder
{
    [BindingName("points")]
    PointList Points { get; }

    [BindingName("animatedPoints")]
    PointList AnimatedPoints { get; }
}
