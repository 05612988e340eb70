/*
 * Splits a list of IMeasurable2 items into ListGroup entries, guided by an IMeasurable.
 */
using System.Collections.Generic;

internal interface IListGrouper
{
    System.Collections.Generic.List<ListGroup>   Group(List<IMeasurable2> items, IMeasurable measure);
}
