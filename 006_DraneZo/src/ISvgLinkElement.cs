/// <summary>
/// COM-visible contract exposing a read-only animated string href.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.High)]
internal interface ISvgLinkElement{[ScriptName("href")]
ISvgAnimatedString Href{get;}}
