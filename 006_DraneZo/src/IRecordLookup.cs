/*
 * Finds an rpv record by string key.
 */
using System.Runtime.CompilerServices;

       internal interface IRecordLookup
    {
        rpv Find(string key);
    }
