/// <summary>
/// Decides whether an integer index is accepted and returns a boolean verdict.
/// </summary>
internal interface IIndexFilter
{
    bool Accept(int index);
}
