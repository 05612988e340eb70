/// <summary>
/// Abstract filter contract: one member maps an input stream to an output stream, and another takes
/// FilterOptions.
/// </summary>
internal abstract class ContentFilter
{
    internal abstract global::System.IO.Stream Filter(global::System.IO.Stream input);
    internal abstract void Process(FilterOptions options);
}
