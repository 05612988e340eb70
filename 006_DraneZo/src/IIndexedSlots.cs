/// <summary>
/// Stores and reads ContentNode slots by index, with a replace flag.
/// </summary>
internal interface IIndexedSlots
{
    void SetSlot(int index, ContentNode node, bool replace);

    ContentNode GetSlot(int index);
}
