/// <summary>
/// A single yes-or-no check of a text node against entries, a factory and a context.
/// </summary>
internal interface IAccessChecker
{
    bool CheckAccess(ITextNode node, abej[] entries, MatrixFactory factory, dvm context);
}
