/// <summary>
/// Gets or replaces a whole Stack of doubles; a Stack is a reference type, so pushing onto the
/// returned one changes whatever object the implementation handed out.
/// </summary>
internal interface IOperandStack
{
    System.Collections.Generic.Stack<double> GetValues();

    void SetValues(System.Collections.Generic.Stack<double> values);
}
