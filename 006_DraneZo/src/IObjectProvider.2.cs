/*
 * Adds a generic Provide and a CanCreate check to the collection and parameter-reading contracts.
 */
using System.Linq.Expressions;

interface IObjectProvider : ICollectionOps, IParameterReader
{

    object Provide<T>();

    bool CanCreate();
}
