/// <summary>
/// Seven text alignment options, from Left at zero to ThaiDistributed at six.
/// </summary>
enum TextAlignment2
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6
}
