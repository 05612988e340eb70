/// <summary>
/// One Accept call hands an AcceptTarget to the implementer and returns nothing back.
/// </summary>
internal interface IAcceptor
{
    void Accept(AcceptTarget p0);
}
