/// <summary>
/// Optional value slot: HasValue checks for a value, GetValue reads it and Clear empties the slot.
/// </summary>
internal interface IValueSlot<T>
{
    bool HasValue();
    T GetValue();
    void Clear();
}
