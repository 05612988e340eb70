/*
 * Supplies flags as an array of uint values.
 */
using System.Runtime.CompilerServices;

       internal interface IFlagProvider
    {
        uint[] GetFlags();
    }
