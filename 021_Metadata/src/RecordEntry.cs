using System;

internal sealed class RecordEntry : FormattedRecord
{
    public RecordEntry(Int64 fileSize, String path, UInt32 fileID)
        : base(fileSize, path, fileID)
    {
        // Every entry gets the same fixed name whatever its path.
        SetName(StringTable.GetTagName(-510353023));
    }
}
