/// <summary>
/// TransformBase2 subclass that requires derived types to supply a tag name string.
/// </summary>
internal abstract class TagBase : TransformBase2
{
    internal abstract string GetTagName();
}
