/// <summary>
/// Declares a target that draws itself to an ITextWriter.
/// </summary>
internal interface IRenderTarget2
{
    void Draw(ITextWriter writer);
}
