/*
 * Takes one string message per Write call, with no level or format arguments.
 */
using System.Linq.Expressions;

internal interface ILogSink
{
    void Write( string message );
}
