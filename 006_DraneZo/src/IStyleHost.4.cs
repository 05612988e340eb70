/// <summary>
/// Exposes a read-only CSS style declaration under the DOM name style.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IStyleHost {
    [DomName("style")]
    ICssStyleDeclaration Style {
        get;
    }
}
