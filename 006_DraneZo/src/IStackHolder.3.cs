/*
 * Holds a replaceable Stack of double values.
 */
using System.Collections.Generic;

internal interface IStackHolder
{
    Stack<double> GetStack();
    void SetStack(Stack<double> stack);
}
