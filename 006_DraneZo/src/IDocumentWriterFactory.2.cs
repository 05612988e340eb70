/*
 * Creates a cda writer from form state and a target TextWriter.
 */
using System.IO;

internal interface IDocumentWriterFactory
{
    cda CreateWriter(IFormState contents, TextWriter sw);
}
