/// <summary>
/// Abstract base whose only member, Apply, receives a loz target plus a boolean flag.
/// </summary>
internal abstract class ElementVisitor
{
    internal abstract void Apply(loz target, bool flag);
}
