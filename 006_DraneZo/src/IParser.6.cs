/// <summary>
/// Tries to parse an aaal input from a position passed by ref, and returns whether it succeeded.
/// </summary>
internal interface IParser
{
    bool TryParse(aaal input, ref int position);
}
