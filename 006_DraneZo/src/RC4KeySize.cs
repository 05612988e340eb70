/// <summary>
/// Two RC4 key-size choices, stored as 0 and 1 rather than as bit counts.
/// </summary>
internal enum RC4KeySize : int {
    RC4_40 = 0,
    RC4_128 = 1,
}
