/// <summary>
/// Ordered, mutable list of RecordHeader items using standard Collection behavior.
/// </summary>
internal sealed class ItemCollection : System.Collections.ObjectModel.Collection<RecordHeader>
{
    public ItemCollection()
    {
    }
}
