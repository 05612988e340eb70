/// <summary>
/// Drawing contract for building, filling and stroking paths, showing text with a font, saving and
/// restoring state, clipping, dashing, transforming, and drawing images and forms. It has begin and
/// end calls for both paths and text. Several calls take an oen state argument instead of plain
/// values, and the MoveTo and AddRectangle overloads choose between explicit coordinates and that
/// state. SetRectangles and SetFontRectangles take rectangles grouped by integer key, and in the
/// second they are keyed further by hqx font.
/// </summary>
internal interface IContentPainter
{
    void SetMode(int mode);
    void BeginPath();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, oen state);
    void ClosePath();
    void AddRectangle(float x, float y, float width, float height);
    void AddRectangle(oen state);
    void Fill();
    void FillRectangle(System.Drawing.RectangleF rectangle);
    void Stroke();
    void ShowText(fvp font, string text);
    void Save();
    void SetColor(oen state);
    void Restore();
    void SetLineWidth(float width, oen state);
    void BeginText();
    void SetFont(hqx font);
    void EndText();
    void SetClip(ulj clip);
    void ResetClip();
    void SetDash(float phase, oen state, bool enabled);
    void Transform();
    void SetStrokeStyle(int style, oen state);
    void SetTextColor(string color, oen state);
    void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, oen state);
    void DrawForm(cio form, System.Collections.Generic.Dictionary<qzt, int> operators);
    void SetFillColor(oen state);
    void EndPath();
    void SetRectangles(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> rectangles);
    void SetFontRectangles(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<hqx, System.Drawing.RectangleF>> rectangles);
}
