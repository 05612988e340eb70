/// <summary>
/// Paints an area sized by integer width and height, using the given Options.
/// </summary>
internal interface IPainter
{
    void Paint(int width, int height, Options options);
}
