/// <summary>
/// Tests whether an expression node matches.
/// </summary>
internal interface IPredicate
{
    bool Matches(ExpressionNode p0);
}
