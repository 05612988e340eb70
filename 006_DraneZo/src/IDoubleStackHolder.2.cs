/*
 * Declares get and set access to a whole stack of doubles.
 */
using System.Collections.Generic;

internal interface IDoubleStackHolder
{
    Stack<double> GetValues();
    void SetValues(Stack<double> values);
}
