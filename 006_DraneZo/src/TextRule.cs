/// <summary>
/// Abstract TokenBase rule that re-declares two inherited members as abstract: one mapping text to
/// an int, and Apply to a writer.
/// </summary>
internal abstract class TextRule : TokenBase
{
    public abstract override int __n62dede681863b3feb9f840ed(string text);
    public abstract override void Apply(IDocumentWriter writer);
}
