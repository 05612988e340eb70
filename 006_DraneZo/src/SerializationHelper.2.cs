/*
 * Converts a package into XML through one shared pipeline. It opens a PackageArchive, loads it
 * into a Document8, then builds a ReportTemplate whose background, border, watermark and pages
 * components are each created, stored and given the document, in that order. The three entry
 * points differ only in what they write. SaveXmlFile writes a full document with a stylesheet
 * instruction to a file. SaveXmlFileCompact writes a compact document to a file. LoadXmlRecords
 * writes a compact document to memory and parses it into a list of ResizableBox records. Output
 * files are opened with FileMode.Create, so an existing file is overwritten, and every stream is
 * disposed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;

internal sealed class SerializationHelper
{
    internal static void SaveXmlFile(string sourcePath, string targetPath)
    {
        PackageArchive archive = new PackageArchive();
        archive.Open(sourcePath);
        Document8 document = new Document8();
        document.eaqo(archive);
        ReportTemplate template = new ReportTemplate();
        template.SetBackground(new BackgroundStyle());
        template.GetBackground().fwyo(document);
        template.SetBorder(new ExportSectionBuilder());
        template.GetBorder().Build(document);
        template.SetWatermark(new ChannelSetup());
        template.GetWatermark().Initialize(document);
        template.SetPages(new DocumentBodyWriter());
        // WriteBody gets null as its second argument, and it runs last, after the other three
        // components have seen the document.
        template.GetPages().WriteBody(document, null);
        Stream stream = File.Open(targetPath, FileMode.Create);
        try
        {
            XmlDocumentWriter writer = new XmlDocumentWriter();
            writer.bmkv(new IContentWriter(stream, false));
            writer.bmku().dmdd().Namespaces = true;
            writer.bmku().dmdd().WriteStartDocument(true);
            // Written between the XML declaration and the root element, so the instruction sits in
            // the prolog. The root element then wraps the whole template in an element named
            // MSODocument.
            writer.bmku().dmdd().WriteProcessingInstruction("xml-stylesheet", string.Format("href=\"{0}\" type=\"text/xsl\"", "WordML.xsl"));
            writer.bmkz(new ChildNode2("MSODocument", template));
            writer.bmku().dmdd().WriteEndDocument();
            writer.bmku().dmdd().Flush();
        }
        finally
        {
            if (stream != null)
            {
                ((IDisposable)stream).Dispose();
            }
        }
    }

    internal static void SaveXmlFileCompact(string sourcePath, string targetPath)
    {
        PackageArchive archive = new PackageArchive();
        archive.Open(sourcePath);
        Document8 document = new Document8();
        document.eaqo(archive);
        ReportTemplate template = new ReportTemplate();
        template.SetBackground(new BackgroundStyle());
        template.GetBackground().fwyo(document);
        template.SetBorder(new ExportSectionBuilder());
        template.GetBorder().Build(document);
        template.SetWatermark(new ChannelSetup());
        template.GetWatermark().Initialize(document);
        template.SetPages(new DocumentBodyWriter());
        template.GetPages().WriteBody(document, null);
        Stream stream = File.Open(targetPath, FileMode.Create);
        try
        {
            XmlDocumentWriter writer = new XmlDocumentWriter();
            // Unlike SaveXmlFile, this path turns bmkt on, passes true to IContentWriter, writes
            // no stylesheet instruction and uses template.BuildDocument() as the root.
            writer.bmkt(true);
            writer.bmkv(new IContentWriter(stream, true));
            writer.bmku().dmdd().Namespaces = true;
            writer.bmku().dmdd().WriteStartDocument(true);
            writer.bmkz(template.BuildDocument());
            writer.bmku().dmdd().WriteEndDocument();
            writer.bmku().dmdd().Flush();
        }
        finally
        {
            if (stream != null)
            {
                ((IDisposable)stream).Dispose();
            }
        }
    }

    internal static List<ResizableBox> LoadXmlRecords(Stream source)
    {
        PackageArchive archive = new PackageArchive();
        archive.Open(source);
        Document8 document = new Document8();
        document.eaqo(archive);
        ReportTemplate template = new ReportTemplate();
        template.SetBackground(new BackgroundStyle());
        template.GetBackground().fwyo(document);
        template.SetBorder(new ExportSectionBuilder());
        template.GetBorder().Build(document);
        template.SetWatermark(new ChannelSetup());
        template.GetWatermark().Initialize(document);
        template.SetPages(new DocumentBodyWriter());
        template.GetPages().WriteBody(document, null);
        MemoryStream memoryStream = new MemoryStream();
        List<ResizableBox> result;
        try
        {
            XmlDocumentWriter writer = new XmlDocumentWriter();
            writer.bmkt(true);
            writer.bmkv(new IContentWriter(memoryStream, false));
            writer.bmku().dmdd().Namespaces = true;
            writer.bmku().dmdd().WriteStartDocument(true);
            writer.bmkz(template.BuildDocument());
            writer.bmku().dmdd().WriteEndDocument();
            writer.bmku().dmdd().Flush();
            // Rewinds the memory stream so the parser reads the XML from its start. The stream is
            // disposed only after parsing, in the finally block.
            memoryStream.Position = 0L;
            result = XslFoParser.fkyf(memoryStream, new ResourceSettings());
        }
        finally
        {
            memoryStream.Dispose();
        }
        return result;
    }
}
