/// <summary>
/// A sealed ParagraphBase subclass that adds nothing to its base.
/// </summary>
internal sealed class ItemBase2 : ParagraphBase
{
}
