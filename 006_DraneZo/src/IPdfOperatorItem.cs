using DraneZo;
/// <summary>
/// Reports its Operator, first and last position, stroke and fill flags, name and text.
/// </summary>
internal interface IPdfOperatorItem : IOperatorBase
{
  Operator GetOperator();

  bool IsFirst();

  bool IsLast();

  bool IsStroked();

  bool IsFilled();

  string GetName();

  string GetText();
}
