/*
 * Gets and replaces a Stack<double>; Stack is a reference type, so pushes and pops on a returned
 * stack act on that shared instance.
 */
using System.Collections.Generic;

internal interface IDoubleStackHolder
{
    Stack<double> GetValues();

    void SetValues(Stack<double> values);
}
