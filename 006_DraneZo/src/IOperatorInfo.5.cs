/// <summary>
/// Describes one operator: the operator itself, its operand text and name, and flags for inline,
/// text begin, text end and painting.
/// </summary>
internal interface IOperatorInfo : IPageContext2 {
    DraneZo.Operator GetOperator();
    bool IsInline();
    bool IsBeginText();
    bool IsEndText();
    bool IsPaint();
    string GetOperandText();
    string GetName();
}
