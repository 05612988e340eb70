/// <summary>
/// A concrete sealed subclass of ElementBase2 that adds no members.
/// </summary>
internal sealed class BaseElement : ElementBase2
{
}
