/// <summary>
/// Text layout and transform state contract, made up mostly of matching getters and setters. The
/// invert, normalize, rotate, translate and reset operations take no arguments, while the matrix is
/// set from an IGeometryTransform. Numeric settings cover size, leading, spacing, width, height,
/// padding, rotation, flags, alignment, columns and rows. Point settings cover offset, anchor,
/// position and center, alongside bounds and an fsf frame. SetMargins takes an int unit and four
/// float edges and has no matching getter. Clip takes an nkn region and an intersect flag and
/// returns a boolean.
/// </summary>
internal interface ITextStyle2
{
    void SetMatrixValue(IGeometryTransform transform);
    void Invert();
    void Normalize();
    void Rotate();
    void Translate();
    void Reset();
    float GetSize();
    void SetSize(float size);
    float GetLeading();
    void SetLeading(float leading);
    float GetSpacing();
    void SetSpacingValue(float spacing);
    int GetAlignment();
    void SetMargins(int unit, float left, float top, float right, float bottom);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
    System.Drawing.RectangleF GetBounds();
    void SetBounds(System.Drawing.RectangleF bounds);
    float GetWidthValue();
    void SetWidthValue(float width);
    float GetHeight();
    void SetHeight(float height);
    int GetRotation();
    void SetRotation(int rotation);
    int GetFlags();
    void SetFlagsValue(int flags);
    int GetColumns();
    void SetColumns(int columns);
    int GetRows();
    void SetRows(int rows);
    float GetPadding();
    void SetPadding(float padding);
    void SetAlignment(int alignment);
    System.Drawing.PointF GetAnchor();
    void SetAnchor(System.Drawing.PointF anchor);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    IGeometryTransform GetTransformMatrix();
    void SetTransformMatrix(IGeometryTransform transform);
    bool Clip(nkn region, bool intersect);
    fsf GetFrame();
    void SetFrame(fsf frame);
}
