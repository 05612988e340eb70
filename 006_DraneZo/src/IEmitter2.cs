/// <summary>
/// Single Emit call taking a name, a chainable target and a flag.
/// </summary>
internal interface IEmitter2
{
    void Emit(string name, IChainable2 target, bool flag);
}
