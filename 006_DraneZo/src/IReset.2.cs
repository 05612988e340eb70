/// <summary>
/// Exposes one parameterless Reset operation.
/// </summary>
internal interface IReset {
    void Reset();
}
