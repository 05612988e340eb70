/// <summary>
/// Index cursor that fetches nodes by index, returns the root, and extracts the text between
/// positions or between records.
/// </summary>
internal interface INodeTree : IIndexCursor
{
    IRecordAccessor GetNode(int index);
    IRecordAccessor FindNode(int index);
    IDescriptor GetRoot();
    string GetText(int start, int end);
    string GetText(IRecordAccessor start, IRecordAccessor end);
}
