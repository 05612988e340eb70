/*
 * Builds an Input XML document from a message's metadata, its attached root XML and its imported
 * files, runs the destination folder's XSLT stylesheet over it, and copies batch settings and
 * batch-level fields from the result back onto the message. Execute drives the sequence.
 * PerformXsltTransformation assembles the input with AddMsgHeaderXml, AddRootXml and AddFileNames,
 * stores it on the message, transforms it and calls GetBatchParameters. Only after that step
 * succeeds does Execute read batch fields and expected totals from the output. The config's
 * XmlMappingMode decides the output layout in GetBatchParameters and how field names and values
 * are read, and transformation failures come back as a numeric code that Execute hands to
 * OnMessageError.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.IO;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands;
using Properties = Galtarix.PRINOLOR.ImportConnector.Properties;

using ErrorCode = Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands.ErrorCode;
using Galtarix.Common.DORVOLINLog;

#endregion

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
    /// <summary>
    /// Holds one message and its destination config for a single Execute call; the config's
    /// FolderID and XmlMappingMode steer every step below.
    /// </summary>
    class MapFields2XmlCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
    {
        #region Member variables ...
        private Config.DestinationConfig _config = null;
        private Message _message = null;
        private Logger _logger = Logger.GetLoggerInstance(typeof(MapFields2XmlCommand));
        #endregion

        public MapFields2XmlCommand(Config.DestinationConfig config, Message msg)
        {
            _config = config;
            _message = msg;
        }

        #region IGaltarixCaptureCommand Members

        /// <summary>
        /// Returns true only when PerformXsltTransformation reports ErrorCode.NoError. On any other
        /// code the message is marked through OnMessageError, the resolved code is logged, and no
        /// batch fields are extracted.
        /// </summary>
        public bool Execute()
        {
            // Xml import error indicator set -> skip mapping
            if (_message.ConfirmStatus == eMessageStatus.statXmlImportError)
                return false;

            int nMapResult = PerformXsltTransformation(_message, _config);
            if (nMapResult != ErrorCode.NoError)
            {
                OnMessageError(_message, nMapResult);
                _logger.Error(string.Format("Xml mapping error '{0}'", ResolveErrorCode(nMapResult, null)));
            }
            else
            {
                // PerformXsltTransformation sets OutputMappedXml only when it produces an output;
                // in mode None it leaves the property as it was, so extraction runs only when an
                // output document exists.
                if (_message.OutputMappedXml != null)
                {
                    ExtractBatchGlobalFields("//BatchFields/*", _message.MappedBatchFields);
                    // Simple mode names the expected-totals container ExpectedBatchTotalFields and
                    // the other modes name it ExpectedBatchTotals; batch fields use the same path
                    // in all modes.
                    string sExpectedBatchTotalsXPath = (_config.XmlMappingMode == eXmlMappingMode.Simple) ?
                                                            "//ExpectedBatchTotalFields/*" :
                                                            "//ExpectedBatchTotals/*";
                    ExtractBatchGlobalFields(sExpectedBatchTotalsXPath, _message.MappedExpectedTotalFields);
                }
            }

            if (nMapResult != ErrorCode.NoError)
                return false;

            return true;
        }

        #endregion

        #region Member functions ...

        /// <summary>
        /// Copies every element that the XPath expression matches in OutputMappedXml into the
        /// dictionary. Does nothing when the dictionary is null, and needs OutputMappedXml to be
        /// set.
        /// </summary>
        private void ExtractBatchGlobalFields(string sXPathExpr,
                                              IDictionary<string, string> fieldsDictionary)
        {
            if (fieldsDictionary != null)
            {
                //-> Xml Structures:
                //       Simple:  <BatchFields><Field Name="FieldX">ValueX</Field></BatchFields>
                //       Generic: <BatchFields><Field Name="FieldX" Value="ValueX" /></BatchFields>
                System.Xml.XmlNodeList matchingNodes = _message.OutputMappedXml.SelectNodes(sXPathExpr);

                foreach (System.Xml.XmlNode node in matchingNodes)
                {
                    string fieldName = string.Empty;
                    string fieldValue = string.Empty;

                    // In Simple mode the element's own name is the field name and its text is the
                    // value; otherwise the Name and Value attributes are read, and a missing
                    // attribute yields an empty string.
                    if (_config.XmlMappingMode == eXmlMappingMode.Simple)
                    {
                        fieldName = node.Name;
                        fieldValue = node.InnerText;
                    }
                    else
                    {
                        fieldName = GetNameValueAttributes(node, "Name");
                        fieldValue = GetNameValueAttributes(node, "Value");
                    }

                    // Nodes without a name are dropped. A repeated name keeps the last value:
                    // <Total>5</Total> followed by <Total>7</Total> leaves Total = 7 and logs the
                    // overwritten 5.
                    if (!string.IsNullOrEmpty(fieldName))
                    {
                        if (!fieldsDictionary.ContainsKey(fieldName))
                            fieldsDictionary.Add(fieldName, fieldValue);
                        else
                        {
                            _logger.Error(
                                string.Format("Two different values are mapped to the same batch field {0}, first value {1} gets overwritten",
                                    fieldName, fieldsDictionary[fieldName]));
                            fieldsDictionary.Remove(fieldName);
                            fieldsDictionary.Add(fieldName, fieldValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns ErrorCode.NoError or a numeric code. Any exception raised inside the try block
        /// below, including from GetBatchParameters, is caught and turned into 109.
        /// </summary>
        private int PerformXsltTransformation(Message msg, Config.DestinationConfig destConfig)
        {
            bool isImportSessionMapping = false;
            XmlDocument doc = new XmlDocument();

            // Without a FolderID there is no mapping folder to look in, so 111 is returned before
            // anything is built.
            if (string.IsNullOrEmpty(destConfig.FolderID))
                return 111;

            string sMappingPath = System.IO.Path.Combine(Config.Brand.BrandProviderRegistry.Instance().GetSchemasPath(), destConfig.FolderID);
            string xmlSampleFile = System.IO.Path.Combine(sMappingPath, InputSchema.XmlSampleName);
            // The setting opens the choice between the fixed mapping namespace and the config's
            // own XmlTypeNamespace. In Simple and Generic mode, when a sample XML is present,
            // GetRootElement receives the flag by ref and can change it before the choice is made.
            bool useXmlDefaultNamespace = Properties.Settings.Default.Galtarix_CalreMex_XmlMapping_Version_;

            if (destConfig.XmlMappingMode == eXmlMappingMode.Simple ||
                destConfig.XmlMappingMode == eXmlMappingMode.Generic)
            {
                if (System.IO.File.Exists(xmlSampleFile))
                {
                    if (useXmlDefaultNamespace)
                        XmlTypes.GetRootElement(xmlSampleFile, ref useXmlDefaultNamespace);
                }
            }

            string sXmlmapingNs = (useXmlDefaultNamespace ? InputSchema.XmlMappingNameSpace :
                                                            destConfig.XmlTypeNamespace);

            string sMappingFile = System.IO.Path.Combine(sMappingPath, InputSchema.MappingXsltName);

            // A missing mapping folder is an error only when mapping is on; in mode None the input
            // document is still built.
            if (!Directory.Exists(sMappingPath))
                if (destConfig.XmlMappingMode != eXmlMappingMode.None)
                    return 111;

            // wrap and prepare a valid input.xml for Xslt transformation
            try
            {
                // Children are appended in this order when present: MessageHeader, then RootXml if
                // the config names a root element, then Pages. The stylesheet sees them in that
                // order.
                XmlElement root = doc.CreateElement("Input", sXmlmapingNs);
                AddMsgHeaderXml(root, msg, sXmlmapingNs);
                if (!string.IsNullOrEmpty(_config.XmlTypeRootElement))
                {
                    AddRootXml(root, msg, sXmlmapingNs);
                }
                AddFileNames(root, msg, sXmlmapingNs);

                doc.AppendChild(root);
                // The input document is stored on the message before any transformation, so it is
                // kept even when a later step returns an error.
                msg.InputXml = doc;                // used elsewhere

                if (_logger.IsDebugEnabled)
                {
                    Config.Logging.LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Dumping the generated input.xml ...");
                    Serializer serializer = new Serializer();
                    string sInput = serializer.Serialize(doc, typeof(XmlNode));
                    _logger.Debug(sInput);
                }


                // check for compatibility with version 3 input
                if (_config.XmlMappingMode == eXmlMappingMode.Generic ||
                    _config.XmlMappingMode == eXmlMappingMode.Generic)
                {
                    // handle <ImportSession> snippet -> for version 3.0
                    if (msg.XmlRootElement == "ImportSession")
                    {
                        // Only Generic mode with an ImportSession root takes this path, and the
                        // no-stylesheet fallback below depends on the flag set here.
                        isImportSessionMapping = true;
                        // check for multiple batches
                        XmlNodeList batches = doc.SelectNodes("//Batches/Batch");
                        // More than one Batch under Batches stops the message with 108 before any
                        // transformation; zero or one batch passes.
                        if (batches != null & batches.Count > 1)
                        {
                            _logger.Error(string.Format("Import session contains {0} batches which is not supported (maximum 1 batch per Xml file allowed)", batches.Count));
                            return 108;
                        }
                    }
                }


                // With mapping on there are three outcomes. A stylesheet is applied when one is
                // present; without one, an ImportSession input with a configured root element has
                // its single Batch copied into OutputMappedXml; otherwise 122 or 110 is returned.
                if (destConfig.XmlMappingMode != eXmlMappingMode.None)
                {
                    if (File.Exists(sMappingFile))
                    {
                        // The stylesheet is read whole and the file is closed before the
                        // transformation runs.
                        string XsltSheet = File.ReadAllText(sMappingFile);
                        // The transformed document replaces OutputMappedXml, and batch parameters
                        // are then read from this new output.
                        msg.OutputMappedXml = XsltNodeTransformToXmlDocument(doc, XsltSheet);
                        GetBatchParameters(msg);

                        if (_logger.IsDebugEnabled)
                        {
                            Config.Logging.LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Dumping the generated output.xml ...");
                            Serializer serializer = new Serializer();
                            string sOutput = serializer.Serialize(msg.OutputMappedXml, typeof(XmlNode));
                            _logger.Debug(sOutput);
                        }
                    }
                    else if (isImportSessionMapping && !string.IsNullOrEmpty(destConfig.XmlTypeRootElement))
                    {
                        XmlNode batchNode = doc.SelectSingleNode("//ImportSession/Batches/Batch");
                        if (batchNode != null)
                        {
                            // The Batch node belongs to the input document, so it must be imported
                            // into OutputMappedXml before it can be appended there.
                            XmlNode newNode = msg.OutputMappedXml.ImportNode(batchNode, true);
                            msg.OutputMappedXml.AppendChild(newNode);
                            GetBatchParameters(msg);
                        }
                        else
                        {
                            _logger.Error(string.Format("Received <ImportSession> element corrupted (no batch element available)"));
                            return 121;
                        }
                    }
                    else if (isImportSessionMapping && string.IsNullOrEmpty(destConfig.XmlTypeRootElement))
                    {
                        _logger.Error(string.Format("Xslt stylesheet and XmlType missing for <ImportSession> input, but Xml Mapping activated"));
                        return 122;
                    }
                    else
                    {
                        _logger.Error(string.Format("Xslt stylesheet missing (deactivate Xml mapping or create the mapping stelesheet)"));
                        return 110;
                    }
                }
                else
                {
                    // Mode None skips the transformation but still fills batch class and priority
                    // from the config.
                    GetBatchParameters(msg);
                    return ErrorCode.NoError;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error performing Xslt transformation for Xml mapping:", e);
                return 109;
            }

            return ErrorCode.NoError;
        }

        /// <summary>
        /// Sets config values first: BatchClassName always, and BatchPriority only if the message
        /// has none. In Generic mode, attributes on the output's batch element can then override
        /// them.
        /// </summary>
        private void GetBatchParameters(Message msg)
        {
            XmlNode node = msg.OutputMappedXml;
            msg.BatchClassName = _config.BatchClass;
            if (!msg.IsBatchPrioritySet())
                msg.BatchPriority = _config.BatchPriority;
            if (_config.XmlMappingMode == eXmlMappingMode.Generic ||
                _config.XmlMappingMode == eXmlMappingMode.Generic)
            {
                XmlNode batch = node.SelectSingleNode(Batch2Schema.GENERIC_SCHEMA_ROOT_ELEMENT);
                // When nothing is found at Batch2Schema.GENERIC_SCHEMA_ROOT_ELEMENT, the message
                // keeps the config values set above.
                if (batch != null)
                {
                    XmlAttribute batchClassName = batch.Attributes["BatchClassName"];
                    if (batchClassName != null)
                    {
                        // reset mapped batch class only with a non-empty value
                        if (!string.IsNullOrEmpty(batchClassName.InnerText))
                            msg.BatchClassName = batchClassName.InnerText;
                    }
                    // Name and Description are copied even when empty, unlike BatchClassName,
                    // which keeps the config value when its attribute is empty.
                    XmlAttribute attrName = batch.Attributes["Name"];
                    if (attrName != null)
                        msg.BatchName = attrName.InnerText;
                    XmlAttribute description = batch.Attributes["Description"];
                    if (description != null)
                        msg.BatchDescription = description.InnerText;
                    XmlAttribute priority = batch.Attributes["Priority"];
                    if (priority != null)
                    {
                        if (!string.IsNullOrEmpty(priority.InnerText))
                        {
                            // int.Parse throws on text such as "high". That exception reaches the
                            // catch in PerformXsltTransformation, which returns 109.
                            if (!msg.IsBatchPrioritySet())
                                msg.BatchPriority = int.Parse(priority.InnerText);
                        }
                    }

                    XmlAttribute autofields = batch.Attributes["EnableAutomaticSeparationAndFormID"];
                    // The flag is reset first, so only "1" or "true" in any letter case turns it
                    // on: "True" gives true, while "yes" or a missing attribute gives false.
                    msg.BatchEnableAutomaticSeparationAndFormID = false;
                    if (autofields != null)
                    {
                        if (!string.IsNullOrEmpty(autofields.InnerText))
                        {
                            if (autofields.InnerText == "1" ||
                                autofields.InnerText.ToLower() == "true")
                            {
                                msg.BatchEnableAutomaticSeparationAndFormID = true;
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Adds a MessageHeader element with one child for each element declared in the
        /// MessageEntryType complex type of the brand's metadata schema whose name is a key in
        /// msg.Fields, in schema order. Fields not declared there are left out, and if the type is
        /// absent no MessageHeader is added.
        /// </summary>
        private void AddMsgHeaderXml(XmlNode inputXml, Message msg, string sXmlmapingNs)
        {
            string sMsgHeaderRootNodeName = InputSchema.MsgHeaderSchemaName;

            System.Xml.Schema.XmlSchemaObjectEnumerator enm =
                Config.Brand.BrandProviderRegistry.Instance().MESSAGE_METADATA_SCHEMA.Items.GetEnumerator();
            System.Xml.Schema.XmlSchemaSequence metaDataSeq = null;

            while (enm.MoveNext())
            {
                if (enm.Current.GetType() == typeof(System.Xml.Schema.XmlSchemaComplexType))
                {
                    System.Xml.Schema.XmlSchemaComplexType ct = (System.Xml.Schema.XmlSchemaComplexType)enm.Current;
                    if (ct.Name == "MessageEntryType")
                    {
                        // The cast requires MessageEntryType's particle to be a sequence; any
                        // other particle throws, and the caller's catch turns that into 109.
                        metaDataSeq = (System.Xml.Schema.XmlSchemaSequence)ct.Particle;
                        break;
                    }
                }
            }

            if (metaDataSeq != null)
            {
                XmlElement metadataRoot = inputXml.OwnerDocument.CreateElement("MessageHeader", sXmlmapingNs);
                foreach (System.Xml.Schema.XmlSchemaObject item in metaDataSeq.Items)
                {
                    if (item.GetType() == typeof(System.Xml.Schema.XmlSchemaElement))
                    {
                        System.Xml.Schema.XmlSchemaElement element = (System.Xml.Schema.XmlSchemaElement)item;

                        if (msg.Fields.ContainsKey(element.Name))
                        {
                            string strValue = msg.Fields[element.Name];
                            XmlElement n = inputXml.OwnerDocument.CreateElement(element.Name, sXmlmapingNs);
                            n.InnerText = strValue;
                            metadataRoot.AppendChild(n);
                        }
                    }
                }

                inputXml.AppendChild(metadataRoot);
            }
        }

        /// <summary>
        /// Wraps the root XML of the single attachment that carries one in a RootXml element. With
        /// two or more such attachments the count is logged and nothing is added, and with none
        /// nothing is added. The return value tells whether RootXml was appended.
        /// </summary>
        private bool AddRootXml(XmlNode inputXml, Message msg, string sXmlmapingNs)
        {
            bool isImportSessionMapping = false;

            List<Attachment> lstXmlRootElems = msg.BodyAttachments.FindAll(att => att.rootXml != null);

            if (lstXmlRootElems.Count > 1)
            {
                //We can not have more than one root element (RootElement12345 or ImportSession) on input.xml
                _logger.Error(string.Format("More than one {0} rootXml attachments in one message.", lstXmlRootElems.Count));
                return false;
            }

            if (lstXmlRootElems.Count == 1)
            {
                //Note, we take only LastChild of the attached root xml
                XmlNode node = inputXml.OwnerDocument.ImportNode(lstXmlRootElems[0].rootXml.LastChild, true);
                string sNodeName = node.Name;
                // The imported node is a deep copy owned by the input document, which is required
                // before it can be placed under RootXml.
                XmlElement dest = inputXml.OwnerDocument.CreateElement("RootXml", sXmlmapingNs);
                dest.AppendChild(node);
                inputXml.AppendChild(dest);

                isImportSessionMapping = true;
            }
            return isImportSessionMapping;
        }

        /// <summary>
        /// Adds a Pages element with one Page per imported attachment, carrying its original file
        /// name, content type and content disposition as attributes. Given attachments A, a deleted
        /// B and C, Pages gets two Page elements, for A and then C.
        /// </summary>
        private void AddFileNames(XmlNode inputXml, Message msg, string sXmlmapingNs)
        {
            XmlElement pagesRoot = inputXml.OwnerDocument.CreateElement("Pages", sXmlmapingNs);

            List<string> prinolorFileNames = new List<string>();
            List<string> prinolorFileTypes = new List<string>();
            List<string> prinolorContentDispositions = new List<string>();

            GetFileNames(msg, ref prinolorFileNames, ref prinolorFileTypes, ref prinolorContentDispositions);

            // page element names
            int nCount = 0;
            foreach (string strFileName in prinolorFileNames)
            {
                XmlElement pageRoot;

                pageRoot = inputXml.OwnerDocument.CreateElement("Page", sXmlmapingNs);
                //-> page element -> name attribute
                XmlAttribute fileName = inputXml.OwnerDocument.CreateAttribute("ImportFileName");
                fileName.InnerText = strFileName;
                pageRoot.SetAttributeNode(fileName);
                //
                string fileContentType = prinolorFileTypes[nCount];
                XmlAttribute contentType = inputXml.OwnerDocument.CreateAttribute("FileType");
                contentType.InnerText = fileContentType;
                pageRoot.SetAttributeNode(contentType);
                // GetFileNames fills the three lists in step, so the same nCount picks matching
                // entries; it advances only after both lists have been read at that index.
                string contentObj = prinolorContentDispositions[nCount++];
                XmlAttribute contentDisposition = inputXml.OwnerDocument.CreateAttribute("ContentDisposition");
                contentDisposition.InnerText = contentObj;
                pageRoot.SetAttributeNode(contentDisposition);

                pagesRoot.AppendChild(pageRoot);
            }

            inputXml.AppendChild(pagesRoot);
        }

        /// <summary>
        /// Selects attachments marked for import that either have no page info or a page not marked
        /// deleted, and appends each one's type, file name and disposition to the lists in
        /// attachment order.
        /// </summary>
        private void GetFileNames(Message msg, ref List<string> PRINOLORFileNames, ref List<string> PRINOLORFileTypes, ref List<string> ContentDispositions)
        {
            List<string> relativeFilePath = new List<string>();

            //retrieve file name and store it in collection
            // -> for now all body types as aggregation ...
            foreach (Attachment att in msg.BodyAttachments)
            {
                if (att.pageInfo == null ||
                    !att.pageInfo.IsDeleted)
                {
                    if (att.DoImport)
                    {
                        PRINOLORFileTypes.Add(att.ContentType);
                        PRINOLORFileNames.Add(att.OriginalFileName);
                        ContentDispositions.Add(att.ContentDisposition);
                        relativeFilePath.Add(att.HierarchicalPosition);
                    }
                }
            }
        }

        #region Xslt IO helpers ...

        /// <summary>
        /// Compiles the stylesheet from the string, runs it on the node with no parameters and
        /// loads the result as a new document. Output that is not well-formed XML with one root
        /// element makes Load throw.
        /// </summary>
        private XmlDocument XsltNodeTransformToXmlDocument(XmlNode node, string sXslt)
        {
            XmlDocument outputDoc = new XmlDocument();

            XsltArgumentList inArgs = new XsltArgumentList();
            XslCompiledTransform transform = new XslCompiledTransform();

            transform.Load(XmlReader.Create(new StringReader(sXslt)));

            MemoryStream ms = new MemoryStream();
            transform.Transform(node.CreateNavigator(), inArgs, ms);

            // The stream must be rewound after writing; otherwise Load reads from its end and
            // finds no content.
            ms.Seek(0, SeekOrigin.Begin);
            outputDoc.Load(ms);

            return outputDoc;
        }

        /// <summary>
        /// Returns the named attribute's text, or an empty string when the node has no such
        /// attribute, which makes ExtractBatchGlobalFields drop a nameless entry.
        /// </summary>
        private string GetNameValueAttributes(System.Xml.XmlNode Node, string sName)
        {
            string sValue = string.Empty;
            System.Xml.XmlAttribute attribute = Node.Attributes[sName];
            if (attribute != null)
            {
                sValue = attribute.InnerText;
            }
            return sValue;
        }

        #endregion

        #endregion
    }
}
