/*
 * Returns a list of typed handlers for callers to use.
 */
using System.Collections.Generic;

internal interface IItemProvider2 {
    IList<TypedHandlerBase> GetHandlers();
}
