/// <summary>
/// Holds file status values in public mutable fields with no checks or behavior. Inode, link count,
/// size and the four timestamps are long; device, ids, mode, flags and generation are int.
/// </summary>
internal sealed class FileStatus
{
    //
    // Fields
    //
    public int Device;

    public long Inode;

    public int Mode;

    public long LinkCount;

    public long Size;

    public long AccessTime;

    public long ModificationTime;

    public long ChangeTime;

    public long BirthTime;

    public int UserId;

    public int GroupId;

    public int Flags;

    public int Generation;
}
