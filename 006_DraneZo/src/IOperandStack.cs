/*
 * Gets or replaces the whole Stack<double> of operands rather than pushing single values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#nullable disable
internal interface IOperandStack
{
  Stack<double> GetOperands();

  void SetOperands(Stack<double> p0);
}
