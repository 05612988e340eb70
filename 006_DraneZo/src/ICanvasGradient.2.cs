/// <summary>
/// COM-visible script gradient whose only member, addColorStop, takes a numeric offset and a color
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Limited)]
internal interface ICanvasGradient
{
    [BindingName("addColorStop")]
    void AddColorStop(double offset, string color);
}
