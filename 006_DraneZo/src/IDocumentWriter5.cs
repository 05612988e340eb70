/*
 * Titled document writer that outputs to a Stream, can be closed and checked with IsOpen, and
 * takes culture, context, state, filters and items.
 */
using System.Globalization;
using System.IO;

internal interface IDocumentWriter5
{
    string GetTitle();
    void WriteTo(Stream p0);
    void Close();
    tdd GetState();
    void SetState(cfq p0);
    bool IsOpen();
    void SetCulture(CultureInfo p0);
    void SetContext(IContextInfo p0);
    void AddFilter(nxh p0);
    void AddItem(vmo p0);
    void AddItemOther(xyp p0);
    void RemoveFilter(nxh p0);
}
