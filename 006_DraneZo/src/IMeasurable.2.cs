/// <summary>
/// Reports a width, a height and a character.
/// </summary>
internal interface IMeasurable {
    float GetWidth();
    char GetChar();
    float GetHeight();
}
