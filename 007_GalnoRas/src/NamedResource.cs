sealed internal class NamedResource : ResourceBase
{
    public NamedResource()
    {
    }

    /// <summary>
    /// Exposes the inherited Name property through a method.
    /// </summary>
    public string GetName()
    {
        return this.Name;
    }
}
