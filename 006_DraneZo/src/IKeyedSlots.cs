/// <summary>
/// Two LabeledValue slots, first and last, each read and written separately.
/// </summary>
internal interface IKeyedSlots
{
    LabeledValue GetFirstSlot();
    void SetFirstSlot(LabeledValue value);
    LabeledValue GetLastSlot();
    void SetLastSlot(LabeledValue value);
}
