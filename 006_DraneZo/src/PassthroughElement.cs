/// <summary>
/// Hands back the buffer it is given, unchanged.
/// </summary>
internal sealed class PassthroughElement : TextBuffer3
{
    public TextBuffer3 Process(TextBuffer3 output)
    {
        return output;
    }
}
