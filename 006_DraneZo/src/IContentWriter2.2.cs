/// <summary>
/// Text renderer with BorderState access by current entry, by depth and by index, plus begin, end,
/// flush, reset, close, write and finish calls.
/// </summary>
internal interface IContentWriter2 : ITextRenderer
{
    BorderState GetCurrent();
    int GetDepth();
    BorderState GetAt(int index);
    void Begin();
    void End();
    void Flush();
    void Reset();
    void SetMode(int mode);
    void Close();
    void Write(int kind, WriteItem item);
    void Finish();
    void WriteCharacters(char[] characters, int[] widths, int[] offsets, bool rightToLeft);
}
