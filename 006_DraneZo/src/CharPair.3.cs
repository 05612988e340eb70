/// <summary>
/// Holds one char alongside a char array, which stays null until assigned.
/// </summary>
internal struct CharPair {
    public char Letter;
    public char[] Letters;
}
