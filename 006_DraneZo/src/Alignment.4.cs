/// <summary>
/// Four horizontal alignment choices with values 0 to 3, from Left to Justify.
/// </summary>
internal enum Alignment
{
    Left,
    Center,
    Right,
    Justify,
}
