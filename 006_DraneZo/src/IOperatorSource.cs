/// <summary>
/// Gives an Operator with its name and data, plus tests for whether it is a text, path, image or
/// shading operator.
/// </summary>
internal interface IOperatorSource : IPdfPageContext
{
    DraneZo.Operator GetOperator();

    bool IsTextOperator();

    bool IsPathOperator();

    bool IsImageOperator();

    bool IsShadingOperator();

    string GetOperatorName();

    string GetOperatorData();
}
