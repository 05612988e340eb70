/*
 * Replaces the top stack operand with its absolute value, computed as a double.
 */
using System;

internal sealed class AbsoluteValueOperator : OperatorBase2
{
   public override void Execute(OperandStack stack)
   {
      stack.Push((OperandValue)Math.Abs((double)stack.Pop()));
   }
}
