/*
 * Enumerates records as multi-state hosts.
 */
using System.Collections.Generic;

internal interface IRecordSource2
{
    IEnumerable<IMultiStateHost> GetRecords();
}
