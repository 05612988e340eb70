using Aspose;
internal abstract class PrioritizedNode
{
    public abstract byte GetPriority();
}
