/*
 * Returns a name string.
 */
#pragma warning disable 1591

internal interface INameProvider
{
    string GetName();
}
