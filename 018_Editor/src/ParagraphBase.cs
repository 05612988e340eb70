/// <summary>
/// Abstract element node base with a protected empty constructor; BlockContainer and BlockWrapper
/// derive from it.
/// </summary>
internal abstract class ParagraphBase : ElementNodeBase
{
    protected ParagraphBase()
    {
    }
}
