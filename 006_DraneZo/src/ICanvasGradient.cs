/// <summary>
/// COM-visible, window-exposed gradient with one call, exposed to scripts as addColorStop.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.Window)]
internal interface ICanvasGradient {
    [DomName("addColorStop")]
    void AddColorStop(double offset, string color);
}
