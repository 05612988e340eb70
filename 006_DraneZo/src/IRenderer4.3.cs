/*
 * Renders to a TextWriter from options, a qtq and a service provider, returning zdh.
 */
using System;
using System.IO;

internal interface IRenderer4
{
    zdh Render(ResourceOptions p0, qtq p1, TextWriter p2, IServiceProvider p3);
}
