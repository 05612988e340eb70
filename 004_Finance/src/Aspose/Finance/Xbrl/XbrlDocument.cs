namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    
    /// <summary>
    /// Main XBRL document. Contains all XbrlInstance's that are included in original XBRL file.
    /// </summary>
    /// <example>
    /// 
    /// Handling all the available instances.
    /// 
    /// <code>
    /// //read a file
    /// XbrlDocument xbrlDoc = new XbrlDocument(@"D:\XBRL Files\0001047469-10-001237.xml");
    /// //number of instances
    /// Console.WriteLine("Number of XbrlInstances = " + xbrlDoc.XbrlInstances.Count);
    /// 
    /// //iterate and read
    /// foreach (XbrlInstance inst in xbrlDoc.XbrlInstances)
    /// {
    ///     //number of children
    ///     foreach (Fact fact in inst.Facts)
    ///     {
    ///         Console.WriteLine("Fact Type," + fact.Type);
    ///     }
    /// }
    /// </code>
    /// </example>
    public class XbrlDocument
    {
        private XbrlInstanceCollection xbrlInstances;
        private string fileName;
        private string outputPath;
        internal CacheEntry cache;

        /// <summary>
        /// Initializes an empty instance of <see cref="XbrlDocument"/> .
        /// </summary>
        public XbrlDocument()
        {
            this.xbrlInstances = new XbrlInstanceCollection(this);
            UsageTracker.Instance().AddLongTotal(1L);
        }

        /// <summary>
        /// Loads an XBRL document from the specified file.
        /// </summary>
        /// <param name="fileName">Path of the file to load.</param>
        /// <exception cref="XbrlException" />
        /// <exception cref="FileNotFoundException"><paramref name="fileName"/> cannot be found.</exception>
        public XbrlDocument(string fileName)
        {
            // Load settings are prepared before anything is read, so the parse in Load runs with
            // them already in place.
            DocumentSetup.PrepareLoad();
            // The file path and its directory are stored before parsing, so the loader can already
            // read FilePath and BaseDirectory.
            this.LoadPackage(fileName);
            this.xbrlInstances = new XbrlInstanceCollection(this);
            // The stream is opened read-only and is disposed in the finally block even when
            // parsing throws.
            var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                this.Load(stream);
                // The byte count is rounded up to whole 20 MiB blocks (20971520 bytes). For
                // example, 0 bytes gives 0, 1 byte gives 1, exactly 20971520 bytes gives 1, and
                // 20971521 bytes gives 2.
                UsageTracker.Instance().AddLongTotal((stream.Length + 20971519L) / 20971520L);
            }
            finally
            {
                stream.Dispose();
            }
        }

        /// <summary>
        ///  Loads an XBRL document from the specified stream.
        /// </summary>
        /// <param name="stream">The stream containing the XBRL document to load.</param>
        /// <exception cref="XbrlException" />
        public XbrlDocument(Stream stream)
        {
            DocumentSetup.PrepareLoad();
            this.xbrlInstances = new XbrlInstanceCollection(this);
            this.Load(stream);
            // Reads stream.Length after loading, so the stream must support Length. The caller
            // keeps ownership of the stream, and it is not disposed here.
            UsageTracker.Instance().AddLongTotal((stream.Length + 20971519L) / 20971520L);
        }

        /// <summary>
        /// Loads an XBRL document from the specified file.
        /// </summary>
        /// <param name="fileName">Path of the file to load.</param>
        /// <param name="options">Specifies a set of configurations for how the XBRL should be loaded.</param>
        /// <exception cref="ArgumentNullException">A paremeter value is null.</exception>
        /// <exception cref="XbrlException"/>
        /// <exception cref="FileNotFoundException"><paramref name="fileName"/> cannot be found.</exception>
        public XbrlDocument(string fileName, LoadOptions options)
        {
            // The options are applied to this document before the package path is set and before
            // parsing, so they take effect during Load.
            DocumentSetup.ApplyLoadOptions(this, options);
            this.LoadPackage(fileName);
            this.xbrlInstances = new XbrlInstanceCollection(this);
            var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                this.Load(stream);
                UsageTracker.Instance().AddLongTotal((stream.Length + 20971519L) / 20971520L);
            }
            finally
            {
                stream.Dispose();
            }
        }

        /// <summary>
        /// Loads an XBRL document from the specified stream.
        /// </summary>
        /// <param name="stream">The stream containing the XBRL document to load.</param>
        /// <param name="options">Specifies a set of configurations for how the XBRL should be loaded.</param>
        /// <exception cref="XbrlException"/>
        /// <exception cref="ArgumentNullException">A paremeter value is null.</exception>
        public XbrlDocument(Stream stream, LoadOptions options)
        {
            // Unlike the file overloads, no file path or base directory is set, so FilePath and
            // BaseDirectory stay null for documents loaded from a stream.
            DocumentSetup.ApplyLoadOptions(this, options);
            this.xbrlInstances = new XbrlInstanceCollection(this);
            this.Load(stream);
            UsageTracker.Instance().AddLongTotal((stream.Length + 20971519L) / 20971520L);
        }

        /// <summary>
        /// Gets a collection of XbrlInstance.
        /// </summary>
        public XbrlInstanceCollection XbrlInstances
        { 
            get 
            {
                return xbrlInstances;
            }
        }

        /// <summary>
        /// Gets the absolute path of the filename that the XBRL document was loaded from.
        /// </summary>
        internal string FilePath() 
        {
            return fileName;
        }

        internal void FilePath(string customAbsoluteFilePath) 
        {
            fileName = customAbsoluteFilePath;
        }

        /// <summary>
        /// Gets the absolute path of the directory that the XBRL document resides.
        /// </summary>
        internal string BaseDirectory()
        {
            return outputPath;
        }

        internal void BaseDirectory(string customParentDirectoryAbsolutePath)
        {
            outputPath = customParentDirectoryAbsolutePath;
        }

        private void Load(Stream stream)
        {
            var document = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the XML is
            // parsed.
            document.XmlResolver = null;
            document.Load(stream);
            var factory = new XbrlInstanceLoader(this, document);
            // The loader fills xbrlInstances, so the collection must already exist before Load is
            // called.
            factory.ProcessInstances();
        }

        private void LoadPackage(string fileName)
        {
            this.fileName = fileName;
            // For a root path such as "C:\", Path.GetDirectoryName returns null, and no separator
            // is appended.
            this.outputPath = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(this.outputPath))
            {
                // Appending a trailing separator lets callers join a relative name directly, for
                // example "dir" plus "a.xsd" gives "dir\a.xsd".
                this.outputPath = this.outputPath + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Saves an XBRL document to the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <exception cref="IOException"/>
        public void Save(string fileName)
        {
            DocumentSetup.PrepareSave();
            var fileStream = File.Create(fileName);
            try
            {
                this.WriteXbrl(fileStream);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        internal void WriteXbrl(Stream stream)
        {
            var renderer = new XbrlWriter(this, stream);
            renderer.Write();
        }

        /// <summary>
        /// Saves an XBRL file to the specified file.
        /// </summary>
        /// <param name="fileName">Path of the file to save</param>
        /// <param name="saveOptions">Specifies a set of configurations for how the XBRL should be saved</param>
        /// <exception cref="ArgumentNullException">A paremeter value is null.</exception>
        /// <exception cref="IOException"/>
        public void Save(string fileName, SaveOptions saveOptions)
        {
            DocumentSetup.PrepareSave(this, saveOptions);
            // Referenced schemas and linkbases are copied next to the target file before the main
            // output is written.
            if (saveOptions.SaveSchemasToDesticationFolder || saveOptions.SaveLinkbasesToDesticationFolder)
            {
                // Uses the directory of the output file with a trailing separator, the same form
                // BaseDirectory uses.
                var destinationFolder = string.IsNullOrEmpty(Path.GetDirectoryName(fileName)) ? string.Empty : Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar;
                this.CustomPackageSave(destinationFolder, saveOptions);
            }

            // Check for SEC reports
            if (saveOptions.SaveFormat == SaveFormat.SEC_HTML_REPORT)
            {
                // For the HTML and PDF report formats the exporter is given the file name and
                // writes the output itself, so no stream is created here.
                var htmlConverter = new XbrlExporter(this, fileName, CellValueKind.Html);
                htmlConverter.Options = saveOptions;
                htmlConverter.Export();
                return;
            }

            if (saveOptions.SaveFormat == SaveFormat.SEC_PDF_REPORT)
            {
                var pdfConverter = new XbrlExporter(this, fileName, CellValueKind.Pdf);
                pdfConverter.Options = saveOptions;
                pdfConverter.Export();
                return;
            }

            // File.Create truncates any existing file at this path.
            var stream = File.Create(fileName);
            try
            {
                this.SaveByFormat(stream, saveOptions);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Saves an XBRL file to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the XBRL file should be stored</param>
        /// <param name="saveOptions">Specifies a set of configurations for how the XBRL should be saved</param>
        /// <exception cref="ArgumentNullException">A paremeter value is null.</exception> 
        /// <exception cref="IOException"/>
        public void Save(Stream stream, SaveOptions saveOptions)
        {
            DocumentSetup.PrepareSave(this, saveOptions);
            // Unlike the file overload, this overload never copies referenced schemas or
            // linkbases, and it writes the reports through streams.
            this.SaveByFormat(stream, saveOptions);
        }

        /// <summary>
        /// Saves an XBRL file to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where the XBRL file should be stored</param>
        /// <param name="saveOptions">Specifies a set of configurations for how the XBRL should be saved</param>
        internal void SaveByFormat(Stream stream, SaveOptions saveOptions)
        {
            // Dispatches on SaveFormat. A format that matches none of these branches writes
            // nothing to the stream.
            if (saveOptions.SaveFormat == SaveFormat.XBRL)
            {
                this.WriteXbrl(stream);
                return;
            }

            if (saveOptions.SaveFormat == SaveFormat.IXBRL)
            {
                WriteIxbrl(stream);
                return;
            }

            if (saveOptions.SaveFormat == SaveFormat.XLSX)
            {
                WriteXlsx(stream);
                return;
            }

            if (saveOptions.SaveFormat == SaveFormat.SEC_XLSX_REPORT)
            {
                WriteReport(stream);
                return;
            }
            
            if (saveOptions.SaveFormat == SaveFormat.SEC_HTML_REPORT)
            {
               WriteSecHtmlReport(stream, saveOptions);
               return;
            }

            if (saveOptions.SaveFormat == SaveFormat.SEC_PDF_REPORT)
            {
                WriteSecPdfReport(stream, saveOptions);
            }
        }

        private void CustomPackageSave(string fileName, SaveOptions saveOptions)
        {
            // With no instances this does nothing. Each instance copies its own referenced files
            // into the same folder.
            if (this.xbrlInstances != null && this.xbrlInstances.Count > 0)
            {
                foreach (var xbrlInstance in this.xbrlInstances)
                {
                    xbrlInstance.SaveReferencedFiles(fileName, saveOptions);
                }
            }
        }

        /// <summary>
        /// Saves the instance as Excel document (xlsx extension).
        /// </summary>
        /// <param name="fileName">Path of the file to save.</param>
        internal void SaveXlsxFile(string fileName)
        {
            var fileStream = File.Create(fileName);
            try
            {
                var renderer = new XlsxWriter(this, fileStream);
                renderer.Write();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Saves the instance as Excel document (XLSX extension).
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        internal void WriteXlsx(Stream stream)
        {
            var renderer = new XlsxWriter(this, stream);
            renderer.Write();
        }

        /// <summary>
        /// Saves the instance as SEC Excel document (XLSX extension).
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        internal void WriteReport(Stream stream)
        {
            var renderer = new XbrlExporter(this, stream);
            renderer.Export();
        }

        internal void WriteSecHtmlReport(Stream stream, SaveOptions saveOptions)
        {
            var htmlConverter = new XbrlExporter(this, stream, CellValueKind.Html);
            htmlConverter.Options = saveOptions;
            htmlConverter.Export();
        }

        internal void WriteSecPdfReport(Stream stream, SaveOptions saveOptions)
        {
            var pdfConverter = new XbrlExporter(this, stream, CellValueKind.Pdf);
            pdfConverter.Options = saveOptions;
            pdfConverter.Export();
        }
        
        /// <summary>
        /// Saves the instance as Inline XBRL document.
        /// </summary>
        /// <param name="fileName">Path of the file to save.</param>
        internal void SaveIxbrlFile(string fileName)
        {
            var fileStream = File.Create(fileName);
            try
            {
                var renderer = new XbrlInlineWriter(this, fileStream);
                renderer.WriteDocument();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Saves the instance as Inline XBRL document.
        /// </summary>
        /// <param name="stream">The stream to write to.</param>
        internal void WriteIxbrl(Stream stream)
        {
            var renderer = new XbrlInlineWriter(this, stream);
            renderer.WriteDocument();
        }

        /// <summary>
        /// Converts to inline xbrl
        /// </summary>
        /// <returns>The inline XBRL document.</returns>
        internal Aspose.Finance.Xbrl.Inline.InlineXbrlDocument ToInlineDocument()
        {
            // Merges every instance into one inline document. Contexts, units, references, facts
            // and footnotes are appended in instance order.
            var inlineXbrlDocument = new Aspose.Finance.Xbrl.Inline.InlineXbrlDocument();
            foreach (var xbrlInstance in this.XbrlInstances)
            {
                // Update Prefix/NS list
                this.CopyPrefixes(xbrlInstance.NamespaceMap(), inlineXbrlDocument.GetNamespaceDeclarations());
                inlineXbrlDocument.Contexts.AddRange(xbrlInstance.Contexts);
                inlineXbrlDocument.Units.AddRange(xbrlInstance.Units);
                inlineXbrlDocument.RoleReferences.AddRange(xbrlInstance.RoleReferences);
                inlineXbrlDocument.ArcroleReferences.AddRange(xbrlInstance.ArcroleReferences);
                foreach (var schemaRef in xbrlInstance.SchemaRefs)
                {
                    // Schema references go through AddSchemaRef one at a time instead of AddRange.
                    inlineXbrlDocument.References.SchemaRefs.AddSchemaRef(schemaRef);
                }

                // Process LinkbaseRefs
                inlineXbrlDocument.References.LinkbaseRefs.AddRange(xbrlInstance.LinkbaseRefs);
                this.ProcessFacts(xbrlInstance.Facts, inlineXbrlDocument.Facts);
                this.CreateInlineRelationships(xbrlInstance.FootnoteLinks, inlineXbrlDocument);
            }

            return inlineXbrlDocument;
        }

        /// <summary>
        /// Updates the prefix dictionary.
        /// </summary>
        /// <param name="prefixesDictionaryToFind">The prefixes dictionary to find.</param>
        /// <param name="prefixesDictionaryToUpdate">The prefixes dictionary to update.</param>
        internal void CopyPrefixes(Dictionary<string, string> prefixesDictionaryToFind, Dictionary<string, string> prefixesDictionaryToUpdate)
        {
            if (prefixesDictionaryToFind != null && prefixesDictionaryToFind.Count > 0)
            {
                // Only prefixes not yet present are copied. Existing entries are never
                // overwritten, so the first mapping for a prefix wins.
                foreach (var prefix in prefixesDictionaryToFind.Keys)
                {
                    // Skip existing
                    if (prefixesDictionaryToUpdate.ContainsKey(prefix) == false)
                    {
                        prefixesDictionaryToUpdate[prefix] = prefixesDictionaryToFind[prefix];
                    }
                }
            }
        }

        private void CreateInlineRelationships(List<FootnoteLink> footnoteLinks, Aspose.Finance.Xbrl.Inline.InlineXbrlDocument inlineXbrlDocument)
        {
            var addedFootnotes = new HashSet<Footnote>();
            foreach (var footnoteLink in footnoteLinks)
            {
                foreach (var footnoteArc in footnoteLink.FootnoteArcs)
                {
                    // Each arc becomes at most one relationship, linking all of its located fact
                    // ids to all of its footnote ids.
                    var locs = footnoteArc.GetFromLocs();
                    var footnotes = footnoteArc.GetToFootnotes();
                    var fromRefs = new List<string>();
                    var toRefs = new List<string>();
                    if (locs != null && locs.Count > 0)
                    {
                        foreach (var loc in locs)
                        {
                            if (!System.String.IsNullOrEmpty(loc.GetFragmentId()))
                            {
                                // Locators without a fragment id cannot be referenced and are
                                // skipped.
                                fromRefs.Add(loc.GetFragmentId());
                            }
                        }
                    }

                    if (footnotes != null && footnotes.Count > 0)
                    {
                        foreach (var footnote in footnotes)
                        {
                            // Every footnote is added to the document once, even one without an id
                            // that therefore cannot appear in a relationship.
                            if (addedFootnotes.Add(footnote))
                            {
                                inlineXbrlDocument.Footnotes.Add(new Aspose.Finance.Xbrl.Inline.InlineFootnote(footnote));
                            }
                            if (!System.String.IsNullOrEmpty(footnote.Id))
                            {
                                toRefs.Add(footnote.Id);
                            }
                        }
                    }

                    // A relationship is created only when both ends have at least one id.
                    // Otherwise only the footnotes themselves are kept.
                    if (fromRefs.Count > 0 && toRefs.Count > 0)
                    {
                        var rel = new Aspose.Finance.Xbrl.Inline.InlineRelationship();
                        rel.FromRefsId = XbrlNames2.JoinQualifiedNames(fromRefs);
                        rel.ToRefsId = XbrlNames2.JoinQualifiedNames(toRefs);
                        rel.LinkRole = XbrlNames2.XbrlToken68;
                        rel.Arcrole = XbrlNames2.XbrlToken10;
                        inlineXbrlDocument.Relationships.Add(rel);
                    }
                }
            }
        }

        /// <summary>
        /// Processes the facts.
        /// </summary>
        /// <param name="factsToFind">The facts to find.</param>
        /// <param name="factsToUpdate">The facts to update.</param>
        private void ProcessFacts(List<Fact> factsToFind, List<Aspose.Finance.Xbrl.Inline.InlineFact> factsToUpdate)
        {
            foreach (var fact in factsToFind)
            {
                // Facts that are neither Item nor Tuple are not converted.
                if (fact is Item)
                {
                    var item = fact as Item;
                    // The checks are ordered. The first matching type decides the inline kind, and
                    // anything that matches neither check becomes non-numeric.
                    if (item.IsNamedTypeE())
                    {
                        factsToUpdate.Add(new Aspose.Finance.Xbrl.Inline.InlineFraction(item));
                    }
                    else if (item.DerivesFromKnownType())
                    {
                        factsToUpdate.Add(new Aspose.Finance.Xbrl.Inline.InlineNonfraction(item));
                    }
                    else
                    {
                        factsToUpdate.Add(new Aspose.Finance.Xbrl.Inline.InlineNonnumeric(item));
                    }
                }
                else if (fact is Tuple)
                {
                    var tuple = fact as Tuple;
                    var inlineTuple = new Aspose.Finance.Xbrl.Inline.InlineTuple(tuple);
                    factsToUpdate.Add(inlineTuple);
                    // Recurses so that nested tuple children go into the inline tuple's own list,
                    // which keeps the hierarchy.
                    this.ProcessFacts(tuple.Facts, inlineTuple.Facts);
                }
            }
        }
    }
}
