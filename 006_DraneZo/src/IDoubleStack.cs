/*
 * Holds a stack of doubles that can be read or replaced wholesale through a getter and setter.
 */
using System.Collections.Generic;

internal interface IDoubleStack
{
    Stack<double> GetStack();
    void SetStack(Stack<double> stack);
}
