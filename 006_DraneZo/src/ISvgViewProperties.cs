/*
 * COM-visible interface with two read-only properties, each tagged with a ScriptName string:
 * viewBox and preserveAspectRatio.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface ISvgViewProperties
{
    [ScriptName("viewBox")]
    ViewBoxValue ViewBox { get; }

    [ScriptName("preserveAspectRatio")]
    AspectRatioValue PreserveAspectRatio { get; }
}
