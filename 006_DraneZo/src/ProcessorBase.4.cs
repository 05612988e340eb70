/// <summary>
/// Abstract base that requires subclasses to implement Process and Reset, both without arguments.
/// </summary>
internal abstract class ProcessorBase
{
    public abstract void Process();

    public abstract void Reset();
}
