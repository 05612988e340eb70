/// <summary>
/// Two float values around one char symbol, each read separately.
/// </summary>
internal interface IFloatChar
{
    float GetFirstValue();
    char GetSymbol();
    float GetSecondValue();
}
