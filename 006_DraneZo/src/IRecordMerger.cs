/// <summary>
/// Merges a record at an index, using options and a binary reader.
/// </summary>
internal interface IRecordMerger {
    wjy Merge(int index, wjy record, iqr options, IBinaryReader reader);
}
