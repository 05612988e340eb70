internal sealed class GarmenixExporter {
    /// <summary>
    /// With AllowGarmenixFormat set, the binary stream form is written instead of XML.
    /// </summary>
    internal static void SaveAsXml(DraneZo.Document document, System.IO.Stream output, DraneZo.GarmenixSaveOptions options) {
        if (options.AllowGarmenixFormat) {
            SaveAsPdf(document, output, options);
            return;
        }
        GraphicsState4 state = null;
        int pageCount = 0;
        DocumentConverter2.PageBatch pages = DocumentConverter2.RunConversion(document, ref state, options, ref pageCount, DocumentConverter2.IsPipelineReady(document));
        System.Xml.XmlDocument result = new System.Xml.XmlDocument();
        System.Xml.XmlDeclaration declaration = result.CreateXmlDeclaration(StringTable5.Lookup(-844710732), StringTable5.Lookup(-845092251), null);
        result.AppendChild(declaration);
        System.Xml.XmlNode root = result.CreateElement(StringTable5.Lookup(-844176554));
        result.AppendChild(root);
        System.Xml.XmlNode pagesNode = result.CreateElement(StringTable5.Lookup(-844731467));
        root.AppendChild(pagesNode);
        foreach (ResizableBox page in pages) {
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            Decoder decoder = new Decoder();
            // Each page is serialized into its own buffer, then parsed back as XML so its content
            // can be merged into one document.
            decoder.Write(buffer, (Element4)page, true);
            System.Xml.XmlDocument pageDocument = new System.Xml.XmlDocument();
            // Rewind before Load, otherwise reading starts at the end of the buffer.
            buffer.Position = 0L;
            pageDocument.Load(buffer);
            System.Xml.XmlNode pageRoot = pageDocument.SelectSingleNode(StringTable5.Lookup(-844176554));
            System.Xml.XmlNode pageNode = result.CreateElement(StringTable5.Lookup(-844176548));
            // Only the inner content of each page's root is copied, so per-page declarations and
            // roots do not appear in the merged output.
            pageNode.InnerXml = pageRoot.InnerXml;
            pagesNode.AppendChild(pageNode);
        }
        result.Save(output);
    }
    internal static void SaveAsPdf(DraneZo.Document document, System.IO.Stream output, DraneZo.GarmenixSaveOptions options) {
        GraphicsState4 state = null;
        int pageCount = 0;
        // All pages are wrapped in one container and written as a single stream, which
        // LoadFromPdfStream reads back.
        Element4[] pages = DocumentConverter2.RunConversion(document, ref state, options, ref pageCount, DocumentConverter2.IsPipelineReady(document)).ToArray();
        AncestorNode container = new AncestorNode(pages);
        Decoder decoder = new Decoder();
        decoder.Write(output, (Element4)container, true);
    }
    internal static void LoadFromXml(System.IO.Stream input, DraneZo.Document document, DraneZo.GarmenixLoadOptions options) {
        if (options.AllowGarmenixFormat) {
            LoadFromPdfStream(input, document, options);
            return;
        }
        System.Collections.Generic.List<ResizableBox> pages = new System.Collections.Generic.List<ResizableBox>();
        System.Xml.XmlDocument source = new System.Xml.XmlDocument();
        // With a null resolver, no external DTDs or entities are fetched while the input is
        // loaded.
        source.XmlResolver = null;
        source.Load(input);
        foreach (System.Xml.XmlNode pageNode in source.SelectNodes(StringTable5.Lookup(-844176544))) {
            System.Xml.XmlDocument pageDocument = new System.Xml.XmlDocument();
            // Each page is rebuilt as a standalone document with the same declaration and root
            // name that SaveAsXml reads, so the decoder sees the shape the writer produced.
            System.Xml.XmlDeclaration declaration = pageDocument.CreateXmlDeclaration(StringTable5.Lookup(-844710732), StringTable5.Lookup(-845092251), null);
            pageDocument.AppendChild(declaration);
            System.Xml.XmlNode root = pageDocument.CreateElement(StringTable5.Lookup(-844176554));
            root.InnerXml = pageNode.InnerXml;
            pageDocument.AppendChild(root);
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            pageDocument.Save(buffer);
            buffer.Position = 0L;
            Decoder decoder = new Decoder();
            ResizableBox page = decoder.Read(buffer) as ResizableBox;
            pages.Add(page);
        }
        DocumentConverter2.ConvertPages(pages, document, options);
    }
    internal static void LoadFromPdfStream(System.IO.Stream input, DraneZo.Document document, DraneZo.GarmenixLoadOptions options) {
        System.Collections.Generic.IList<ResizableBox> pages = new System.Collections.Generic.List<ResizableBox>();
        Element4 element = new Decoder().Read(input);
        AncestorNode container = element as AncestorNode;
        // A single page read on its own is wrapped in a new container, so one-page and many-page
        // streams follow the same path.
        if (container == null) {
            if (element is ResizableBox) {
                container = new AncestorNode(new Element4[0]);
                container.Append(element);
            }
        }
        // Every child is cast to ResizableBox, and any other element kind throws
        // InvalidCastException.
        for (int i = 0; i < container.Count(); i++) {
            pages.Add((ResizableBox)container[i]);
        }
        DocumentConverter2.ConvertPages(pages, document, options);
    }
}
