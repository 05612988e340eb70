/// <summary>
/// Visitor that reports strict mode and produces character sequences for member access and calls,
/// with arguments given as jagged integer arrays.
/// </summary>
internal interface IExpressionVisitor
{
    bool IsStrict();
    ICharSequence VisitMember(ICharSequence target, string name, string value);
    ICharSequence VisitCall(ICharSequence target, int[][] arguments, string name, string value);
}
