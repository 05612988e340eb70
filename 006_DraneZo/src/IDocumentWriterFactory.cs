/*
 * Builds a DocumentWriter from settings, a context, an output TextWriter and a service provider.
 */
using System;
using System.IO;

internal interface IDocumentWriterFactory
{
    DocumentWriter Create(WriterSettings settings, WriterContext context, TextWriter writer, IServiceProvider services);
}
