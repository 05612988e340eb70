/// <summary>
/// Seven text alignments with fixed int values, from Left 0 through ThaiDistributed 6.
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
