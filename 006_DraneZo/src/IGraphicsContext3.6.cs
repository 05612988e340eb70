/// <summary>
/// Scales or resets the transform, sets a font, saves and restores state, and draws named images
/// and paths.
/// </summary>
internal interface IGraphicsContext3
{
    void Scale(float scaleX, float scaleY);
    void ResetTransform();
    void SetFont(aabl font, float size, System.Drawing.FontStyle style, string name);
    void Save();
    void BeginGroup(string name);
    void Restore();
    void DrawImage(System.Drawing.RectangleF bounds, dbf image, string name);
    void DrawPath(trj path, string name);
}
