/// <summary>
/// Processes a style writer context.
/// </summary>
internal interface IStyleWriter
{
    void Process(StyleWriterContext context);
}
