/*
 * Reports whether resources exist and lists their names. It also collects ResourceTarget items for
 * a string into a list the caller passes in.
 */
using System.Collections.Generic;

internal interface IResourceCatalog
{
    //
    // Instance methods
    //
    bool HasResources();

    string[] GetResourceNames();

    void CollectTargets(string p0, List<ResourceTarget> p1);
}
