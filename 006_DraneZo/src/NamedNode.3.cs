/// <summary>
/// Abstract awu subtype that makes each subclass supply a string Key.
/// </summary>
internal abstract class NamedNode : awu
{
    internal abstract string Key();
}
