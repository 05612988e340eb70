/// <summary>
/// Mutable graphics state holding the render mode, stroke and fill switches, line cap and join,
/// stroke color, fill pattern, dash bytes and text position, with save, restore and reset, an
/// int-keyed color table, pattern color lookup and matrix application.
/// </summary>
internal interface IGraphicsState5
{
    void SetRenderMode(int mode);

    bool IsStrokeEnabled();

    void SetStrokeEnabled(bool enabled);

    void SetFillEnabled(bool enabled);

    int GetLineCap();

    void SetLineCap(int lineCap);

    hyc GetStrokeColor();

    void SetStrokeColor(hyc color);

    int GetLineJoin();

    void SetLineJoin(int lineJoin);

    tke GetFillPattern();

    void SetFillPattern(tke pattern);

    void SetDashData(byte[] data);

    void SetTextPosition(float x, float y);

    void SaveState();

    void RestoreState();

    void ResetState();

    System.Collections.Generic.IDictionary<int, hyc> GetColorTable();

    hyc GetColor(int index);

    hyc GetPatternColor(tke pattern);

    lyb ApplyMatrix(lyb matrix);
}
