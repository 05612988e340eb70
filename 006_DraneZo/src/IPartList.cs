/*
 * Getter and setter for a list of NodeDispatcher.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IPartList
{
    List<NodeDispatcher> GetDispatchers();

    void SetDispatchers(List<NodeDispatcher> dispatchers);
}
