/*
 * Looks up a record by name and type, and lists all records.
 */
using System.Collections.Generic;

internal interface IRecordCatalog
{
    sau FindRecord(string name, string type);
    IList<sau> GetRecords();
}
