/*
 * Gets the whole Stack of doubles or replaces it.
 */
using System.Collections.Generic;

internal interface INumberStack
{
    Stack<double> GetNumberStack();

    void SetNumberStack(Stack<double> stack);
}
