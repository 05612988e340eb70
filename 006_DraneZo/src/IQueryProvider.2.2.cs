/*
 * Runs a vdf query, or queries everything from an enb, and yields qvr results.
 */
using System.Collections.Generic;

internal interface IQueryProvider
{
    IEnumerable<qvr> Query(vdf query);

    IEnumerable<qvr> QueryAll(enb source);
}
