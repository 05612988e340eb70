/// <summary>
/// Walks the characters of a text block and hands each position to a subclass, through RenderGlyph
/// for positions covered by channel entries and through RenderGap for the rest. Render first visits
/// every channel entry in order and then renders every position left up to the text length as a
/// gap. A block without a resource has no channel index, so its whole text is rendered as gaps.
/// </summary>
internal abstract class ColumnWriterBase {
    private string text;
    private readonly ChannelData channelData;
    private readonly ChannelData.ChannelIndex channelIndex;
    private int position;
    private int entryIndex;
    protected abstract void RenderGlyph(int position, int entryIndex);
    protected abstract void RenderGap(int position);
    public ColumnWriterBase(TextBlock2 block) {
        text = block.GetText();
        channelData = block.GetResource();
        channelIndex = channelData == null ? null : new ChannelData.ChannelIndex(channelData, GetText().Length, null);
    }
    protected string GetText() {
        return text;
    }
    protected ChannelData.ChannelIndex GetChannelIndex() {
        return channelIndex;
    }
    public void Render() {
        entryIndex = 0;
        position = 0;
        int count = channelData == null ? 0 : channelIndex.GetCount();
        while (entryIndex < count) {
            RenderGlyph(position, entryIndex);
            ChannelData.ChannelEntry entry = channelIndex.GetEntry(entryIndex);
            // Each entry moves the position by GetFirst() - GetSecond() plus one. An entry with
            // first 5 and second 3 moves it by 3, and a null entry moves it by 1.
            position += entry == null ? 0 : entry.GetFirst() - entry.GetSecond();
            position++;
            entryIndex++;
        }
        while (position < text.Length) {
            RenderGap(position);
            position++;
        }
    }
}
