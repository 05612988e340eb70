/*
 * Visits a uqq list with a context and single aoi items, with separate Begin and End calls.
 */
using System.Collections.Generic;

internal interface IObjectVisitor
{
    void Visit(List<uqq> items, lyc context);

    void VisitObject(aoi item);

    void Begin();

    void End();
}
