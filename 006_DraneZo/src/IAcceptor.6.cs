/// <summary>
/// Single-method contract that takes any object value and returns nothing.
/// </summary>
internal interface IAcceptor
{
    void Accept(object value);
}
