/*
 * Gets or replaces a Stack of double values.
 */
#pragma warning disable
using System.Collections.Generic;

internal interface IValueStackHolder
{
    Stack<double> GetValues();
    void SetValues(Stack<double> value);
}
