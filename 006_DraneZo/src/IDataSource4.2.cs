/*
 * Supplies a tbn through one parameterless call.
 */
using System.Linq.Expressions;

internal interface IDataSource4
{
    tbn GetData();
}
