/*
 * Returns the list of listener sources as an IList.
 */
using System.Collections.Generic;

internal interface IListenerSourceProvider
{
    IList<ListenerSourceBase> GetSources();
}
