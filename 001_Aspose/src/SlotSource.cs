/// <summary>
/// Base for indexed value readers: unless overridden, every index is accepted and Reset does
/// nothing.
/// </summary>
internal abstract class SlotSource
{
    public virtual bool AcceptsIndex(int index)
    {
        return true;
    }

    public abstract object ReadValue(int index);
    public virtual void Reset()
    {
    }
}
