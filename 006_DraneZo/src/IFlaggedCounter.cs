/// <summary>
/// Time-span holder that also carries a settable integer count and an enabled flag.
/// </summary>
internal interface IFlaggedCounter : ITimeSpanHolder
{
    int GetCount();
    void SetCount(int count);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
