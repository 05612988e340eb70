/// <summary>
/// COM-visible gradient contract whose addColorStop takes a double offset and a colour string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisibleAttribute(CompatibilityLevel.Level1)]
internal interface IGradient
{
    [DomName("addColorStop")]
    void AddColorStop(double offset, string color);
}
