/*
 * Gives a resource's name and its location as an IIndexedSpan.
 */
#pragma warning disable 1591

internal interface INamedResource
{
    IIndexedSpan GetLocation();

    string GetName();
}
