/*
 * Abstract base class whose one member, Compute, maps an int to an int.
 */
using System.Runtime.CompilerServices;

       internal abstract class Calculator
    {
        public abstract int Compute(int value);
    }
