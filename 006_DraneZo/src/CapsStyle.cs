/// <summary>
/// Values start at 1, so default(CapsStyle), which is 0, names no member.
/// </summary>
enum CapsStyle {
    Normal = 1,

    SmallCaps = 2,
}
