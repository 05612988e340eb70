/// <summary>
/// Gets or replaces the whole Stack&lt;double&gt; used as an operand stack.
/// </summary>
internal interface IOperandStack
{
    System.Collections.Generic.Stack<double> GetStack();
    void SetStack(System.Collections.Generic.Stack<double> stack);
}
