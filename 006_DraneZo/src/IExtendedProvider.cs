/*
 * Async runner that also maps attribute names to container elements and fetches typed values by
 * name.
 */
using System.Collections.Generic;

internal interface IExtendedProvider : IAsyncRunner
{
    List<ContainerElement> Provide(List<AttributeName2> names);
    TValue GetTyped<TValue>(string name) where TValue: hwe;
}
