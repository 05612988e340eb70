/// <summary>
/// An abstract IItemProcessor over utb that processes one mjc&lt;utb&gt; item.
/// </summary>
internal abstract class IPairWriter : IItemProcessor<utb> {
    public abstract void Process(mjc<utb> item);
}
