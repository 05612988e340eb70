/// <summary>
/// Pair of parameterless Suspend and Resume operations.
/// </summary>
internal interface ISuspendable {
    void Suspend();
    void Resume();
}
