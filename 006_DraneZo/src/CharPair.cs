/// <summary>
/// Two characters stored together as a mutable value type.
/// </summary>
internal struct CharPair
{
    public char First;

    public char Second;

    public CharPair(char first, char second)
    {
        this.First = first;
        this.Second = second;
    }
}
