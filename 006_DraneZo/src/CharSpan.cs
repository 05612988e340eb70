/// <summary>
/// Value struct that pairs one character with a character array and has no logic of its own.
/// </summary>
struct CharSpan {
    public char Character;
    public char[] Chars;
}
