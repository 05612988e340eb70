/// <summary>
/// Render state that supplies a brush and has reset, apply and enable controls.
/// </summary>
internal interface IRenderState2
{
    dth GetBrush();

    void Reset();

    void Apply();

    void SetEnabled(bool enabled);
}
