/// <summary>
/// A single parameterless Create that returns an ITextExporter.
/// </summary>
internal interface IFactoryProvider
{
    global::ITextExporter Create();
}
