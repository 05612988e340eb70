/*
 * Runs dvm or jsl queries and returns matching vrm results as enumerables.
 */
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    internal interface IQueryProvider
    {
        global::System.Collections.Generic.IEnumerable<vrm> Query(dvm query);
        global::System.Collections.Generic.IEnumerable<vrm> QueryAll(jsl query);
    }
}
