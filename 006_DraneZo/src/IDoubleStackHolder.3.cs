/*
 * Holds a Stack of doubles that callers can read or replace wholesale.
 */
using System.Collections.Generic;

internal interface IDoubleStackHolder
{
    Stack<double> GetValues();
    void SetValues(Stack<double> values);
}
