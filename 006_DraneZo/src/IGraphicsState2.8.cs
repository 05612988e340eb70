/// <summary>
/// Graphics state with paired float getters and setters for line width, miter limit, dash phase,
/// flatness, smoothness, opacity, alpha and spread, an enabled flag, read-only index and label, and
/// Derive returning an IGraphicsState2 from a float.
/// </summary>
internal interface IGraphicsState2
{
    IGraphicsState2 Derive(float value);
    int GetIndex();
    string GetLabel();
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetDashPhase();
    void SetDashPhase(float value);
    float GetFlatness();
    void SetFlatness(float value);
    float GetSmoothness();
    void SetSmoothness(float value);
    float GetOpacity();
    void SetOpacity(float value);
    float GetAlpha();
    void SetAlpha(float value);
    float GetSpread();
    void SetSpread(float value);
    bool IsEnabled();
    void SetEnabled(bool value);
}
