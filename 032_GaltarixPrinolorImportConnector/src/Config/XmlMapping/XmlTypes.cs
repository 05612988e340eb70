/*
 * Keeps an in-memory catalogue of XML types, each stored on disk as a numbered subfolder under a
 * root path supplied by the brand registry. Each folder holds a schema, a sample document and, for
 * EDI types, a Mapping.exe. Load rebuilds the list by scanning those folders. AddXmlType takes
 * files from dialogs or from paths, copies the schema set and sample into the folder, rewrites the
 * sample's schema location and validates it. The pair of schema target namespace and sample root
 * element is the catalogue key: Add replaces any item with the same pair.
 */
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping
{
    public class XmlTypes
    {
        /// <summary>
        /// Static logger shared by every instance, used by GetMaxXmlTypeId.
        /// </summary>
        private static Logger _logger = Logger.GetLoggerInstance(typeof(XmlTypes));

        private const string XMLTYPES_FOLDER_NAME = "XmlTypes";
        /// <summary>
        /// Fixed names that every type added through AddXmlType is stored under, whatever the
        /// source files were called.
        /// </summary>
        private const string XMLTYPES_SCHEMA_FILENAME = "schema.xsd";
        private const string XMLTYPES_SAMPLE_FILENAME = "sample.xml";

        /// <summary>
        /// Set once in the constructor; every type folder path is built by combining it with a
        /// zero-padded ID.
        /// </summary>
        readonly private string _xmlTypesPath;
        public string XmlTypesPath
        {
            get
            {
                return this._xmlTypesPath;
            }
        }

        /// <summary>
        /// Holds at most one item per namespace and root element pair, because all additions go
        /// through Add.
        /// </summary>
        private List<XmlTypeItem> _xmlTypes = new List<XmlTypeItem>();
        /// <summary>
        /// One catalogue entry; _id is also the number that names the type's subfolder.
        /// </summary>
        public class XmlTypeItem
        {
            /// <summary>
            /// Internal and without a property, so the ID can only be set through the constructor
            /// and read inside this assembly.
            /// </summary>
            internal int _id;
            private bool _isEdiType;
            private string _schemaFileName;
            private string _path;
            private string _xmlDataFileName;
            private string _nameSpace;
            private string _prefix;
            private string _rootElement;

            public XmlTypeItem(int id, string schemaFileName, string xmlDataFileName, string nameSpace, string prefix, string rootElement, string path, bool isEdiType)
            {
                _id = id;
                _schemaFileName = schemaFileName;
                _xmlDataFileName = xmlDataFileName;
                _nameSpace = nameSpace;
                _prefix = prefix;
                _rootElement = rootElement;
                _isEdiType = isEdiType;
                _path = path;
            }

            public bool IsEDIType { get { return _isEdiType; } set { _isEdiType = value; } }
            public string SchemaFileName { get { return _schemaFileName; } set { _schemaFileName = value; } }
            public string Path { get { return _path; } set { _path = value; } }
            public string XmlDataFileName { get { return _xmlDataFileName; } set { _xmlDataFileName = value; } }
            public string Namespace { get { return _nameSpace; } set { _nameSpace = value; } }
            public string Prefix { get { return _prefix; } set { _prefix = value; } }
            public string RootElement { get { return _rootElement; } set { _rootElement = value; } }
        }

        public XmlTypes()
        {
            // The root is read from the registry each time an instance is created, so a new
            // instance reflects the current registry value.
            _xmlTypesPath = Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().GetXmlTypesPath();
        }

        /// <summary>
        /// Builds a fresh catalogue from disk; if the root folder is missing, the list stays empty.
        /// Every .xml file in every subfolder becomes an entry, so a folder with several .xml files
        /// yields several entries sharing one ID, unless two share the namespace and root element
        /// pair, in which case Add keeps the later one.
        /// </summary>
        public static XmlTypes Load()
        {
            XmlTypes xmlTypes = new XmlTypes();
            if (Directory.Exists(xmlTypes._xmlTypesPath) == true)
            {
                string[] listOfDirectories = Directory.GetDirectories(xmlTypes._xmlTypesPath);
                foreach (string directory in listOfDirectories)
                {
                    string[] listOfXmlFilesInXmlType = Directory.GetFiles(directory, "*.xml");
                    foreach (string xmlFileInXmlType in listOfXmlFilesInXmlType)
                    {
                        string sPath = Path.GetDirectoryName(xmlFileInXmlType);
                        int iDirSeparatorPos = sPath.LastIndexOf(Path.DirectorySeparatorChar);
                        // For a file in ".../XmlTypes/0007" the folder name "0007" parses to 7; a
                        // non-numeric folder name makes Int32.Parse throw, which ends the whole
                        // Load.
                        Int32 Id = Int32.Parse(sPath.Substring(iDirSeparatorPos + 1)); // ID must be the subfolder name
                        // The schema is always expected as schema.xsd next to the data file;
                        // GetNamespace opens it with XmlReader.Create outside its try block, so a
                        // missing schema surfaces as an unwrapped file exception.
                        string schemaFilePath = Path.Combine(sPath, XMLTYPES_SCHEMA_FILENAME);

                        string sPrefix = string.Empty;
                        string sNamespace = xmlTypes.GetNamespace(schemaFilePath, ref sPrefix);

                        // The EDI flag is derived only from the presence of Mapping.exe in the
                        // type folder.
                        bool bIsEdiType = File.Exists(Path.Combine(sPath, "Mapping.exe"));
                        bool bIsXmlMappingNamespace = false;
                        xmlTypes.Add(Id, XMLTYPES_SCHEMA_FILENAME, Path.GetFileName(xmlFileInXmlType), sNamespace, sPrefix, GetRootElement(xmlFileInXmlType, ref bIsXmlMappingNamespace), sPath, bIsEdiType);
                    }
                }
            }

            return xmlTypes;
        }

        /// <summary>
        /// Returns the live list, so changes a caller makes to it change the catalogue.
        /// </summary>
        public List<XmlTypeItem> GetDataSource()
        {
            return this._xmlTypes;
        }

        /// <summary>
        /// FindAll builds a new list, so this filtered result is detached from the catalogue.
        /// </summary>
        public List<XmlTypeItem> GetDataSource(bool isEdi)
        {
            return _xmlTypes.FindAll(p => p.IsEDIType == isEdi);
        }
        /// <summary>
        /// Three steps must all be confirmed: choose the schema, acknowledge the info box, then
        /// choose the data file; cancelling any of them adds nothing. The bool result of the path
        /// overload is discarded, and its exceptions propagate to the caller.
        /// </summary>
        public void AddXmlType(bool isEdiType)
        {
            using (OpenFileDialog dlg1 = new OpenFileDialog())
            {
                string sSchemaFilePath = string.Empty, sXmlFilePath = string.Empty;
                dlg1.Filter = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeOpenSchemaDialogFilter;
                dlg1.Title = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeOpenSchemaDialogTitle;
                if (dlg1.ShowDialog() == DialogResult.OK &&
                    DialogResult.OK == MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeXmlDataInfo,
                                                        Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                        MessageBoxButtons.OKCancel,
                                                        MessageBoxIcon.Asterisk))
                {
                    using (OpenFileDialog dlg2 = new OpenFileDialog() { Filter = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeOpenXmlDataDialogFilter, Title = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeOpenXmlDataDialogTitle })
                    {
                        if (dlg2.ShowDialog() == DialogResult.OK)
                        {
                            sSchemaFilePath = dlg1.FileName;
                            sXmlFilePath = dlg2.FileName;
                            AddXmlType(sSchemaFilePath, sXmlFilePath, isEdiType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides the ID before copying. If a type with the same namespace and root element
        /// exists, the user must confirm an update and its ID is reused; otherwise the ID is the
        /// highest one plus one, e.g. IDs 1, 3 and 4 give 5, and an empty catalogue gives 1.
        /// Returns false only when the user cancels the update.
        /// </summary>
        public bool AddXmlType(string sSchemaSourceFilePath, string sXmlSourceFilePath, bool isEdiType)
        {
            string sPrefix = string.Empty;
            string sNamespace = GetNamespace(sSchemaSourceFilePath, ref sPrefix);
            bool bIsXmlMappingNamespace = false;
            String sRootName = GetRootElement(sXmlSourceFilePath, ref bIsXmlMappingNamespace);
            // GetNamespace returns an empty string for a schema with no target namespace, so such
            // schemas match each other on the root element alone.
            XmlTypeItem xmlTypeItemExisting = _xmlTypes.Find(xmlType => xmlType.Namespace == sNamespace && xmlType.RootElement == sRootName);
            bool bContinue = true;
            if (xmlTypeItemExisting != null)
            {
                if (DialogResult.OK != MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeSchemaUpdateInfo,
                                                          Galtarix.PRINOLOR.ImportConnector.Config.Brand.BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                            MessageBoxButtons.OKCancel,
                                                            MessageBoxIcon.Asterisk))
                {
                    bContinue = false;
                }
            }
            if (bContinue)
            {
                int Id = (xmlTypeItemExisting != null) ? xmlTypeItemExisting._id : GetMaxXmlTypeId() + 1;
                // Passing true for an existing type skips creating the folder, since it is
                // expected to be there already.
                return this.AddXmlType(Id, sSchemaSourceFilePath, sXmlSourceFilePath, xmlTypeItemExisting != null, isEdiType);
            }

            return false;
        }

        /// <summary>
        /// The item is registered in memory before any file work, so it stays in the list even if a
        /// later step throws. The folder is created for new types only, then the sample, the
        /// optional Mapping.exe and every schema are written into it, and the copied sample is
        /// validated last.
        /// </summary>
        public bool AddXmlType(Int32 Id, string sSchemaSourceFilePath, string sXmlSourceFilePath, bool bExistingType, bool isEdiType)
        {
            // The folder name is the zero-padded ID, e.g. 5 becomes "0005".
            string sXmlTypeTargetPath = Path.Combine(this._xmlTypesPath, GetXmlTypeSubfolderById(Id));
            string sPrefix = string.Empty;
            string sNamespace = GetNamespace(sSchemaSourceFilePath, ref sPrefix);
            bool bIsXmlMappingNamespace = false;
            String sRootName = GetRootElement(sXmlSourceFilePath, ref bIsXmlMappingNamespace);
            // The item records the fixed names schema.xsd and sample.xml, because that is what the
            // copy steps below write.
            Add(Id, XMLTYPES_SCHEMA_FILENAME, XMLTYPES_SAMPLE_FILENAME, sNamespace, sPrefix, sRootName, sXmlTypeTargetPath, isEdiType);
            if (bExistingType == false)
            {
                // Runs outside the try block, so a folder creation failure keeps its own message
                // instead of the add-type wrapper.
                CreateDirectory(sXmlTypeTargetPath);
            }

            IncludedSchemasInfo includedSchemasInfo = new IncludedSchemasInfo();
            try
            {
                string sSchemaSourceDirPath = Path.GetDirectoryName(sSchemaSourceFilePath);
                XmlSchema schemaRoot = InputSchema.GetSchemaFromFile(sSchemaSourceFilePath, true);

                // These entries are added before ExtractIncludes walks the source schema's
                // includes: the source schema under its own file name and four schemas from the
                // folder of the configuration file.
                includedSchemasInfo.AddSchemaPath2FileName(sSchemaSourceFilePath, Path.GetFileName(sSchemaSourceFilePath));
                includedSchemasInfo.AddSchemaPath2FileName(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), InputSchema.SchemaName);
                includedSchemasInfo.AddSchemaPath2FileName(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), InputSchema.MsgHeaderSchemaName);
                includedSchemasInfo.AddSchemaPath2FileName(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), InputSchema.DefaultSchemaName);
                includedSchemasInfo.AddSchemaPath2FileName(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), Batch2Schema.SchemaName);

                InputSchema.ExtractIncludes(sSchemaSourceDirPath, schemaRoot, includedSchemasInfo);
                // Each pair's key is a path; only its file name is used when the schema is written
                // into the type folder below.
                List<KeyValuePair<string, XmlSchema>> OriginalListToBeSaved = InputSchema.CreateSchemaPath2XmlSchemaList(includedSchemasInfo);

                // copy XmlType sample file
                File.Copy(sXmlSourceFilePath, Path.Combine(sXmlTypeTargetPath, XMLTYPES_SAMPLE_FILENAME), true);

                //If isEdiType is true copy Mapping.exe file
                if (isEdiType)
                {
                    // EDI types need Mapping.exe beside the source schema; if it is missing,
                    // File.Copy throws and the catch below wraps the error.
                    string sOrigMappingFile = Path.Combine(sSchemaSourceDirPath, "Mapping.exe");
                    string sNewMappingFile = Path.Combine(sXmlTypeTargetPath, "Mapping.exe");
                    File.Copy(sOrigMappingFile, sNewMappingFile, true);
                }

                // Write XmlSchem info in XmlType/Documents Sample file
                SetSchemaLocationInXmlSample(Path.Combine(sXmlTypeTargetPath, XMLTYPES_SAMPLE_FILENAME), XMLTYPES_SCHEMA_FILENAME, sNamespace);

                // write modified XsdSchema into XmlType folder
                InputSchema.WriteSchemaToFile(Path.Combine(sXmlTypeTargetPath, XMLTYPES_SCHEMA_FILENAME), schemaRoot);
                // Each collected schema is written by its bare file name into the type folder next
                // to schema.xsd.
                foreach (KeyValuePair<string, XmlSchema> pair in OriginalListToBeSaved)
                {
                    InputSchema.WriteSchemaToFile(Path.Combine(sXmlTypeTargetPath, Path.GetFileName(pair.Key)), pair.Value);
                }
                // The root schema is added to the list only now, so Validate sees it together with
                // the collected schemas.
                includedSchemasInfo.m_xmlSchemaList.Add(schemaRoot);

                // Validates the copied and rewritten sample in the target folder, not the source
                // file.
                Validate(includedSchemasInfo, Path.Combine(sXmlTypeTargetPath, XMLTYPES_SAMPLE_FILENAME));

                return true;
            }
            catch (Exception ex)
            {
                // Any failure becomes a plain Exception whose message is the original message, a
                // newline, then the resource text followed by the target folder; the original
                // exception is not attached as an inner exception.
                string Message = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorAddingXMLType + sXmlTypeTargetPath;
                throw new Exception(ex.Message + "\n" + Message);
            }
        }

        /// <summary>
        /// Does nothing when the folder is missing, in which case the item also stays in the list.
        /// </summary>
        public void RemoveXmlType(XmlTypeItem xmlType)
        {
            System.String sXmlTypeTargetPath = Path.Combine(this._xmlTypesPath, GetXmlTypeSubfolderById(xmlType._id));
            if (Directory.Exists(sXmlTypeTargetPath))
            {
                DeleteDirectory(sXmlTypeTargetPath);
                Remove(xmlType);
            }
        }

        public void EditXmlData()
        {
        }

        /// <summary>
        /// No-op when the folder exists; a creation failure is rethrown with the path and the
        /// original message.
        /// </summary>
        public void CreateDirectory(string sPath)
        {
            if (Directory.Exists(sPath) == false)
            {
                try
                {
                    DirectoryInfo di = Directory.CreateDirectory(sPath);
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorCreatingDirectory, sPath, ex.Message));
                }
            }
        }

        public void DeleteDirectory(string sPath)
        {
            // Top-level files are deleted one by one before the recursive directory delete.
            string[] currentFiles = Directory.GetFiles(sPath);
            foreach (string file in currentFiles)
            {
                File.Delete(file);
            }

            Directory.Delete(sPath, true);
        }

        /// <summary>
        /// Loads the sample and checks it against all collected schemas. The callback throws on the
        /// first event it receives, warnings included, so the first problem aborts validation with
        /// the sample's file name in the message.
        /// </summary>
        private void Validate(IncludedSchemasInfo includedSchemasInfo, string sXmlSampleFilePath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(sXmlSampleFilePath);

            foreach (XmlSchema schema in includedSchemasInfo.m_xmlSchemaList)
            {
                document.Schemas.Add(schema);
            }

            document.Validate(delegate (Object sender, ValidationEventArgs e)
            {
                throw new System.Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlSampleValidation,
                                                            Path.GetFileName(sXmlSampleFilePath),
                                                            e.Message));
            });
        }

        /// <summary>
        /// Rewrites the sample so it points at the given schema file, overwriting the sample in
        /// place. The root is taken as the document's last child, so the document must end with its
        /// root element.
        /// </summary>
        public static void SetSchemaLocationInXmlSample(string sXmlSampleFilePath, string sSchemaFileName, string sNameSpace)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(sXmlSampleFilePath);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlData,
                                                    Path.GetFileName(sXmlSampleFilePath),
                                                    e.Message));
            }

            // Reset the SchemaLocation. The Schema if part of the DocumentType...
            XmlNode root = doc.LastChild;
            // Attributes is null when the last child is not an element, and then no attribute is
            // removed.
            if (root.Attributes != null)
            {
                // find 'schemaLocation' attribute and remove it
                if (root.Attributes.Cast<XmlAttribute>().Any(a => a.Name.ToLower().Contains("schemalocation")))
                {
                    // Only the first attribute whose name contains "schemalocation" in any case is
                    // removed; that match covers both xsi:schemaLocation and
                    // xsi:noNamespaceSchemaLocation.
                    XmlAttribute attrToRemove = root.Attributes.Cast<XmlAttribute>().First(a => a.Name.ToLower().Contains("schemalocation"));
                    root.Attributes.Remove(attrToRemove);
                }
            }

            // get new attribute 'schemaLocation'
            string sSchemaLocation;
            string sAttrName;
            if (!string.IsNullOrEmpty(sNameSpace))
            {
                // With namespace "urn:a" the value is "urn:a schema.xsd"; with no namespace the
                // code below writes xsi:noNamespaceSchemaLocation="schema.xsd" instead.
                sSchemaLocation = string.Format("{0} {1}", sNameSpace, sSchemaFileName);
                sAttrName = "schemaLocation";
            }
            else
            {
                sSchemaLocation = string.Format("{0}", sSchemaFileName);
                sAttrName = "noNamespaceSchemaLocation";
            }
            // Declares the xsi prefix on the root so the new attribute is serialized with that
            // prefix.
            doc.DocumentElement.SetAttribute("xmlns:xsi", @"http://www.w3.org/2001/XMLSchema-instance");
            XmlAttribute newAttr = doc.CreateAttribute("xsi", sAttrName, @"http://www.w3.org/2001/XMLSchema-instance");
            newAttr.Value = sSchemaLocation;

            // write new attribute
            doc.DocumentElement.SetAttributeNode(newAttr);

            doc.Save(sXmlSampleFilePath);
        }

        public string GetXmlTypeSubfolderById(Int32 Id)
        {
            // Format "0000" pads to at least four digits: 7 gives "0007", while 12345 stays
            // "12345".
            return Id.ToString("0000");
        }

        /// <summary>
        /// Returns null when no item has this ID.
        /// </summary>
        public XmlTypeItem GetXmlTypeById(Int32 id)
        {
            return _xmlTypes.Find(xmlType => id == xmlType._id);
        }

        public XmlTypeItem GetXmlTypeByNspcAndRootElement(string nameSpace, string rootElement)
        {
            // Stored namespaces come from GetNamespace and are never null, so a null argument is
            // turned into an empty string to match items with no target namespace.
            nameSpace = nameSpace ?? string.Empty;
            return _xmlTypes.Find(xmlType => nameSpace == xmlType.Namespace && rootElement == xmlType.RootElement);
        }

        /// <summary>
        /// Replaces any item with the same namespace and root element, whatever its ID, and appends
        /// the new one, so an updated type moves to the end of the list.
        /// </summary>
        private XmlTypeItem Add(Int32 Id, string sSchemaFileName, string sXmlSampleFileName, string sNamespace, string sPrefix, string sRootElement, string path, bool isEdiType)
        {
            XmlTypeItem oldItem = _xmlTypes.Find(xmlType => xmlType.Namespace == sNamespace && xmlType.RootElement == sRootElement);
            if (oldItem != null)
            {
                _xmlTypes.Remove(oldItem);
            }
            XmlTypeItem newItem = new XmlTypeItem(Id, sSchemaFileName, sXmlSampleFileName, sNamespace, sPrefix, sRootElement, path, isEdiType);
            _xmlTypes.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Uses the default reference equality, so only the exact instance from the list is
        /// removed; an absent item is ignored.
        /// </summary>
        private void Remove(XmlTypeItem XmlType)
        {
            if (_xmlTypes.Contains(XmlType))
            {
                _xmlTypes.Remove(XmlType);
            }
        }
        /// <summary>
        /// Returns 0 for an empty catalogue, which makes the first new ID 1.
        /// </summary>
        internal Int32 GetMaxXmlTypeId()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "GetMaxXmlTypeId");
            Int32 iMax = 0;
            foreach (XmlTypeItem item in _xmlTypes)
            {
                if (item._id > iMax)
                {
                    iMax = item._id;
                }
            }
            _logger.Debug(string.Format("Max XmlType Id = {0}", iMax));
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "GetMaxXmlTypeId");
            return iMax;
        }

        /// <summary>
        /// Passed to XmlSchema.Read; the exception it throws is caught in GetNamespace and wrapped
        /// again as an invalid schema error.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            throw new System.Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlSchemaValidation,
                                                        args.Message));
        }

        /// <summary>
        /// Returns the schema's targetNamespace, or an empty string when it has none, and sets
        /// sPrefix to the prefix of the first namespace declaration bound to that URI. A default
        /// xmlns declaration has an empty name, so the prefix can stay empty even when a namespace
        /// exists.
        /// </summary>
        private string GetNamespace(string schemaPath, ref string sPrefix)
        {
            XmlSchema schema;
            using (XmlReader reader = XmlReader.Create(schemaPath))
            {
                try
                {
                    schema = XmlSchema.Read(reader, ValidationCallBack);
                }
                catch (Exception ex)
                {
                    throw new System.Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlSchemaInvalid,
                                                                Path.GetFileName(schemaPath),
                                                                ex.Message));
                }
            }

            var tnsValue = schema.TargetNamespace ?? String.Empty;
            sPrefix = String.Empty;
            if (!String.IsNullOrEmpty(tnsValue))
            {
                // Each entry pairs a prefix in Name with a namespace URI in Namespace.
                foreach (var obj in schema.Namespaces.ToArray())
                {
                    if (tnsValue == obj.Namespace)
                    {
                        sPrefix = obj.Name;
                        break;
                    }
                }
            }

            return schema.TargetNamespace ?? String.Empty;
        }

        /// <summary>
        /// Returns the local name of the document's last child, so "ns:Order" gives "Order". The
        /// flag is set to whether any root attribute value equals InputSchema.XmlMappingNameSpace,
        /// and is left unchanged when the node has no attribute collection. Parse errors and other
        /// load failures are wrapped with different resource messages.
        /// </summary>
        public static string GetRootElement(string xmlDataPath, ref bool bIsXmlMappingNamespace)
        {
            XmlDocument xmldoc = new XmlDocument();

            try
            {
                xmldoc.Load(xmlDataPath);
            }
            catch (XmlException ex)
            {
                throw new System.Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlDataInvalid,
                                                            Path.GetFileName(xmlDataPath),
                                                            ex.Message));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageErrorXmlTypesXmlData,
                                                    Path.GetFileName(xmlDataPath),
                                                    ex.Message));
            }

            // Like SetSchemaLocationInXmlSample, this relies on the root element being the last
            // node in the document.
            XmlNode xnode = xmldoc.LastChild;

            if (xnode.Attributes != null)
            {
                bIsXmlMappingNamespace = xnode.Attributes.Cast<XmlAttribute>().Any(attr => attr.Value == InputSchema.XmlMappingNameSpace);
            }

            return xnode.LocalName;
        }
    }
}
