/*
 * Scriptable, COM-visible interface exposing two get-only PathList properties, tagged points and
 * animatedPoints to match their member names.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Interface)]
internal interface IPointListHolder {
    [Tag("points")]
    PathList points { get; }
    [Tag("animatedPoints")]
    PathList animatedPoints { get; }

}
