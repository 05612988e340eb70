/// <summary>
/// Receives one item of any type through a single Accept call.
/// </summary>
interface IAcceptor
{
    void Accept(object item);
}
