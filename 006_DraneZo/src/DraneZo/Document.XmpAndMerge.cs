/*
 * Adds XML binding, XMP metadata reading and writing, form field removal, structure checks and
 * document merging to the Document class. The XML-binding overloads all convert their input into
 * an in-memory XML stream. The stream overload then walks that XML and fills existing pages or
 * adds new ones. The merge methods append or deep-clone source pages into a target and free each
 * source afterwards. When a disk buffer is enabled, the target is periodically saved to a
 * temporary file and reopened from it. Most operations go through the rawDocument forms object:
 * its cursor, its Osu map and its form catalog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Xsl;

namespace DraneZo
{
    /// <summary>
    /// Represents a PDF document.
    /// </summary>
    public sealed partial class Document : IDisposable, IMemoryReleaser, IContextStore
    {
        /// <summary>
        /// Walks an object graph depth-first from node. If node has a Wav reference whose object
        /// number is not a key in visited, that reference goes to the cursor's Remove4 and its
        /// subtree is not entered. Keys whose value is already true stop the walk, which prevents
        /// cycles and repeated visits. A key that is still false is set to true, and node's Sdl
        /// items or Osu entries are then visited. So callers must pre-seed visited with false for
        /// every object number the walk may descend into.
        /// </summary>
        private void TraverseNodes(IStreamObject node, ref Dictionary<int, bool> visited)
        {
            if (node.HasWav())
            {
                IChannelState reference = node.GetWav();
                if (!visited.ContainsKey(reference.GetObjectNumber()))
                {
                    rawDocument.GetForms().GetCursor().Remove4(reference);
                }
                else
                {
                    if (visited[reference.GetObjectNumber()])
                    {
                        return;
                    }
                    visited[reference.GetObjectNumber()] = true;
                    // The branch is chosen from the resolved reference's kind, but the children
                    // enumerated below come from node itself.
                    if (reference.Resolve().HasSdl())
                    {
                        foreach (IStreamObject child in node.GetSdl())
                        {
                            TraverseNodes(child, ref visited);
                        }
                    }
                    else if (reference.Resolve().HasOsu() || reference.Resolve().HasAbma())
                    {
                        foreach (KeyValuePair<string, IStreamObject> entry in node.GetOsu())
                        {
                            TraverseNodes(entry.Value, ref visited);
                        }
                    }
                }
            }
            else if (node.HasSdl())
            {
                foreach (IStreamObject child in node.GetSdl())
                {
                    TraverseNodes(child, ref visited);
                }
            }
            else if (node.HasOsu() || node.HasAbma())
            {
                foreach (KeyValuePair<string, IStreamObject> entry in node.GetOsu())
                {
                    TraverseNodes(entry.Value, ref visited);
                }
            }
        }

        /// <summary>
        /// Binds the XML.
        /// </summary>
        /// <param name="xmlFile">The XML file.</param>
        /// <param name="xslFile">The XSL file.</param>
        public void BindXml(string xmlFile, string xslFile)
        {
            // Both branches write the final XML into this buffer, so the stream overload below
            // always receives a complete, rewindable document.
            MemoryStream memoryStream = new MemoryStream();

            if (xslFile != null)
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(xslFile);
                transform.Transform(xmlFile, new XsltArgumentList(), memoryStream);
            }
            else
            {
                SafeXmlDocument xmlDocument = new SafeXmlDocument();
                xmlDocument.Load(xmlFile);
                xmlDocument.Save(memoryStream);
            }


            // Writing leaves the position at the end. Without rewinding, the reader would see an
            // empty stream and bind nothing.
            memoryStream.Position = 0;
            BindXml(memoryStream);
            memoryStream.Dispose();
        }

        /// <summary>
        /// Uses fresh default reader settings. The overload below sets DtdProcessing on them before
        /// loading the XSL.
        /// </summary>
        public void BindXml(System.IO.Stream xmlStream, System.IO.Stream xslStream)
        {
            BindXml(xmlStream, xslStream, new XmlReaderSettings());
        }

        /// <summary>
        /// The caller's settings object is modified by setting DtdProcessing to Prohibit. The
        /// settings are applied only to the XSL reader; the XML input is read with XmlReader.Create
        /// defaults. With a null xslStream the XML is loaded and re-saved unchanged.
        /// </summary>
        public void BindXml(System.IO.Stream xmlStream, System.IO.Stream xslStream, System.Xml.XmlReaderSettings settings)
        {
            MemoryStream memoryStream = new MemoryStream();

            if (xslStream != null)
            {
                XslCompiledTransform transform = new XslCompiledTransform();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                transform.Load(XmlReader.Create(xslStream, settings));
                transform.Transform(XmlReader.Create(xmlStream), XmlWriter.Create(memoryStream));
            }
            else
            {
                SafeXmlDocument xmlDocument = new SafeXmlDocument();
                xmlDocument.Load(xmlStream);
                xmlDocument.Save(memoryStream);
            }


            // The buffer must be rewound after writing, for the same reason as in the file-based
            // overload.
            memoryStream.Position = 0;
            BindXml(memoryStream);
            memoryStream.Dispose();
        }

        /// <summary>
        /// Binds the XML.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void BindXml(System.IO.Stream stream)
        {

            // Page count is captured before reading, so pages added during binding are not reused
            // for later Page elements.
            int pageCount = Pages.Count;
            int pageIndex = 0;

            XmlTextReader reader = new XmlTextReader(stream);

            try
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;

                bool skipRead = false;

                // When skipRead is true the loop examines the reader's current node again without
                // calling Read, so the node where PageInfo.ReadXml stopped is not skipped.
                while (skipRead || reader.Read())
                {

                    skipRead = false;

                    if (reader.NodeType == XmlNodeType.Element)
                    {

                        string elementName = reader.Name;
                        // Elements other than PageInfo and Page, including their wrapper elements,
                        // are passed over and reading continues inside them.
                        if (elementName == "PageInfo")
                        {
                            PageInfo.ReadXml(reader);
                            skipRead = true;
                            continue;
                        }
                        else if (elementName == "Page")
                        {
                            // Pages uses 1-based indexing. Existing pages are filled in order,
                            // then new pages are appended. Example: with 2 pages and 3 Page
                            // elements, Pages[1] and Pages[2] are reused and the third element
                            // gets a page from Pages.Add().
                            Page page = pageCount > pageIndex ? Pages[pageIndex + 1] : Pages.Add();
                            pageIndex++;
                            page.ReadXml(reader);
                        }
                    }
                }


            }
            finally
            {
                // Runs on every exit path, including exceptions thrown by ReadXml.
                reader.Close();
            }
        }

        /// <summary>
        /// Gets the XMP metadata.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void GetXmpMetadata(System.IO.Stream stream)
        {

            // GetLayout returns the stream used as XMP storage. When there is none, nothing is
            // written to the target stream.
            PdfStream metadataSource = rawDocument.GetForms().GetLayout();
            if (metadataSource == null)
            {
                return;
            }

            var docStream = metadataSource.Source().GetDecodedData();

            // Copies from the start of the decoded data regardless of its current position. The
            // target stream's position is left after the written bytes.
            docStream.Seek(0, SeekOrigin.Begin);

            byte[] buffer = new byte[1024]; // 1Kb arrays
            int bytesRead = 0;

            while ((bytesRead = docStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                stream.Write(buffer, 0, bytesRead);
            }

        }

        /// <summary>
        /// Sets the XMP metadata.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void SetXmpMetadata(System.IO.Stream stream)
        {

            // A null result here means no metadata stream exists yet; one is created further down.
            PdfStream metadataStream = rawDocument.GetForms().GetLayout();

            // This dictionary is both stored with the new content and passed to the codec as its
            // parameter.
            INamedValueMap decodeParams = new DictionaryNode((DocumentContext)rawDocument.GetForms());

            decodeParams.AddChild("Adobe PDF Library 10.0.1", (IStreamObject)PdfObjectFactory.CreateName("Metadata"));
            decodeParams.AddChild("Producer", (IStreamObject)PdfObjectFactory.CreateName("DraneZo for .NET 10.4.0"));

            IStreamFilter2 filter;
            ByteCodec2 codec;

            // The new stream is wrapped in a LazyPdfObject that takes its number from the cursor's
            // GetStart with generation 0. It is registered under "Metadata" in the forms object's
            // Osu map so that later GetLayout calls find it.
            if (metadataStream == null)
            {
                metadataStream = new LayeredContent((DocumentContext)rawDocument.GetForms());

                IChannelState metadataReference = new LazyPdfObject((DocumentContext)rawDocument.GetForms(), rawDocument.GetForms().GetCursor().GetStart(), 0, (IStreamObject)metadataStream);

                rawDocument.GetForms().GetOsu().AddChild("Metadata", (IStreamObject)metadataReference);
            }

            // isValid is shared by the creator and contributor checks and is reset before each
            // one. Only the two invalid flags decide whether the call throws.
            bool isValid = false;
            bool invalidCreator = false;
            bool invalidContributor = false;

            // Malformed XML is reported as an ArgumentException. Any other exception while loading
            // or checking is swallowed here. Both flags then stay false and the content is stored unchecked.
            try
            {
                SafeXmlDocument xmlDocument = new SafeXmlDocument();

                // The loop body runs once and ends at the break. The stream must be seekable
                // because it is rewound before loading and again afterwards.
                while (true)
                {
                    stream.Seek(0, SeekOrigin.Begin);

                    xmlDocument.Load(stream);


                    XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);

                    namespaceManager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                    namespaceManager.AddNamespace("x", "adobe:ns:meta/");
                    namespaceManager.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");

                    stream.Seek(0, SeekOrigin.Begin);


                    // *** valid first attribute list creators start
                    string[] validPrefixes = new string[] { "fn", "al", "org", "tel" };

                    // Only the first rdf:li of each dc:creator and dc:contributor sequence is
                    // tested below. A document with neither sequence passes the check.
                    XmlNodeList creators = xmlDocument.SelectNodes("/x:xmpmeta/rdf:RDF/rdf:Description/dc:creator/rdf:Seq/rdf:li", namespaceManager);
                    XmlNodeList contributors = xmlDocument.SelectNodes("/x:xmpmeta/rdf:RDF/rdf:Description/dc:contributor/rdf:Seq/rdf:li", namespaceManager);

                    if (creators.Count > 0)
                    {
                        isValid = false;


                        // The prefix test uses culture-sensitive, case-sensitive StartsWith.
                        // Example: "fn Smith" matches "fn" and passes; "Smith" matches none of the
                        // four prefixes and sets invalidCreator.
                        foreach (string prefix in validPrefixes)
                        {
                            if (creators[0].InnerText.StartsWith(prefix) == true)
                            {
                                isValid = true;
                            }
                        }

                        if (isValid == false)
                        {
                            invalidCreator = true;
                        }

                    }

                    if (contributors.Count > 0)
                    {
                        isValid = false;


                        foreach (string prefix in validPrefixes)
                        {
                            if (contributors[0].InnerText.StartsWith(prefix) == true)
                            {
                                isValid = true;
                            }
                        }

                        if (isValid == false)
                        {
                            invalidContributor = true;
                        }
                    }
                    break;
                }

            }
            catch (XmlException ex)
            {
                throw new ArgumentException("XML is invalid.", ex);
            }
            catch
            {
            }


            // These throws come after the try block, so they are not swallowed by the catch-all
            // above.
            if (invalidCreator)
            {

                throw new ArgumentException("XML is invalid. metadata's creator attribute isn't valid.");
            }

            if (invalidContributor)
            {
                throw new ArgumentException("XML is invalid. metadata's contributor attribute isn't valid.");
            }


            // Rewinds the stream after validation, which read it to the end, so the full content
            // is stored.
            stream.Seek(0, SeekOrigin.Begin);
            // Only an existing metadata stream can carry a Filter. A newly created one always
            // takes the else branch and stores the bytes unencoded.
            if (((INamedValueMap)metadataStream).ContainsKey("Filter"))
            {
                filter = ResultFactory3.CreateFromDescriptor(((INamedValueMap)metadataStream)["Filter"]);
                codec = ObjectFactory8.Create(((INamedValueMap)metadataStream)["Filter"].GetYuv().ToString());
            }
            else
            {
                filter = ResultFactory3.CreateByKind(ObjectKind3.None);
                codec = null;
            }


            System.IO.Stream data = null;
            if (codec != null)
            {
                // The whole input is buffered in memory because the codec encodes a complete byte
                // array.
                MemoryStream rawData = new MemoryStream();
                // Reading data
                byte[] buffer = new byte[1024];
                long bytesRead = 0L;
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    {
                        rawData.Write(buffer, 0, (int)bytesRead);
                    }
                }

                data = new MemoryStream(codec.Encode(rawData.ToArray(), new object[] { decodeParams }));
            }
            else
            {
                // Without a codec the caller's stream is handed over directly. It is positioned at
                // the start by the earlier Seek.
                data = stream;
            }

            metadataStream.Source().SetContent(filter, decodeParams, data);

            // Sets the change flag, drops the cached metadata object and marks the forms object
            // modified, in that order. This keeps later reads and saves in step with the new
            // content.
            this.hasXmpChanges = true;
            this.documentMetadata = null;
            rawDocument.GetForms().MarkModified();
        }

        /// <summary>
        /// If this property is set to true, the pages could be unloaded, when the Document object has been disposed
        /// </summary>
        public bool EnableObjectUnload
        {
            get
            {
                // Reads and writes the Rebuilt flag of the cursor. The cast throws
                // InvalidCastException if the cursor is not an XrefTable.
                return ((XrefTable)rawDocument.GetForms().GetCursor()).IsRebuilt();
            }

            set
            {
                ((XrefTable)rawDocument.GetForms().GetCursor()).SetRebuilt(value);
            }
        }

        /// <summary>
        /// Returns the isLoadedFromStream field as the dirty flag.
        /// </summary>
        internal bool GetDirtyFlag()
        {
            return isLoadedFromStream;
        }

        /// <summary>
        /// Check document structure.
        /// </summary>
        /// <param name="doRepair">Do try document repair if true.</param>
        /// <returns>True when document is OK or has been repaired.</returns>
        public bool Check(bool doRepair)
        {
            // A new serializer is used for each call, so no check state is carried between calls.
            return new PdfXmlSerializer(this).Export(doRepair);
        }

        internal bool CheckAndWriteTo(bool doRepair, System.IO.Stream stream)
        {
            // Same as Check, but the serializer's output stream is set before Export so its result
            // is written there.
            PdfXmlSerializer checker = new PdfXmlSerializer(this);
            checker.SetOutputStream(stream);
            return checker.Export(doRepair);
        }

        /// <summary>
        /// Removes the field with the given object number from the Fields list. It also removes the
        /// field from the ordered list, where it may appear at top level or as one level of Sdl
        /// kids. The field taken from Fields is then passed to AddObject; when it is not found
        /// there, null is passed.
        /// </summary>
        internal void RemoveObjectById(int objectId)
        {
            IChannelState removedObject = null;
            IMutableNodeList fields = rawDocument.GetForms().GetFormCatalog().GetFields();
            IMutableNodeList orderedFields = rawDocument.GetForms().GetFormCatalog().GetOrderedFields();
            bool found = false;
            if (fields != null)
            {
                int fieldIndex = 0;
                foreach (IStreamObject field in fields)
                {
                    if (field.GetPdfValue().GetObjectNumber() == objectId)
                    {
                        found = true;
                        break;
                    }

                    fieldIndex++;
                }

                if (found)
                {
                    removedObject = (IChannelState)fields[fieldIndex];
                    fields.RemoveAt(fieldIndex);
                }
            }

            if (orderedFields != null)
            {
                int orderIndex = 0;
                // found is reset so a match in Fields does not cut the ordered-list search short.
                found = false;
                foreach (IStreamObject item in orderedFields)
                {
                    if (item.GetPdfValue().GetObjectNumber() == objectId)
                    {
                        // Enumeration stops right after RemoveAt, so the list is not iterated
                        // further after it changes.
                        orderedFields.RemoveAt(orderIndex);
                        break;
                    }
                    else if (item.HasSdl())
                    {
                        IMutableNodeList kids = item.GetSdl();
                        int kidIndex = 0;
                        foreach (IStreamObject kid in kids)
                        {
                            if (kid.GetPdfValue().GetObjectNumber() == objectId)
                            {
                                kids.RemoveAt(kidIndex);
                                found = true;
                                break;
                            }

                            kidIndex++;
                        }

                        if (found)
                        {
                            // After a kid is removed, the parent entry at orderIndex is also
                            // removed when it is left with no useful kids.
                            RemoveEmptyParent(orderedFields, kids, orderIndex);
                            break;
                        }
                    }

                    orderIndex++;
                }
            }

            AddObject(removedObject);
        }

        private void RemoveEmptyParent(IMutableNodeList parent, IMutableNodeList kids, int index)
        {
            // A parent counts as empty with zero kids, or with exactly one kid for which HasEpg is
            // true.
            if (kids.GetCount() == 0 || (kids.GetCount() == 1 && kids[0].HasEpg()))
            {
                parent.RemoveAt(index);
            }
        }

        private bool HasSubtype(IStreamObject node, string fontName)
        {
            // Takes the dictionary from the referenced value when node is a Wav reference,
            // otherwise from node's own Osu map. The BaseFont comparison is an exact,
            // case-sensitive string match.
            INamedValueMap dictionary = node.HasWav() ? node.GetWav().Value().GetOsu() : node.GetOsu();
            if (dictionary != null && (dictionary.ContainsKey("BaseFont") && dictionary["BaseFont"].ToString().Equals(fontName)))
            {
                return true;
            }

            return false;
        }

        internal void AddObject(IChannelState pdfObject)
        {
            // Passes the object to the cursor's Remove4, the same call TraverseNodes uses for
            // unvisited references.
            rawDocument.GetForms().GetCursor().Remove4(pdfObject);
        }

        /// <summary>
        /// Gets the tagged content.
        /// </summary>
        public DraneZo.Tagged.ITaggedContent TaggedContent
        {
            get
            {
                // Created on first access and then reused for the life of this document.
                if (taggedContent == null)
                {
                    taggedContent = new TaggedContentAdapter(this);
                }

                return taggedContent;
            }
        }

        /// <summary>
        /// Alter pages interior nodes structure. Every interior node except root node will have maximum of 10 subnodes by default. Every subnode will have maximum of 10 subnods recursively, up to the last level. You can call this method on loaded annd modified document. If you call this method without any document changes, then the document won't be modified.
        /// </summary>
        /// <param name="nodesNumInSubtrees">Max nodes number in sub trees, minimum value is 2, maximum value is 255</param>
        public void PageNodesToBalancedTree(byte nodesNumInSubtrees = 10)
        {
            // nodesNumInSubtrees goes unchanged to PdfPageAnnotator, which does the restructuring.
            new PdfPageAnnotator().AddPageAnnotations(nodesNumInSubtrees, this);
        }

        /// <summary>
        /// Merges the additional documents into the current document
        /// </summary>
        /// <param name="documents">Additional documents</param>
        public void Merge(MergeOptions mergeOptions, params Document[] documents)
        {
            // Null entries are skipped. Sources are not disposed here; after their pages are
            // appended and their memory is freed, the caller still owns and must dispose them.
            foreach (var currentDocument in documents)
            {
                if (currentDocument != null)
                {
                    this.Pages.Add(currentDocument.Pages);
                    currentDocument.Pages.FreeMemory();
                    currentDocument.FreeMemory();
                    currentDocument.rawDocument.GetForms().GetCursor().ReleaseCache();

                    // When CommonHelpers reports memory above the passed threshold, the shared
                    // resource registry is cleared and a full collection is forced between
                    // sources.
                    if (CommonHelpers.IsMemoryAboveThreshold(2000000000))
                    {
                        ResourceRegistry.GetShared().Clear();
                        CommonHelpers.ForceFullCollection();
                    }
                }
            }

            // The page tree is balanced once, after all sources have been appended.
            if (mergeOptions.IsNeedPageTreeBalance)
            {
                this.PageNodesToBalancedTree(mergeOptions.MaximumNodesInLevel);
            }
        }

        /// <summary>
        /// Merges the specified files.
        /// </summary>
        /// <param name="mergeOptions">Merge options</param>
        /// <param name="files">The files.</param>
        public void Merge(MergeOptions mergeOptions, params string[] files)
        {
            foreach (var fileName in files)
            {
                // Each file is opened in turn and disposed in the finally block, even if appending
                // its pages throws.
                var currentDocument = new Document(fileName);
                try
                {
                    this.Pages.Add(currentDocument.Pages);
                    currentDocument.Pages.FreeMemory();
                    currentDocument.rawDocument.GetForms().GetCursor().ReleaseCache();
                    currentDocument.FreeMemory();

                    if (CommonHelpers.IsMemoryAboveThreshold(2000000000))
                    {
                        ResourceRegistry.GetShared().Clear();
                        CommonHelpers.ForceFullCollection();
                    }
                }
                finally
                {
                    currentDocument.Dispose();
                }
            }

            if (mergeOptions.IsNeedPageTreeBalance)
            {
                this.PageNodesToBalancedTree(mergeOptions.MaximumNodesInLevel);
            }
        }

        /// <summary>
        /// Merges the additional documents into the current document
        /// </summary>
        /// <param name="documents">Additional documents</param>
        public void Merge(params Document[] documents)
        {
            this.Merge(new MergeOptions(), documents);
        }

        /// <summary>
        /// Merges the specified files.
        /// </summary>
        /// <param name="files">The files.</param>
        public void Merge(params string[] files)
        {
            this.Merge(new MergeOptions(), files);
        }

        /// <summary>
        /// Creates a new document as a merge of older ones
        /// </summary>
        /// <param name="files">Source files</param>
        /// <returns>The merged document</returns>
        public static Document MergeDocuments(MergeOptions mergeOptions, params string[] files)
        {
            // One random temporary file is shared by every flush in this call. It is created only
            // when the disk buffer actually flushes.
            string tempFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            FileStream targetStream = null;
            // Create an empty PDF document
            var resultDoc = new Document();

            var concatenationPacketSize = mergeOptions.ConcatenationPacketSize;

            Document currentDocument;

            // Merge the source files
            foreach (var currentFile in files)
            {
                // Open a source file
                currentDocument = new Document(currentFile);

                try
                {
                    // Each source gets a new deep-copying cloner bound to the result's forms
                    // object, so cloned pages belong to the result and not to the source.
                    var pageMergeInfo = new GraphCloner(resultDoc.rawDocument.GetForms());

                    pageMergeInfo.SetDeepCopy(true);

                    resultDoc.Pages.AddCloned(currentDocument.Pages, pageMergeInfo);

                    currentDocument.Pages.FreeMemory();
                    currentDocument.rawDocument.GetForms().GetCursor().ReleaseCache();
                    currentDocument.FreeMemory();
                }
                finally
                {
                    currentDocument.Dispose();
                }

                // The counter is decremented before the test, so a flush happens after every
                // ConcatenationPacketSize sources. Example: with size 3 and 7 files, flushes
                // follow files 3 and 6, and file 7 stays in memory. A size of 0 or less flushes
                // after every file.
                concatenationPacketSize--;

                if (mergeOptions.UseDiskBuffer && concatenationPacketSize <= 0)
                {
                    FlushToDisk(ref resultDoc, ref targetStream, tempFileName);
                    concatenationPacketSize = mergeOptions.ConcatenationPacketSize;
                }

                // Memory-triggered collection runs only when the disk buffer is off; otherwise
                // each flush does its own cleanup.
                if (!mergeOptions.UseDiskBuffer && CommonHelpers.IsMemoryAboveThreshold(2000000000))
                {
                    ResourceRegistry.GetShared().Clear();
                    CommonHelpers.ForceFullCollection();
                }
            }

            if (mergeOptions.IsNeedPageTreeBalance)
            {
                resultDoc.PageNodesToBalancedTree(mergeOptions.MaximumNodesInLevel);
            }

            // With the disk buffer on, the returned document may be reading from the temporary
            // file through an open FileStream.
            return resultDoc;
        }

        /// <summary>
        /// Merges current document with documents list and remove documents from memory. It reduces memory consumption.
        /// </summary>
        /// <param name="mergeOptions">Merge options</param>
        /// <param name="files">The files.</param>
        /// <returns>The merged document.</returns>
        public static Document MergeDocuments(MergeOptions mergeOptions, params Document[] files)
        {
            // Uses the same packet and flush scheme as the file-based overload, but it consumes
            // the caller's documents.
            string tempFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Document resultDoc = new Document();
            Document currentDocument = null;
            int concatenationPacketSize = mergeOptions.ConcatenationPacketSize;

            FileStream targetStream = null;

            for (int index = 0; index < files.Length; index++)
            {
                // A null element throws NullReferenceException when its Pages is read.
                currentDocument = files[index];

                var pageMergeInfo = new GraphCloner(resultDoc.rawDocument.GetForms());

                pageMergeInfo.SetDeepCopy(true);

                resultDoc.Pages.AddCloned(currentDocument.Pages, pageMergeInfo);

                currentDocument.Pages.FreeMemory();
                currentDocument.rawDocument.GetForms().GetCursor().ReleaseCache();
                currentDocument.FreeMemory();


                // dispose Document
                files[index] = null;
                // The caller's array slot is cleared and the source is disposed. After this method
                // returns, the passed documents can no longer be used.
                currentDocument.Dispose();

                concatenationPacketSize--;

                // if we use disk buffer and time to write concatenated part is coming
                if (mergeOptions.UseDiskBuffer && concatenationPacketSize <= 0)
                {
                    FlushToDisk(ref resultDoc, ref targetStream, tempFileName);
                    concatenationPacketSize = mergeOptions.ConcatenationPacketSize;
                }

                if (!mergeOptions.UseDiskBuffer && CommonHelpers.IsMemoryAboveThreshold(2000000000))
                {
                    ResourceRegistry.GetShared().Clear();
                    CommonHelpers.ForceFullCollection();
                }
            }

            if (mergeOptions.IsNeedPageTreeBalance)
            {
                resultDoc.PageNodesToBalancedTree(mergeOptions.MaximumNodesInLevel);
            }

            return resultDoc;
        }

        /// <summary>
        /// Saves the partial result, releases it, and replaces both ref arguments with a document
        /// reopened from the temporary file. Later clones therefore go into a file-backed document.
        /// The first call saves to tempFileName; later calls save the document back to the stream
        /// it was opened from.
        /// </summary>
        private static void FlushToDisk(ref Document concatPart, ref FileStream targetStream, string tempFileName)
        {
            if (targetStream == null)
            {
                concatPart.Save(tempFileName);
            }
            else
            {
                concatPart.Save();
            }

            concatPart.Pages.FreeMemory();
            concatPart.rawDocument.GetForms().GetCursor().ReleaseCache();
            concatPart.FreeMemory();
            // The document is disposed before its backing stream is closed, and it is saved before
            // either happens.
            concatPart.Dispose();

            if (targetStream != null)
            {
                targetStream.Close();
            }

            targetStream = null;
            concatPart = null;

            ResourceRegistry.GetShared().Clear();
            CommonHelpers.CollectIfAboveThreshold(2000000000);

            // The file is opened ReadWrite so the next flush's parameterless Save can write back
            // to it.
            targetStream = new FileStream(tempFileName, FileMode.Open, FileAccess.ReadWrite);
            concatPart = new Document(targetStream);
        }

        /// <summary>
        /// Creates a new document as a merge of older ones
        /// </summary>
        /// <param name="files">Source files</param>
        /// <returns>The merged document</returns>
        public static Document MergeDocuments(params string[] files)
        {
            MergeOptions mergeOptions = new MergeOptions();
            return MergeDocuments(mergeOptions, files);
        }

        /// <summary>
        /// Merges the concatenation part with the current document. It reduces memory consumption alot. 
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns>The merged document.</returns>
        public static Document MergeDocuments(params Document[] documents)
        {
            MergeOptions mergeOptions = new MergeOptions();
            return MergeDocuments(mergeOptions, documents);
        }


        /// <summary>
        /// Gets or sets the memory size limit for documents loading from <see cref="System.IO.Stream"/>.
        /// </summary>
        public static int FileSizeLimitToMemoryLoading
        {
            get
            {
                // Reads the threshold of the shared MemoryLimit instance. Setting it affects every
                // document that loads afterwards, not just this one.
                return MemoryLimit.GetInstance().GetThreshold();
            }

            set
            {
                MemoryLimit.GetInstance().SetThreshold(value);
            }
        }
        #region properties

        /// <summary>
        /// Gets or sets a value indicating whether [enable logging of notifications received from IO subsystem].
        /// </summary>
        /// <value><c>true</c> if [enable logging of notifications received from IO subsystem]; otherwise, <c>false</c>.</value>
        public bool EnableNotificationLogging
        {
            get
            {
                return notificationLogging;
            }

            set
            {
                notificationLogging = value;
            }
        }
        #endregion

        #region methods
        #region public

        /// <summary>
        /// Sets the default file size limit to memory loading
        /// </summary>
        public static void SetDefaultFileSizeLimitToMemoryLoading()
        {
            // Resets the shared threshold to the library's default value.
            MemoryLimit.GetInstance().SetThreshold(210);
        }

        /// <summary>
        /// Determines whether this document has incremental update.
        /// </summary>
        /// <returns><c>true</c> if this document has incremental update; otherwise, <c>false</c>.</returns>
        public bool HasIncrementalUpdate()
        {
            // Encrypted documents return false without any section being inspected.
            if (this.rawDocument.IsEncrypted())
                return false;

            int updateCount = 0;

            foreach (IStreamSurface section in this.rawDocument.GetAnnotations().GetReader().GetSections())
            {
                // Only sections whose Slice has an Osu map without an "XRefStm" key are counted.
                // Example: a base section plus one such update gives a count of 2 and returns
                // true; a single counted section returns false.
                if (section.Slice() != null && section.Slice().HasOsu() && !section.Slice().GetOsu().ContainsKey("XRefStm"))
                {
                    updateCount++;

                    // Returns as soon as a second section is counted, without scanning the rest.
                    if (updateCount > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        internal Action GetChangeCallback()
        {

            // Returns the callback set by SetChangeCallback, or null if none was set.
            return changeCallback;
        }

        internal void SetChangeCallback(Action callback)
        {

            this.changeCallback = callback;
        }
        #endregion


        #region Save 


        /// <summary>
        /// Save document to a file asynchronously and returns task/awaitable.
        /// </summary>
        /// <param name="resultFileName">Result file name.</param>
        /// <param name="saveOptions">PDF save options.</param>
        /// <param name="cancellationToken">Task cancellation token.</param>
        /// <returns>An awaitable task.</returns>
        public async Task SaveAsync(string resultFileName, SaveOptions saveOptions, CancellationToken cancellationToken = default)
        {

            // Throws if the document is disposed. Paragraphs are processed before either save path
            // runs.
            this.ThrowIfDisposed();
            this.ProcessParagraphs();

            if (!this.SupportsDirectStream(saveOptions))
            {
                // This path is synchronous and does not observe the cancellation token, so the
                // returned task completes without awaiting anything.
                this.SaveWithFormatExporter(resultFileName, saveOptions);
            }
            else
            {
                // Creates or overwrites the file. The using block closes it only after the awaited
                // stream save finishes, and ConfigureAwait(false) keeps the continuation off the
                // captured context.
                using (FileStream fileStream = new FileStream(resultFileName, FileMode.Create))
                    await ((DraneZo.Document)this).SaveAsync((Stream)fileStream, saveOptions, cancellationToken).ConfigureAwait(false);
            }
        }
        #endregion
        #endregion
    }
}
