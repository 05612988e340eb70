/// <summary>
/// Loads a package from an input stream into a DocumentSession, then writes it as an Open XML
/// package to the output stream. ExportDocument first switches the shared namespace setting to Open
/// XML. It then writes the document, numbering, resources, image part, relationships, blank part,
/// property parts and content types in that order, releases the session's parts, exports the tree
/// and saves the package.
/// </summary>
internal sealed class OpenXmlExporter
{
    internal static void ExportStream(System.IO.Stream stream, System.IO.Stream ms)
    {
        var pa = new DocumentSaver2();
        pa.Open(stream);
        var document = new DocumentSession();
        document.LoadPackage(pa);
        ExportDocument(document, ms);
    }

    internal static void ExportDocument(DocumentSession document, System.IO.Stream ms)
    {
        DocumentNamespaces.GetInstance().SetNamespacesType(DocumentNamespaces.NamespacesType.OpenXml);
        var package = new StreamPackage();
        var packageDocument = new ContentSink(package);

        var root = new RootNode();
        root.GetTree().SetEnabled(true);
        packageDocument.WriteToStream(document);

        var numbering = new NumberingMapper();
        numbering.LoadNumbering(document);
        packageDocument.WriteUnlessEmpty(numbering);

        var resources = new ResourceCollection2();
        resources.Initialize(document);
        packageDocument.WriteDocumentPart(resources);

        var options = new DocumentOptions3();
        options.Prepare(document, packageDocument);
        packageDocument.WriteImagePart(options);

        packageDocument.WriteRootRelationships();
        packageDocument.WriteBlankPart();
        packageDocument.WriteCorePropertiesPart();
        packageDocument.WriteExtendedProperties(document.GetDocumentPart());
        packageDocument.WriteContentTypesPart();

        // Parts are released only after every write step above has read from the document.
        document.ReleaseParts();

        TreeExporter.ExportTree(package, false);
        package.Save(ms);
    }
}
