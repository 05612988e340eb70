/// <summary>
/// Invalid = -1 comes before Zero, so Zero through Six take the values 0 to 6.
/// </summary>
internal enum Level
{
    Invalid = -1,
    Zero,
    One,
    Two,
    Three,
    Four,
    Five,
    Six,
}
