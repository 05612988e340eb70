/// <summary>
/// Supplies text, tokens and characters, and maps single characters through Transform.
/// </summary>
internal interface ICharSource
{
    string GetText();

    char Transform(char value);

    string[] GetTokens();

    char[] GetChars();
}
