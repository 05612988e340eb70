/*
 * Resolves requests, and creates scopes and handlers for browser windows and console providers
 * from service providers.
 */
using System;

internal interface IServiceContainer : IWindowProvider, IPatternBase
{
    IJsLocationInfo Resolve(tzl request);

    ITimer CreateScope(IBrowserWindow window);

    drf CreateHandler(IBrowserWindow window);

    Console2 CreateProvider(IServiceProvider provider);
}
