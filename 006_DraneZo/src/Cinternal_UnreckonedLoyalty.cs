/// <summary>
/// Declares slot attachment with a matching getter, and the Data, Get and Set load modes.
/// </summary>
internal interface IAttachable {
    void Attach(KeyValueSlot2 slot);
    KeyValueSlot2 GetSlot();
}
internal enum LoadMode : int {
    Data = 0,
    Get = 1,
    Set = 2,
}
