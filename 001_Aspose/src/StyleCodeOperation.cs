/// <summary>
/// Tagged block that carries the operation tag 161.
/// </summary>
internal sealed class StyleCodeOperation : TaggedBlock
{
    /// <summary>
    /// The tag is fixed at 161 for every instance.
    /// </summary>
    internal StyleCodeOperation()
    {
        this.SetTag(161);
    }
}
