/// <summary>
/// Tracks drawing state: dash pattern and phase, fill and clip flags, layer, fill color, render
/// mode, font and scale. Push, Pop and Clear work on that state as a whole, and it also maps
/// integer indices and fonts to colors and transforms hic values.
/// </summary>
internal interface IGraphicsState2
{
    void SetDashPhase(int phase);

    bool IsActive();

    void SetFillFlag(bool value);

    void SetClipFlag(bool value);

    int GetLayer();

    void SetLayer(int layer);

    meh GetFillColor();

    void SetFillColor(meh color);

    int GetRenderMode();

    void SetRenderMode(int mode);

    xoh GetFont();

    void SetFont(xoh font);

    void SetDash(byte[] dash);

    void SetScale(float scaleX, float scaleY);

    void Push();

    void Pop();

    void Clear();

    System.Collections.Generic.IDictionary<int, meh> GetColorMap();

    meh GetColor(int index);

    meh GetColorFor(xoh font);

    hic Transform(hic value);
}
