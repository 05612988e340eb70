/*
 * Creates gli values from yhd, resolves services for a browser window, and builds a console.
 */
using System;

internal interface IPlatformServices : arg, nec
{
    gli Create(yhd p0);
    upj Resolve(IBrowserWindow p0);
    xzo ResolveOptional(IBrowserWindow p0);
    IConsole CreateConsole(IServiceProvider p0);
}
