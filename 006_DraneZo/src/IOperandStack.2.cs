/*
 * Gets or replaces a whole Stack of double values.
 */
using System.Collections.Generic;

internal interface IOperandStack
{
    System.Collections.Generic.Stack<double>   GetStack();
    void   SetStack(Stack<double> stack);
}
