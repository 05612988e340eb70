/// <summary>
/// Receives items one at a time as untyped objects through Accept.
/// </summary>
internal interface IAcceptor
{
    void Accept(object item);
}
