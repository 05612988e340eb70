/// <summary>
/// Value type that pairs a single character with a character array, both as public mutable fields.
/// </summary>
internal struct CharSequence
{
    public char Character;
    public char[] Characters;
}
