/// <summary>
/// Text source giving the full text, its lines and characters, plus a per-character Transform.
/// </summary>
interface ITextSource
{
    string Text();
    char Transform(char p0);
    string[] Lines();
    char[] Chars();
}
