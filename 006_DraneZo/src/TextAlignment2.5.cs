/// <summary>
/// Text alignment modes numbered 0 to 6, from Left to ThaiDistributed.
/// </summary>
internal enum TextAlignment2 : int {
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6,
}
