/*
 * Processes a float array using a FloatPredicate and an ISampleRange.
 */
using System.Runtime.CompilerServices;

       internal interface IFilterRunner
    {
        void Process(float[] values , FloatPredicate predicate , ISampleRange range);
    }
