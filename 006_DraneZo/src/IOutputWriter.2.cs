/*
 * Declares writing a gjd source with qpk options to a TextWriter, using a service provider, and
 * returning an IMatrix2.
 */
using System;
using System.IO;
using DraneZo;

internal interface IOutputWriter
{
    IMatrix2 WriteOutput(gjd source, qpk options, System.IO.TextWriter writer, System.IServiceProvider services);
}
