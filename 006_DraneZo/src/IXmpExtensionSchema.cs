/*
 * Adds a prefix and an XMP PDF/A extension schema to an exporter.
 */
using System;

interface IXmpExtensionSchema : IDocumentExporter
{

    String GetPrefix();

    DraneZo.XmpPdfAExtensionSchema GetSchema();
}
