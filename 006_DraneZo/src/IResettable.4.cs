/// <summary>
/// Defines three calls: Begin, a Write that takes IScaleOptions, and End.
/// </summary>
internal interface IResettable
{
    void Begin();
    void Write(IScaleOptions options);
    void End();
}
