/*
 * Adds a generic Create and a CanCreate check to the collection and parameter-reading contracts.
 */
using System.Linq.Expressions;

interface IComponentFactory : ICollectionOps, IParameterReader
{

    object Create<T>();

    bool CanCreate();
}
