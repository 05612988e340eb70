/// <summary>
/// Abstract base with one Process method taking a qlv.
/// </summary>
internal abstract class ProcessorBase2
{
    public abstract void Process(qlv p0);
}
