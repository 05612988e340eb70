/// <summary>
/// Paragraph alignment choices, from left through justified forms to distributed layouts.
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
