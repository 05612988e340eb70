/*
 * Maps resources from a source dictionary into a target dictionary under a given context.
 */
using System.Collections;

internal interface IResourceMapper
{
    void MapResources(ResourceContext context, IDictionary source, IDictionary target);
}
