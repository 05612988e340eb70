/// <summary>
/// Linked node with a prefix string and an efz namespace, each offered as a getter and setter pair.
/// </summary>
internal interface IMarkupName : ILinkedNode
{
    string Prefix();

    void Prefix(string prefix);

    efz Namespace();

    void Namespace(efz value);
}
