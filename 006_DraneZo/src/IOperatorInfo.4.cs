/// <summary>
/// XmlNode2 that reports an operator, its name and text value, and whether it is inline, closed,
/// empty or filled.
/// </summary>
internal interface IOperatorInfo : XmlNode2
{
    DraneZo.Operator GetOperator();

    bool IsInline();

    bool IsClosed();

    bool IsEmpty();

    bool IsFilled();

    string GetTextValue();

    string GetOperatorName();
}
