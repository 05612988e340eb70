internal sealed partial class ScaleBuilder : IContainer, IRenderable3, IRenderable, INamed3, ICloneableState {
    /// <summary>
    /// Validates the interval, wraps it in one nested element passed to faoh, and returns this for
    /// chaining.
    /// </summary>
    public ScaleBuilder WithInterval(int a) {
        // Zero or negative intervals throw ArgumentException with a message that includes the
        // value.
        bool isInvalid = a <= 0;
        if (isInvalid) {
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1581246271), a));
        }
        Element3[] elements = new Element3[] {
            new EnumBase(new ErrorDetail[] {
                new NodeGroup3(StringDecoder2.GetString(1581246401), new IndexedItem8(a), System.Array.Empty<Argument>())
            })
        };
        faoh(elements);
        return this;
    }
}
