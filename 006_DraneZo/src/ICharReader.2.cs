internal interface ICharReader
{
    bool IsAtEnd();
    /// <summary>
    /// PeekCharacter looks ahead by offset; Advance moves forward by count.
    /// </summary>
    char PeekCharacter(int offset);
    void Advance(int count);
}
