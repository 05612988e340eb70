/// <summary>
/// Stroke and fill state for drawing: line width, stroking and filling flags, dash phase and
/// pattern, cap and join styles, raw data, scale and brush resolution. It also has Push, Pop and
/// Clear operations, and keeps dash patterns in an int-keyed dictionary, readable by index or by a
/// ggt value, the same type the join style uses.
/// </summary>
internal interface IRenderState
{
    void SetLineWidth(int width);

    bool IsStroking();

    void SetStroking(bool stroking);

    void SetFilled(bool filled);

    int GetDashPhase();

    void SetDashPhase(int phase);

    zty GetDashPattern();

    void SetDashPattern(zty pattern);

    int GetCapStyle();

    void SetCapStyle(int style);

    ggt GetJoinStyle();

    void SetJoinStyle(ggt style);

    void SetData(byte[] data);

    void SetScale(float scaleX, float scaleY);

    void Push();

    void Pop();

    void Clear();

    System.Collections.Generic.IDictionary<int, zty> GetDashes();

    zty GetDash(int index);

    zty GetDashFor(ggt style);

    BrushInfo ResolveBrush(BrushInfo brush);
}
