/// <summary>
/// Receives width, height as doubles and visibility, and hands back its StyleBrush.
/// </summary>
internal interface IStyleSink
{
    void SetWidth(double p0);
    void SetHeight(double p0);
    void SetVisible(bool p0);
    StyleBrush GetBrush();
}
