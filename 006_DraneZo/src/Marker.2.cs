/// <summary>
/// Twelve members whose names match their values, from Zero = 0 up to Eleven = 11.
/// </summary>
internal enum Marker
{
    Zero,
    One,
    Two,
    Three,
    Four,
    Five,
    Six,
    Seven,
    Eight,
    Nine,
    Ten,
    Eleven,
}
