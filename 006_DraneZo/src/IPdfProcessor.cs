/// <summary>
/// Generic processor that turns a ConversionBase-derived item into an OutputFileList.
/// </summary>
interface IPdfProcessor<T> where T : ConversionBase
{
    OutputFileList Process(T item);
}
