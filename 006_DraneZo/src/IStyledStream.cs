/// <summary>
/// Exposes a stream processor state and a stream style.
/// </summary>
interface IStyledStream
{
    IStreamProcessor GetState();

    StreamStyle GetStyle();
}
