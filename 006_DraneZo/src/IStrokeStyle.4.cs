/// <summary>
/// Stroke settings: line width, dash offset, miter limit, start and end caps, join size, scale and
/// offset as floats, plus a dashed flag, a dash count and a name. WithWidth returns a stroke style.
/// </summary>
internal interface IStrokeStyle
{
    IStrokeStyle WithWidth(float p0);
    int GetDashCount();
    string GetDashName();
    float GetDashOffset();
    void SetDashOffset(float p0);
    float GetMiterLimit();
    void SetMiterLimit(float p0);
    float GetLineWidth();
    void SetLineWidth(float p0);
    float GetStartCap();
    void SetStartCap(float p0);
    float GetEndCap();
    void SetEndCap(float p0);
    float GetJoinSize();
    void SetJoinSize(float p0);
    float GetScale();
    void SetScale(float p0);
    float GetOffset();
    void SetOffset(float p0);
    bool IsDashed();
    void SetDashed(bool p0);
}
