/// <summary>
/// Declares getting and setting one KeyValueSlot.
/// </summary>
internal interface ISlotHolder
{
    void SetSlot(KeyValueSlot p0);

    KeyValueSlot GetSlot();
}
