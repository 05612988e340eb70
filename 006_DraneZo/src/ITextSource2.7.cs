/// <summary>
/// Text source contract: read and write text, fetch characters and IPaintMode runs by index or
/// segment, with forward flags on several lookups. Fill writes its result into a caller-supplied
/// ICharRef passed by ref.
/// </summary>
internal interface ITextSource2 : ITextEscaper
{
    tem GetSource();

    void Reset();

    string ReadText(string text, bool trim, bool normalize);

    void Write(IStringSegment segment, bool append);

    char GetChar(int index, bool forward);

    void Fill(int index, bool forward, ref ICharRef target);

    IPaintMode[] GetRuns(IStringSegment segment);

    IPaintMode[] GetRuns(IStringSegment segment, bool forward);

    IPaintMode GetRun(int index);

    IPaintMode GetRun(int index, bool forward);
}
