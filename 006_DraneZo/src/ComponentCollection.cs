/// <summary>
/// Entry collection that appends a whole array of components in one AddRange call.
/// </summary>
internal sealed class ComponentCollection : EntryCollection2
{
    public void CopyComponents(IDescribable[] components)
    {
        this.AddRange(components);
    }
}
