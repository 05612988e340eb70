/// <summary>
/// Gets the stack of double operands, or replaces it as a whole.
/// </summary>
internal interface IOperandStack {
	System.Collections.Generic.Stack<double> GetStack();
	void SetStack(System.Collections.Generic.Stack<double> stack);
}
