/// <summary>
/// Viewport state that gives culture formats, an anchor, size, edges, x and y scale, and an integer
/// rotation.
/// </summary>
internal interface IViewportState2
{
    CultureFormats GetCultureFormats();
    FormEnumParsers.AnchorPosition GetAnchor();
    float GetWidth();
    float GetHeight();
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
    float GetScaleX();
    float GetScaleY();
    int GetRotation();
}
