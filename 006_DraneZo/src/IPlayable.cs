/// <summary>
/// Border settings that can be stepped through, with a count, a rewind and an advance.
/// </summary>
internal interface IPlayable : IBorderSettings
{
    int GetCount();
    void Rewind();
    void Advance();
}
