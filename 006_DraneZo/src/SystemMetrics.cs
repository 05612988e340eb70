/// <summary>
/// A plain, mutable snapshot of memory and process counters: total, peak, commit, private,
/// working-set and paged and non-paged pool bytes, page faults, and handle, thread and process
/// counts, plus a revision and flags.
/// </summary>
internal sealed class SystemMetrics
{
    public int Revision;

    public long TotalBytes;

    public int Flags;

    public long PeakBytes;

    public long CommitBytes;

    public long PrivateBytes;

    public long WorkingSetBytes;

    public long PagedPoolBytes;

    public long NonPagedPoolBytes;

    public int PageFaults;

    public int HandleCount;

    public int ThreadCount;

    public int ProcessCount;
}
