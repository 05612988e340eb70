/// <summary>
/// Takes an ItemCallback through a single Accept method.
/// </summary>
interface IItemAcceptor
{
    void Accept(ItemCallback callback);
}
