/*
 * Stateful drawing surface contract covering font and pen get/set pairs, the matrix, clip and
 * state, culture, page boundaries, text output and cursor access. Save and Restore, BeginPage and
 * EndPage, Begin and Finish, and Suspend and Resume are declared as pairs, but the interface
 * itself does not enforce the order in which they are called.
 */
using System.Drawing;
using System.Globalization;

internal interface IDrawingSurface
{
    void SetFont(FontDescriptor font);
    FontDescriptor GetFont();
    void SetPen(ProcessingContext pen);
    ProcessingContext GetPen();
    /// <summary>
    /// SetStroke takes the same ProcessingContext type as SetPen but has no matching getter.
    /// </summary>
    void SetStroke(ProcessingContext stroke);
    IAttachable GetMatrix();
    ClipRegion GetClip();
    RenderState2 GetState();
    bool IsVisible();
    string GetTitle();
    void Save();
    void Restore();
    void SetCulture(CultureInfo culture);
    void BeginPage();
    void EndPage();
    void Flush();
    void Reset();
    void WriteText(string text);
    void Clear();
    void DrawLabel(int index, string name, string text, SizeF size);
    void Commit();
    void Begin();
    void Finish();
    CursorInfo GetCursor();
    void Invalidate();
    void Suspend();
    void Resume();
    void Attach(object target);
}
