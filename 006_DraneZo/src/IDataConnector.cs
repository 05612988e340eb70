/*
 * Connects an fqe source and returns a list of yfv sources.
 */
using System.Collections.Generic;

internal interface IDataConnector
{
    void Connect(fqe source);
    List<yfv> GetSources();
}
