/// <summary>
/// Declares one parameterless Flush method and nothing else for implementers.
/// </summary>
internal interface IFlushable5 {
    void Flush();
}
