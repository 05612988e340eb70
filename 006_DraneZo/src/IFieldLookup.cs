/*
 * Finds one entry by a name and value pair or lists all entries.
 */
using System.Collections.Generic;

internal interface IFieldLookup
{
    txw Lookup(string name, string value);
    System.Collections.Generic.IList<txw> GetAll();
}
