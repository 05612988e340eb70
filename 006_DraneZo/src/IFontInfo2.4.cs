/// <summary>
/// Describes one font: its family, index, file path, weight, point size, style, transform and a
/// System.Drawing Font, plus a map from names to bdk values. ToFontFace converts it, and the
/// WithFont overloads yield a FontFace for a given size, style or transform. The width and outline
/// path of a single character can also be queried.
/// </summary>
internal interface IFontInfo2
{
    System.Collections.Generic.Dictionary<string, bdk> GetFontMap();
    string[] GetFontNames();
    string GetFontFamily();
    int GetFontIndex();
    string GetFontPath();
    int GetWeight();
    System.Drawing.Font GetFont();
    float GetPointSize();
    System.Drawing.FontStyle GetStyle();
    System.Drawing.Drawing2D.Matrix GetTransform();
    FontFace ToFontFace();
    FontFace WithFont(float size);
    FontFace WithFont(float size, System.Drawing.FontStyle style);
    FontFace WithFont(System.Drawing.FontStyle style);
    FontFace WithFont(System.Drawing.Drawing2D.Matrix transform);
    float GetCharWidth(char character);
    System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
}
