internal sealed class ResourceAccessor : NameBase3
{
    /// <summary>
    /// Holds the data passed to the constructor; GetResources returns that same object.
    /// </summary>
    private InlineImageData _inlineImageData;

    public ResourceAccessor(InlineImageData inlineImageData)
        : base(5, 42)
    {
        _inlineImageData = inlineImageData;
    }

    public InlineImageData GetResources()
    {
        return _inlineImageData;
    }
}
