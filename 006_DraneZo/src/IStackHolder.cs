using System.Collections.Generic;



/// <summary>
/// Reads or replaces a stack of doubles as a whole.
/// </summary>
internal interface IStackHolder
{
    Stack<double> GetStack();

    void SetStack(Stack<double> p0);
}
