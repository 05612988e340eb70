/*
 * Holds the mutable state of a graphics context behind get/set pairs. This state covers line
 * width, miter limit, flatness, cap, join, fill rule, character and word spacing, rise, rendering
 * mode, several positions, bounds, metrics and mode. Initialize takes the IMetrics to start from.
 * Save, Restore, Reset, BeginText and EndText take no arguments. Apply pushes the state to a
 * GraphicsTarget.
 */
using System.Drawing;

internal interface IGraphicsState2
{
    void Initialize(IMetrics metrics);
    void Save();
    void Restore();
    void Reset();
    void BeginText();
    void EndText();
    float GetLineWidth();
    void SetLineWidth(float value);
    float GetMiterLimit();
    void SetMiterLimit(float value);
    float GetFlatness();
    void SetFlatness(float value);
    /// <summary>
    /// GetEntryCount pairs with SetEntry, which writes one indexed entry as the two coordinate
    /// pairs (x1, y1) and (x2, y2).
    /// </summary>
    int GetEntryCount();
    void SetEntry(int index, float x1, float y1, float x2, float y2);
    PointF GetPosition();
    void SetPosition(PointF value);
    RectangleF GetBounds();
    void SetBounds(RectangleF value);
    float GetCharSpacing();
    void SetCharSpacing(float value);
    float GetWordSpacing();
    void SetWordSpacing(float value);
    /// <summary>
    /// Line cap, line join, rendering mode and fill rule are plain ints here, not enums.
    /// </summary>
    int GetLineCap();
    void SetLineCap(int value);
    int GetLineJoin();
    void SetLineJoin(int value);
    int GetRenderingMode();
    void SetRenderingMode(int value);
    int GetFillRule();
    void SetFillRule(int value);
    float GetRise();
    void SetRise(float value);
    /// <summary>
    /// SetFlags has no matching getter in this interface.
    /// </summary>
    void SetFlags(int flags);
    PointF GetTextPosition();
    void SetTextPosition(PointF value);
    PointF GetLinePosition();
    void SetLinePosition(PointF value);
    PointF GetOrigin();
    void SetOrigin(PointF value);
    IMetrics GetMetrics();
    void SetMetrics(IMetrics metrics);
    /// <summary>
    /// Apply takes a force flag alongside the target and returns a bool.
    /// </summary>
    bool Apply(GraphicsTarget target, bool force);
    GraphicsMode GetMode();
    void SetMode(GraphicsMode mode);
}
