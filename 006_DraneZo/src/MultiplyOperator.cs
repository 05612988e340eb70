/// <summary>
/// Pops the right operand first and then the left, casts each to double, and pushes their product
/// back as a StackValue.
/// </summary>
internal sealed class MultiplyOperator : ValidatedArgumentBase
{
    #region General
    
    public override void Execute(
    	OperandStack stack)
    {
		var right = (double)stack.Pop();
		var left = (double)stack.Pop();
		
		stack.Push(
			(StackValue)(left 
				* right));
    }
    #endregion
}
