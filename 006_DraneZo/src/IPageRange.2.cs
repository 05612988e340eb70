/*
 * Extends IPrintSettings with a settable start and end, an offset for each index, and the text for
 * a start to end range.
 */
using DraneZo;

internal interface IPageRange : IPrintSettings
{
    int GetStart();
    void SetStart(int start);
    int GetEnd();
    void SetEnd(int end);
    int GetOffset(int index);
    string GetRangeText(int start, int end);
}
