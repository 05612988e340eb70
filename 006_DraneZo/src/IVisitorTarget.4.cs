/// <summary>
/// Accept contract with one overload for each of three item types.
/// </summary>
internal interface IVisitorTarget
{
    void Accept(sfv item);
    void Accept(bbv item);
    void Accept(thv item);
}
