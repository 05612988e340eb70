/// <summary>
/// Matching contract that tests single bytes or chars, or arrays at a given index, and also offers
/// an offset getter and a byte-array replace.
/// </summary>
internal interface IByteMatcher
{
    bool Matches(byte p0);
    bool MatchesAt(byte[] p0, int p1);
    bool MatchesChar(char p0);
    bool MatchesCharsAt(char[] p0, int p1);
    bool StartsWithAt(byte[] p0, int p1);
    int GetOffset();
    void Replace(byte[] p0, byte[] p1);
}
