/*
 * Writes emitted output for a source to a TextWriter, given options and services.
 */
using System;
using System.IO;
internal interface ICodeEmitter
{
    btv Emit(dkh source, etm options, TextWriter writer, IServiceProvider services);
}
