/// <summary>
/// Single slot that stores and returns a key-value entry.
/// </summary>
internal interface IValueSlot2 {
void Set(KeyValueEntry entry);
KeyValueEntry Get();
}
