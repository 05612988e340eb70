/// <summary>
/// Adds settable start and end bounds, line lookup by position and substring extraction to
/// ICounter.
/// </summary>
internal interface IExtendedCounter : ICounter
{
    int   GetStart();
    void   SetStart(int start);
    int   GetEnd();
    void   SetEnd(int end);
    int   GetLine(int position);
    string   GetSubstring(int start, int length);
}
