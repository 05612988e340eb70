/// <summary>
/// Supplies a single float scale factor through GetScale.
/// </summary>
internal interface IScaleProvider {
    float GetScale();
}
