/*
 * Returns entity results either for a query object or for a filter.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IEntityQuery
{
    System.Collections.Generic.IEnumerable<nzd> Query(vwo query);
    System.Collections.Generic.IEnumerable<nzd> QueryByFilter(mml filter);
}
