/// <summary>
/// Text-converter contract that formats strings, fills fragments and reads characters into a
/// CharBuffer by ref. It also returns state-value runs per fragment or per index, each with an
/// extra bool overload.
/// </summary>
internal interface IRunWriter : ITextConverter2
{
    jkm GetConverter();
    void Reset();
    string Format(string text, bool first, bool second);
    void Fill(ITextFragment fragment, bool flag);
    char GetChar(int index, bool flag);
    void ReadChars(int index, bool flag, ref CharBuffer buffer);
    IStateValue[] GetRuns(ITextFragment fragment);
    IStateValue[] GetRuns(ITextFragment fragment, bool flag);
    IStateValue GetRun(int index);
    IStateValue GetRun(int index, bool flag);
}
