/// <summary>
/// SetPattern takes a pbl; Search takes an fdm, optionally with a char, and returns an
/// ITextMetrics2.
/// </summary>
internal interface IStringSearch
{
    void SetPattern(global::pbl p0);

    global::ITextMetrics2 Search(
        global::fdm p0);

    global::ITextMetrics2 Search(
        global::fdm p0,
        char p1);
}
