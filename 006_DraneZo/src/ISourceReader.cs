/// <summary>
/// Reads bytes and reports text, source name, state, owner and stream.
/// </summary>
internal interface ISourceReader
{
    byte ReadByte();
    string GetText();
    string GetSourceName();
    object GetState();
    object GetOwner();
    mvq GetStream();
}
