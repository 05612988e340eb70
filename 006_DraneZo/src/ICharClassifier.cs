/// <summary>
/// Tests bytes or chars, singly or at an array offset, against a character class.
/// </summary>
internal interface ICharClassifier
{
    bool IsMatch(byte p0);
    bool IsMatch(byte[] p0, int p1);
    bool IsMatch(char p0);
    bool IsMatch(char[] p0, int p1);
    bool StartsWith(byte[] p0, int p1);
    int GetLength();
    void Copy(byte[] p0, byte[] p1);
}
