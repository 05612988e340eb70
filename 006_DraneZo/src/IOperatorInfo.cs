/// <summary>
/// Describes one operator: its DraneZo.Operator value, text, path, state and marked-content tests,
/// and plain and display names.
/// </summary>
internal interface IOperatorInfo : glw
{
    DraneZo.Operator GetOperator();

    bool IsTextOperator();

    bool IsPathOperator();

    bool IsStateOperator();

    bool IsMarkedContent();

    string GetName();

    string GetDisplayName();
}
