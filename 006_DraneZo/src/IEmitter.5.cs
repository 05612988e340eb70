/// <summary>
/// Emits a named chained value together with a boolean flag.
/// </summary>
internal interface IEmitter {
    void Emit(string name, IChainedValue value, bool flag);
}
