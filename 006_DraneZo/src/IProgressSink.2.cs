/// <summary>
/// Progress receiver that gets typed reports, exceptions through WriteLine, and a completion call.
/// </summary>
internal interface IProgressSink<T>
{
    void Report(T value);

    void WriteLine(System.Exception exception);

    void Complete();
}
