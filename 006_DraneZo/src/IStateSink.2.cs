/*
 * Offers Commit and Rollback, which take no arguments and return nothing.
 */
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Security;

internal interface IStateSink
{
    void Commit();
    void Rollback();
}
