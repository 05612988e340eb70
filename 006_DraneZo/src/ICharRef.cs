/// <summary>
/// Value type that pairs one symbol character with a character array.
/// </summary>
internal struct ICharRef
{
    public char Symbol;
    public char[] Chars;
}
