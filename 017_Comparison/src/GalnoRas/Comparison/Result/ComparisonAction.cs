/*
 * Three actions, None=0, Accept=1 and Reject=2, so default(ComparisonAction) is None.
 */
using System;

namespace GalnoRas.Comparison.Result
{
    public enum ComparisonAction
    {
        None,
        Accept,
        Reject
    }
}
