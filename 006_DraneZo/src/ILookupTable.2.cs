/*
 * Supplies an int-to-string name dictionary and a uint code array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

       internal interface ILookupTable
    {
        System.Collections.Generic.IDictionary<int , string> GetNames();
        uint[] GetCodes();
    }
