/*
 * Finds one khp by two strings, or returns all of them as a list.
 */
using System.Collections.Generic;

interface IKeyedRegistry
{
    
    khp Find(string p0, string p1);

    IList<khp> GetAll();
}
