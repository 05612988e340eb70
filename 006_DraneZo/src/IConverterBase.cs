/*
 * Selector that can also convert an arbitrary object to a ucx value.
 */
using System;

internal interface IConverterBase : ISelector
{
    ucx Convert(object p0);
}
