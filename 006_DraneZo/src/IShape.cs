/*
 * Shape contract that attaches to a drawing state, brackets work with Begin and End, and fills,
 * strokes and closes. It can be hit-tested against a WordBlock. Most other members are get-set
 * pairs for geometry, such as origin, bounds, size, location and center, for ordering, such as
 * layer, depth, index and priority, and for appearance, such as alpha, opacity, scale, rotation
 * and fill.
 */
using System.Drawing;

internal interface IShape
{
    void Attach(IDrawingState2 state);

    void Begin();

    void End();

    void Fill();

    void Stroke();

    void Close();

    float GetAlpha();

    void SetAlpha(float alpha);

    float GetScale();

    void SetScale(float scale);

    float GetRotation();

    void SetRotation(float rotation);

    /// <summary>
    /// Z-order is read-only here: unlike layer, depth and index, it has no setter.
    /// </summary>
    int GetZOrder();

    /// <summary>
    /// Padding is set in one call from a side index plus all four edge values, and no getter reads
    /// it back.
    /// </summary>
    void SetPadding(int side, float left, float top, float right, float bottom);

    System.Drawing.PointF GetOrigin();

    void SetOrigin(System.Drawing.PointF origin);

    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF bounds);

    float GetWidth();

    void SetWidth(float width);

    float GetHeight();

    void SetHeight(float height);

    int GetLayer();

    void SetLayer(int layer);

    int GetDepth();

    void SetDepth(int depth);

    int GetIndex();

    void SetIndex(int index);

    int GetPriority();

    void SetPriority(int priority);

    float GetOpacity();

    void SetOpacity(float opacity);

    void SetMode(int mode);

    System.Drawing.PointF GetLocation();

    void SetLocation(System.Drawing.PointF location);

    System.Drawing.PointF GetSize();

    void SetSize(System.Drawing.PointF size);

    System.Drawing.PointF GetCenter();

    void SetCenter(System.Drawing.PointF center);

    IDrawingState2 GetPath();

    void SetPath(IDrawingState2 path);

    bool TestHit(WordBlock block, bool exact);

    FillStyle GetFill();

    void SetFill(FillStyle fill);
}
