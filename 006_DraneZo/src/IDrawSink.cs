/// <summary>
/// Draws an eni source using a pvf paint argument.
/// </summary>
internal interface IDrawSink
{
    void Draw(eni source, pvf paint);
}
