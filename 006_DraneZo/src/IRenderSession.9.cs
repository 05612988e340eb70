/*
 * Holds options, a font context, a registry, a locale provider and a page visitor. It offers
 * begin/end, save/restore, open/close, commit and refresh calls, culture setters, and AddEntry,
 * which takes an int, two strings and a SizeF.
 */
using System.Globalization;
using System.Drawing;

internal interface IRenderSession
{
    void SetOptions(lfa p0);
    lfa GetOptions();
    /// <summary>
    /// PushFont and SetFont both take a FontContext, and GetFont returns one.
    /// </summary>
    void PushFont(FontContext p0);
    FontContext GetFont();
    void SetFont(FontContext p0);
    IRegistry GetRegistry();
    ILocaleProvider GetLocaleProvider();
    IPageVisitor2 GetPageVisitor();
    bool IsActive();
    string GetName();
    void Begin();
    void End();
    void ApplyCulture(CultureInfo p0);
    void Save();
    void Restore();
    void Flush();
    void Clear();
    void SetCulture(string p0);
    void Reset();
    void AddEntry(int p0, string p1, string p2, SizeF p3);
    void Commit();
    void Open();
    void Close();
    ewn GetState();
    void Update();
    void Refresh();
    void Invalidate();
    void Attach(object p0);
}
