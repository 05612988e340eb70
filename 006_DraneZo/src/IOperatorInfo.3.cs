/// <summary>
/// Describes an operator node: its operator value, inline or block use, support, deprecation,
/// description and alias.
/// </summary>
internal interface IOperatorInfo : INodeBase
{
    DraneZo.Operator GetOperator();


    bool IsInline();


    bool IsBlock();


    bool IsDeprecated();


    bool IsSupported();

    string GetDescription();

    string GetAlias();
}
