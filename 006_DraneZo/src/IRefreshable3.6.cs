/*
 * Declares a single Refresh method with no arguments and no return value.
 */
using System.Collections.Concurrent;

internal interface IRefreshable3
{
    void Refresh();
}
