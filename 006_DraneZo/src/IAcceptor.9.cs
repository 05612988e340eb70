/// <summary>
/// Single-method contract that takes one aaao item through Accept.
/// </summary>
internal interface IAcceptor
{
    void Accept(global::aaao item);
}
