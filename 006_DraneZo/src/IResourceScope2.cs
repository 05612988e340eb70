/*
 * Disposable scope that exposes an fss value through GetScope.
 */
using System;

[ElementKind(ApiLevel.Level2)]
internal interface IResourceScope2 : IDisposable
{
    fss GetScope();
}
