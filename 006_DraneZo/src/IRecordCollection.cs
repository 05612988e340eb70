/*
 * Adds text containers and returns the records as measurable items.
 */
using System.Collections.Generic;

internal interface IRecordCollection
{
    void Add(TextContainer container);
    List<IMeasurable> GetRecords();
}
