/// <summary>
/// Returns a name as a text operand.
/// </summary>
internal interface IPathProvider2 { TextOperand GetName(); }
