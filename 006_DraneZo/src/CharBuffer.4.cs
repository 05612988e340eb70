/// <summary>
/// Pairs one character with a character array, both public mutable fields.
/// </summary>
internal struct CharBuffer
{
    public char Character;

    public char[] Chars;
}
