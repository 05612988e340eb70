/// <summary>
/// Seven paragraph alignment modes, numbered implicitly starting with Left as 0.
/// </summary>
internal enum TextAlignment2
{
    Left,
    Center,
    Right,
    Justified,
    JustifiedLow,
    Distributed,
    ThaiDistributed
}
