/// <summary>
/// Gets or replaces a Stack of doubles held by the implementer.
/// </summary>
internal interface IStackHolder {
    System.Collections.Generic.Stack<double> GetStack();
    void SetStack(System.Collections.Generic.Stack<double> stack);
}
