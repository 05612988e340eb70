/*
 * Gets a Stack of double values, or replaces it as a whole.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface IStackHolder
    {
        System.Collections.Generic.Stack<double> GetStack();
        void SetStack(System.Collections.Generic.Stack<double> stack);
    }
