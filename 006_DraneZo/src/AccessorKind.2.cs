/// <summary>
/// Values are explicit ints; None is 0, which is what an uninitialized field holds.
/// </summary>
internal enum AccessorKind : int {
    None = 0,
    Get = 1,
    Set = 2,
    Init = 3,
    Constructor = 4,
    Method = 5,
    Property = 6,
}
