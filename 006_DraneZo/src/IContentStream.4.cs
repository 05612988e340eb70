/// <summary>
/// Extends IStateMachine with graphic states read by index and count, Push and Pop, block and
/// indent control, glyph-run and text output, and Flush and Close.
/// </summary>
internal interface IContentStream : IStateMachine
{
    IGraphicState2 GetCurrentState();
    int GetStateCount();
    IGraphicState2 GetState(int index);
    void Push();
    void Pop();
    void BeginBlock();
    void EndBlock();
    void SetIndent(int indent);
    void Flush();
    void AddGlyphRun(int index, GlyphRun run);
    void Close();
    void WriteText(char[] chars, int[] codes, int[] widths, bool rightToLeft);
}
