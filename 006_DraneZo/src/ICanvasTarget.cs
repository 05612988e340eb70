/// <summary>
/// Receives fill, stroke and font settings for drawing, and can reset them.
/// </summary>
internal interface ICanvasTarget : nrd
{
    void ApplyFill(rld fill);

    void ApplyStroke(wso stroke);

    void ApplyFont(udz font);

    void Reset();
}
