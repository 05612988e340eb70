/// <summary>
/// Clip operations that start a clip, apply one from an IGraphicsState4 state, or reset it.
/// </summary>
internal interface IClipState
{
    void BeginClip();
    void SetClip(IGraphicsState4 state);
    void ResetClip();
}
