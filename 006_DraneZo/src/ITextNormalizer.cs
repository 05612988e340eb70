/// <summary>
/// p1 is passed by ref, so the callee's changes to the buffer reach the caller's variable.
/// </summary>
interface ITextNormalizer
{
    string Normalize(string p0);
    string Trim(string p0, bool p1, bool p2);
    char Normalize(char p0);
    char Trim(char p0);
    void AppendNormalized(char p0, ref CharBuffer p1);
}
