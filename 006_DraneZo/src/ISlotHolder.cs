/// <summary>
/// Holds an ObjectPair slot that can be read and replaced.
/// </summary>
internal interface ISlotHolder
{
    void SetSlot(ObjectPair slot);

    ObjectPair GetSlot();
}
