/*
 * Builds an IEntrySetter query from an sxg query builder.
 */
using Microsoft.Win32.SafeHandles;

#pragma warning disable
internal interface IQueryProvider
{
    IEntrySetter BuildQuery(sxg xmlQueryBuilder);
}
