/*
 * Mutable drawing state with getter and setter pairs for line, text position, spacing, bounds,
 * blending, fill rule, grouping and style values. It also declares paired Save and Restore calls
 * and paired BeginPath and ClosePath calls. Update takes an item and a force flag and returns a
 * boolean. Apply takes a style property set.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IDrawingState
{
    void Apply(IStyleProperties properties);

    void Reset();

    void Save();

    void Restore();

    void BeginPath();

    void ClosePath();

    float GetLineWidth();

    void SetLineWidth(float width);

    float GetMiterLimit();

    void SetMiterLimit(float limit);

    float GetFlatness();

    void SetFlatness(float flatness);

    int GetColorSpace();

    /// <summary>
    /// Colour is set in one call with a space code and four float components. Only the space code
    /// can be read back, through GetColorSpace.
    /// </summary>
    void SetColor(int colorSpace, float c1, float c2, float c3, float c4);

    System.Drawing.PointF GetTextPosition();

    void SetTextPosition(System.Drawing.PointF position);

    System.Drawing.RectangleF GetBounds();

    void SetBounds(System.Drawing.RectangleF bounds);

    float GetCharSpacing();

    void SetCharSpacing(float spacing);

    float GetWordSpacing();

    void SetWordSpacing(float spacing);

    int GetLineJoin();

    void SetLineJoin(int join);

    int GetRenderMode();

    void SetRenderMode(int mode);

    int GetFillRule();

    void SetFillRule(int rule);

    int GetBlendMode();

    void SetBlendMode(int mode);

    float GetRise();

    void SetRise(float rise);

    /// <summary>
    /// Line cap has a setter here but no matching getter.
    /// </summary>
    void SetLineCap(int cap);

    System.Drawing.PointF GetLineStart();

    void SetLineStart(System.Drawing.PointF point);

    System.Drawing.PointF GetPosition();

    void SetPosition(System.Drawing.PointF position);

    System.Drawing.PointF GetTextOrigin();

    void SetTextOrigin(System.Drawing.PointF origin);

    IStyleProperties GetStyle();

    void SetStyle(IStyleProperties style);

    bool Update(dbn item, bool force);

    bkb GetGroup();

    void SetGroup(bkb group);
}
