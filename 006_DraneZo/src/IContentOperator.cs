/// <summary>
/// Describes a content operator: its Operator value, symbol, description and status flags.
/// </summary>
internal interface IContentOperator : IMaskable
{
    DraneZo.Operator GetOperator();
    bool IsInline();
    bool IsValid();
    bool IsDeprecated();
    bool IsClosed();
    string GetSymbol();
    string GetDescription();
}
