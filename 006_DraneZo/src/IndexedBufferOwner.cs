/// <summary>
/// Holds an integer value attribute, readable within the assembly but only assignable inside this
/// class.
/// </summary>
internal sealed class IndexedBufferOwner : NameBuilderBase
{
    private ValueAttributeBase<int> buffer;

    internal ValueAttributeBase<int> GetBuffer()
    {
        return this.buffer;
    }

    private void SetBuffer(ValueAttributeBase<int> buffer)
    {
        this.buffer = buffer;
    }
}
