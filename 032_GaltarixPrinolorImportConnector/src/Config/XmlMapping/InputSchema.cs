/*
 * Turns a template XSD and a template sample XML into an input schema and sample, optionally
 * grafting in a custom type's schema and sample data, and writes them to disk. BuildSchema loads
 * the template schema and walks its includes and imports recursively through ExtractIncludes. That
 * walk collects every external schema once in a shared IncludedSchemasInfo and gives each one a
 * unique file name. BuildSchema then drops the default include, imports the custom schema and
 * rewrites the root element through ReplaceRootXml, while BuildSampleXmlData makes the matching
 * change to the sample document. Save serializes both results and writes only what differs from
 * the existing files, together with each collected external schema, so the build methods should
 * run before the instance Save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Schema;
using System.Xml;
using static Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping.XmlTypes;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping
{
    public class InputSchema
    {
        public static string RENDER_XSLT = "Render.xslt";
        public static string RENDER_XSLT_DEFAULT = "RenderDefault.xslt";

        /// <summary>
        /// Each of these properties returns the current value of one of the public static fields
        /// below; those fields are not readonly, so assigning one changes what its property
        /// reports.
        /// </summary>
        public static string SchemaName
        {
            get { return INPUT_SCHEMA_FILENAME; }
        }

        public static string XmlSampleName
        {
            get { return INPUT_XMLSAMPLE_FILENAME; }
        }

        public static string MsgHeaderSchemaName
        {
            get { return INPUT_MSG_HEADER_SCHEMA_FILENAME; }
        }

        public static string MappingXsltName
        {
            get { return INPUT_XSLT_FILENAME; }
        }

        public static string XmlMappingNameSpace
        {
            get { return XML_MAPPING_NAMESPACE; }
        }

        public static string DefaultSchemaName
        {
            get { return DEFAULT_SCHEMA_FILENAME; }
        }

        public static string INPUT_SCHEMA_FILENAME = "input.xsd";
        public static string INPUT_XMLSAMPLE_FILENAME = "input.xml";
        public static string INPUT_MSG_HEADER_SCHEMA_FILENAME = "MessageHeader.xsd";
        public static string INPUT_XSLT_FILENAME = "XmlMapping.xslt";
        public static string XML_MAPPING_NAMESPACE = "http://www.galtarix.com/2013/GARDANIX/XmlMapping";
        /// <summary>
        /// BuildSchema removes the first include of the template schema whose location equals this
        /// value exactly.
        /// </summary>
        static string DEFAULT_SCHEMA_FILENAME = "XmlAutoImport.xsd";
        /// <summary>
        /// Name of the sample's top element, looked up under the mapping namespace; with a custom
        /// type it is replaced by the custom root, both in the sample and in the schema.
        /// </summary>
        private string DEFAULT_SCHEMA_ROOT_ELEMENT = "ImportSession";

        /// <summary>
        /// The constructor sets an empty schema, and BuildSchema replaces it with the loaded
        /// template.
        /// </summary>
        private XmlSchema m_xmlSchema;
        /// <summary>
        /// Pairs of output file name and schema; the instance Save writes each pair next to the
        /// main schema file. It stays null until BuildSchema runs, and Save then skips the external
        /// files.
        /// </summary>
        private List<KeyValuePair<string, XmlSchema>> m_schemaPath2XmlSchemaList;
        private XmlDocument m_SampleXml;
        // for included schemas
        private string m_sTemplDirectory;

        /// <summary>
        /// Kind of a schemaLocation as classified by GetPathType; Url makes GetSchemaFromFile
        /// download the schema instead of opening a file.
        /// </summary>
        public enum PathType
        {
            Url,
            RelPath,
            AbsPath
        };

        //----------------------------------------------------------------------
        public InputSchema()
        {
            m_xmlSchema = new XmlSchema();
            m_SampleXml = new XmlDocument();
        }

        //----------------------------------------------------------------------
        public void BuildSampleXmlData(string sInputXmlSampleTemplate, string sXmlTypesDirectory, XmlTypeItem xmlType)
        {
            // Any load failure is rethrown with only the template's file name and the original
            // message.
            try
            {
                m_SampleXml.Load(sInputXmlSampleTemplate);
            }
            catch (Exception x)
            {
                throw new Exception(string.Format(Resources.MessageErrorXmlTypesXmlData, Path.GetFileName(sInputXmlSampleTemplate), x.Message));
            }

            // The prefix is arbitrary; only the namespace URI has to match for the XPath to find
            // ImportSession anywhere in the document.
            XmlNamespaceManager mgr = new XmlNamespaceManager(m_SampleXml.NameTable);
            mgr.AddNamespace("myPrefix", XmlMappingNameSpace);
            XmlNode el = m_SampleXml.SelectSingleNode(string.Format("//myPrefix:{0}", DEFAULT_SCHEMA_ROOT_ELEMENT), mgr);
            if (el == null)
            {
                throw new Exception(string.Format(Resources.MessageErrorXmlTypesXmlSampleWrongRoot, DEFAULT_SCHEMA_ROOT_ELEMENT, sInputXmlSampleTemplate));
            }

            if (xmlType != null)
            {
                // Each custom type has its own folder, named by its id padded to four digits, so
                // id 7 gives "0007"; BuildSchema uses the same scheme.
                sXmlTypesDirectory = Path.Combine(sXmlTypesDirectory, string.Format("{0:0000}", xmlType._id));
                XmlDocument xmlCustTree = new XmlDocument();
                try
                {
                    xmlCustTree.Load(Path.Combine(sXmlTypesDirectory, xmlType.XmlDataFileName));
                }
                catch (Exception x)
                {
                    throw new Exception(string.Format(Resources.MessageErrorXmlTypesXmlData, xmlType.XmlDataFileName, x.Message));
                }

                XmlNamespaceManager mgrXmlType = new XmlNamespaceManager(xmlCustTree.NameTable);
                mgrXmlType.AddNamespace("myPrefix", xmlType.Namespace);
                // The custom sample's root is looked up by name in the type's own namespace,
                // anywhere in its document.
                XmlNode xmlCustRootNode = xmlCustTree.SelectSingleNode(string.Format("//myPrefix:{0}", xmlType.RootElement), mgrXmlType);
                if (xmlCustRootNode == null)
                {
                    throw new Exception(string.Format(Resources.MessageErrorXmlTypesXmlSampleWrongRoot, xmlType.RootElement, Path.Combine(sXmlTypesDirectory, xmlType.XmlDataFileName)));
                }
                // Matching schema location attributes are collected first and removed afterwards,
                // because removing them while enumerating the attribute collection would break the
                // enumeration. The case-insensitive match covers both xsi:schemaLocation and
                // noNamespaceSchemaLocation.
                if (xmlCustRootNode.Attributes != null)
                {
                    List<XmlAttribute> attributes = new List<XmlAttribute>();
                    foreach (XmlAttribute attrib in xmlCustRootNode.Attributes)
                    {
                        if (attrib.Name.ToLower().Contains("schemalocation"))
                        {
                            attributes.Add(attrib);
                        }
                    }
                    attributes.ForEach(attrib => { xmlCustRootNode.Attributes.Remove(attrib); });
                }

                // ImportSession is replaced by a deep copy of the custom root; ImportNode is
                // required because a node from another document cannot be inserted directly. If
                // ImportSession was the only child, FirstChild is null and InsertAfter puts the
                // copy at the start.
                XmlNode parentNode = el.ParentNode;
                parentNode.RemoveChild(el);
                XmlNode addedNode = parentNode.OwnerDocument.ImportNode(xmlCustRootNode, true);
                parentNode.InsertAfter(addedNode, parentNode.FirstChild);
            }
            else
            {
                // Without a custom type, the RootXml placeholder is removed from the sample; if it
                // is missing, the wrong-root error still names ImportSession.
                XmlNamespaceManager mgrRootXml = new XmlNamespaceManager(m_SampleXml.NameTable);
                mgrRootXml.AddNamespace("myPrefix", XmlMappingNameSpace);
                XmlNode rootXmlNode = m_SampleXml.SelectSingleNode(string.Format("//myPrefix:{0}", "RootXml"), mgrRootXml);
                if (rootXmlNode == null)
                {
                    throw new Exception(string.Format(Resources.MessageErrorXmlTypesXmlSampleWrongRoot, DEFAULT_SCHEMA_ROOT_ELEMENT, sInputXmlSampleTemplate));
                }

                rootXmlNode.ParentNode.RemoveChild(rootXmlNode);
            }
        }

        //----------------------------------------------------------------------
        public void BuildSchema(string sInputSchemaTemplate, string sXmlTypesDirectory, XmlTypeItem xmlType)
        {
            // One IncludedSchemasInfo is shared by both ExtractIncludes calls, so a schema reached
            // from both the template and the custom schema is collected and named only once.
            IncludedSchemasInfo includedSchemasInfo = new IncludedSchemasInfo();
            m_sTemplDirectory = Path.GetDirectoryName(sInputSchemaTemplate);
            m_xmlSchema = GetSchemaFromFile(sInputSchemaTemplate, false);

            // Besides collecting the externals, ExtractIncludes rewrites their SchemaLocation
            // values in place to the names the files will be saved under.
            ExtractIncludes(m_sTemplDirectory, m_xmlSchema, includedSchemasInfo);

            XmlSchema custTreeSchema = null;
            if (xmlType != null)
            {
                sXmlTypesDirectory = Path.Combine(sXmlTypesDirectory, string.Format("{0:0000}", xmlType._id));
                custTreeSchema = GetSchemaFromFile(Path.Combine(sXmlTypesDirectory, xmlType.SchemaFileName), false);
                ExtractIncludes(sXmlTypesDirectory, custTreeSchema, includedSchemasInfo);
            }

            // The custom schema is added under its own file name, which is the same location the
            // import added below points to, so Save writes it beside the main schema.
            m_schemaPath2XmlSchemaList = CreateSchemaPath2XmlSchemaList(includedSchemasInfo);
            if (xmlType != null)
            {
                if (m_schemaPath2XmlSchemaList != null)
                {
                    m_schemaPath2XmlSchemaList.Add(new KeyValuePair<string, XmlSchema>(xmlType.SchemaFileName, custTreeSchema));
                }
            }
                
            // Only the first matching include is removed; the break also stops enumerating the
            // Includes collection right after it is modified, which would otherwise fail.
            foreach (XmlSchemaObject schObj in m_xmlSchema.Includes)
            {
                XmlSchemaExternal extRef = (XmlSchemaExternal)schObj;

                if (extRef.SchemaLocation == DEFAULT_SCHEMA_FILENAME)
                {
                    m_xmlSchema.Includes.Remove(extRef);
                    break;
                }
            }
    
            // Stays empty when the custom type has no namespace or no prefix, and ReplaceRootXml
            // then refers to the custom root by its bare name.
            String prefixKF = String.Empty;
            if(xmlType != null)
            {
                // With a namespace, the import declares it, and the namespace is mapped on the
                // schema under the prefix so that a "prefix:Root" reference resolves. An empty
                // prefix maps it as the default namespace.
                if (!String.IsNullOrEmpty(xmlType.Namespace))
                {
                    XmlSchemaImport xmlImport = new XmlSchemaImport()
                    {
                        SchemaLocation = xmlType.SchemaFileName,
                        Namespace = xmlType.Namespace 
                    }; 
                    m_xmlSchema.Includes.Add(xmlImport);
                    
                    prefixKF = String.IsNullOrEmpty(xmlType.Prefix) ? String.Empty : xmlType.Prefix;
                    m_xmlSchema.Namespaces.Add(prefixKF, xmlType.Namespace);
                }
                else
                {
                    // A custom schema without a target namespace is still imported, but only by
                    // location.
                    XmlSchemaImport xmlImport = new XmlSchemaImport()
                    {
                        SchemaLocation = xmlType.SchemaFileName
                    };
                    m_xmlSchema.Includes.Add(xmlImport);
                }
            }

            // RootXml
            ReplaceRootXml((XmlSchemaElement)m_xmlSchema.Items[0], xmlType, prefixKF);
        }

        /// <summary>
        /// Pairs the two lists by position, so it relies on ExtractIncludes adding to both in step.
        /// For example, externals [a.xsd, b.xsd] and schemas [A, B] give (a.xsd, A) and (b.xsd, B);
        /// each key is the SchemaLocation as left by ExtractIncludes.
        /// </summary>
        public static List<KeyValuePair<string, XmlSchema>> CreateSchemaPath2XmlSchemaList(IncludedSchemasInfo includedSchemasInfo)
        {
            var list = new List<KeyValuePair<string, XmlSchema>>();

            int index = 0;
            foreach (XmlSchemaExternal external in includedSchemasInfo.m_xmlSchemaExternalList)
            {
                XmlSchema schema = includedSchemasInfo.m_xmlSchemaList[index++];
                list.Add(new KeyValuePair<string, XmlSchema>(external.SchemaLocation, schema));
            }

            return list;
        }

        //-------------------------------------------------------------------------
        private bool ReplaceRootXml(XmlSchemaElement el, XmlTypeItem xmlType, String sPrefix)
        {
            // Depth-first search from the given element; the first element that matches a rule
            // stops the whole search by returning true. RootXml is only removed when no custom
            // type is given, and its parent is cast to a sequence.
            if (el.Name == "RootXml" && xmlType == null)
            {
                // remove element "RootXml" from schema
                ((XmlSchemaSequence)el.Parent).Items.Remove(el);
                return true;
            }

            // With a custom type, the ImportSession element becomes a reference to the custom root
            // element; the name and type are cleared because an element ref may carry neither.
            // Without a custom type ImportSession is searched like any other element, so
            // RootXml below it is still found.
            if (el.Name == DEFAULT_SCHEMA_ROOT_ELEMENT && xmlType != null)
            {
                el.Name = null;
                XmlQualifiedName xmlRef = new XmlQualifiedName(String.IsNullOrEmpty(sPrefix) ? xmlType.RootElement : sPrefix + ":" + xmlType.RootElement);
                el.RefName = xmlRef;
                el.SchemaTypeName = new XmlQualifiedName();
                return true;
            }


            // Only inline complex types whose particle is a sequence are descended into, so
            // elements under named types, choice or all groups are not searched.
            if (el.SchemaType != null && el.SchemaType.GetType() == typeof(XmlSchemaComplexType))
            {
                // found a complex element
                XmlSchemaComplexType ct = (XmlSchemaComplexType)el.SchemaType;
                if (ct.Particle.GetType() == typeof(XmlSchemaSequence))
                {
                    foreach (XmlSchemaObject obj in ((XmlSchemaSequence)ct.Particle).Items)
                    {
                        // Returning at once after a match also ends this loop, which matters
                        // because a removal may have just changed the Items collection being
                        // enumerated.
                        if (obj.GetType() == typeof(XmlSchemaElement) && ReplaceRootXml((XmlSchemaElement)obj, xmlType, sPrefix))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Always compares against the existing files before writing.
        /// </summary>
        public void Save(string sSchemaFilePath, string sXmlSampleFilePath)
        {
            Save(sSchemaFilePath, m_xmlSchema, m_schemaPath2XmlSchemaList, sXmlSampleFilePath, m_SampleXml, true);
        }

        public static void Save(string sSchemaFilePath, XmlSchema xmlSchema, List<KeyValuePair<string, XmlSchema>> xmlExtSchemaList, string sXmlSampleFilePath, XmlDocument sampleXml, bool bCheckChanges)
        {
            bool bSaveSchema = true;
            bool bSaveXmlSample = true;
            XmlSchema existingSchema = null;

            // Both documents are serialized up front; the same strings are used for comparison and
            // as the file content.
            Serializer serializer = new Serializer();
            string sSampleXml = serializer.Serialize(sampleXml, typeof(XmlNode));
            string sNewSchema = serializer.Serialize(xmlSchema, typeof(XmlSchema));

            if (bCheckChanges)
            {
                // check differences between existing and new xmlsample
                if (File.Exists(sXmlSampleFilePath))
                {
                    XmlDocument existingSample = new XmlDocument();
                    existingSample.Load(sXmlSampleFilePath);
                    string sExistingSampleXml = serializer.Serialize(existingSample, typeof(XmlNode));
                    // The existing sample is passed through the same serializer, so only content
                    // differences, not formatting alone, cause a rewrite.
                    if (string.Compare(sSampleXml, sExistingSampleXml) == 0)
                    {
                        bSaveXmlSample = false;
                    }
                }

                // check differences between existing and new schema
                if (File.Exists(sSchemaFilePath))
                {
                    // The existing schema is reloaded both for the comparison and to find which
                    // included files it references.
                    existingSchema = GetSchemaFromFile(sSchemaFilePath, false);
                    string sExistingSchema = serializer.Serialize(existingSchema, typeof(XmlSchema));
                    if (string.Compare(sNewSchema, sExistingSchema) == 0)
                    {
                        bSaveSchema = false;
                    }
                }
            }

            if (bSaveXmlSample)
            {
                //save to xml
                File.WriteAllText(sXmlSampleFilePath, sSampleXml);
            }

            if (bSaveSchema)
            {
                // existingSchema is only set when changes were checked and the schema file
                // existed. ExtractIncludes reads each included file to follow nested includes, so
                // an unreadable one makes Save throw here, after the sample may already have been
                // written.
                if (existingSchema != null)
                {
                    // remove existing included schemas
                    IncludedSchemasInfo includedSchemasInfo = new IncludedSchemasInfo();
                    string sDirectory = Path.GetDirectoryName(sSchemaFilePath);
                    ExtractIncludes(sDirectory, existingSchema, includedSchemasInfo);
                    foreach (XmlSchemaExternal external in includedSchemasInfo.m_xmlSchemaExternalList)
                    {
                        // Include locations are resolved against the schema's directory before the
                        // files are deleted, so stale external files from the earlier build do not
                        // remain.
                        string sIncludedSchemaFilePath = Path.Combine(sDirectory, external.SchemaLocation);
                        if (File.Exists(sIncludedSchemaFilePath))
                        {
                            File.Delete(sIncludedSchemaFilePath);
                        }
                    }
                }

                //save to xsd
                File.WriteAllText(sSchemaFilePath, sNewSchema);

                // Each external schema is written as indented UTF-8 under its key, in the
                // directory of the main schema, overwriting any file of that name.
                if (xmlExtSchemaList != null)
                {
                    string sDirectory = Path.GetDirectoryName(sSchemaFilePath);
                    foreach (KeyValuePair<string, XmlSchema> pair in xmlExtSchemaList)
                    {
                        XmlTextWriter xmlw = new XmlTextWriter(Path.Combine(sDirectory, pair.Key), System.Text.Encoding.UTF8);
                        xmlw.Formatting = Formatting.Indented;
                        xmlw.Indentation = 2;
                        using (xmlw)
                        {
                            pair.Value.Write(xmlw);
                            xmlw.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the schema indented with two spaces as UTF-8, replacing any existing file.
        /// </summary>
        public static void WriteSchemaToFile(string sSchemaFilePath, XmlSchema xmlSchema)
        {
            XmlTextWriter xmlw = new XmlTextWriter(sSchemaFilePath, System.Text.Encoding.UTF8);
            xmlw.Formatting = Formatting.Indented;
            xmlw.Indentation = 2;
            using (xmlw)
            {
                xmlSchema.Write(xmlw);
                xmlw.Close();
            }
        }

        /// <summary>
        /// RelPath makes the schema load from the local file system.
        /// </summary>
        public static XmlSchema GetSchemaFromFile(string sSchemaPath, bool bIncludeMode)
        {
            return GetSchemaFromFile(sSchemaPath, bIncludeMode, InputSchema.PathType.RelPath);
        }

        /// <summary>
        /// For a Url, a successful download sets bFound and skips the file branch. Any failure,
        /// including a parse error raised by the validation callback, is rethrown with the web
        /// message, so the file branch runs only for RelPath and AbsPath.
        /// </summary>
        public static XmlSchema GetSchemaFromFile(string sSchemaFullPath, bool bIncludeMode, PathType pathTypeOfSchemaLocation)
        {
            bool bFound = false;

            XmlSchema xmlSchema = null;
            if (pathTypeOfSchemaLocation == PathType.Url)
            {
                using (System.Net.WebClient webClient = new System.Net.WebClient())
                {
                    try
                    {
                        byte[] rawWeb = webClient.DownloadData(sSchemaFullPath);
                        bFound = true;
                        using (MemoryStream memStream = new MemoryStream(rawWeb))
                        {
                            xmlSchema = XmlSchema.Read(memStream, (sender, e) =>
                            {
                                bFound = false;
                                throw new Exception(e.Message);
                            });
                        }
                    }
                    catch (Exception x)
                    {
                        throw new Exception(string.Format(Resources.MessageErrorXmlTypesIncludedSchemaWeb, sSchemaFullPath, x.Message));
                    }
                }
            }

            if (!bFound)
            {
                try
                {
                    using (FileStream fs = new FileStream(sSchemaFullPath, FileMode.Open, FileAccess.Read))
                    {
                        // Each problem the reader reports is turned into an exception, so a schema
                        // with any reported error is never returned.
                        xmlSchema = XmlSchema.Read(fs, (sender, e) =>
                        {
                            throw new Exception(e.Message);
                        });
                    }
                }
                catch (Exception x)
                {
                    string sMessage;
                    // bIncludeMode picks the message: a referenced schema that could not be read,
                    // or the main schema missing.
                    if (bIncludeMode)
                    {
                        sMessage = string.Format(Resources.MessageErrorXmlTypesIncludedSchema, sSchemaFullPath, x.Message);
                    }
                    else
                    {
                        sMessage = string.Format(Resources.MessageErrorXmlTypesMissingSchema, sSchemaFullPath, x.Message);
                    }
                    throw new Exception(sMessage);
                }
            }

            return xmlSchema;
        }

        public static PathType GetPathType(ref string sFilePath)
        {
            PathType pathType = PathType.RelPath;

            Uri uri = null;

            try
            {
                uri = new Uri(sFilePath);
            }
            catch (Exception)
            {
                uri = null;
            }

            if (uri != null)
            {
                if (!uri.IsFile)
                {
                    return PathType.Url;
                }
                else if (uri.IsUnc)
                {
                    return PathType.AbsPath;
                }
                else if (uri.IsAbsoluteUri)
                {
                    sFilePath = uri.LocalPath;
                    return PathType.AbsPath;
                }
            }

            if (Path.IsPathRooted(sFilePath))
            {
                pathType = PathType.AbsPath;
            }
            else
            {
                pathType = PathType.RelPath;
            }

            return pathType;
        }

        public static void ExtractIncludes(string path, XmlSchema xmlSchema, IncludedSchemasInfo includedSchemasInfo)
        {
            if (xmlSchema != null)
            {
                foreach (XmlSchemaObject schObj in xmlSchema.Includes)
                {
                    // Every entry of Includes is an include, import or redefine, all of which
                    // derive from XmlSchemaExternal.
                    XmlSchemaExternal extRef = (XmlSchemaExternal)schObj;
                    if (!string.IsNullOrEmpty(extRef.SchemaLocation))
                    {
                        string sSchemaFullPath;
                        string sSchemaLocation = extRef.SchemaLocation;
                        // The location is written back because GetPathType may turn a file URI
                        // into a local path.
                        PathType pathTypeOfSchemaLocation = GetPathType(ref sSchemaLocation);
                        extRef.SchemaLocation = sSchemaLocation;

                        // Relative locations are resolved against the directory of the schema that
                        // contains the reference and made absolute, so the same file reached by
                        // different relative paths is detected as a duplicate.
                        if (pathTypeOfSchemaLocation == PathType.RelPath)
                        {
                            pathTypeOfSchemaLocation = PathType.RelPath;
                            sSchemaFullPath = Path.Combine(path, extRef.SchemaLocation);
                            sSchemaFullPath = Path.GetFullPath(sSchemaFullPath);
                        }
                        else
                        {
                            sSchemaFullPath = extRef.SchemaLocation;
                        }

                        // The first reference to a file records it and gives it a unique output
                        // name. Later references to the same full path only get their
                        // SchemaLocation redirected to that name, so all of them point to the
                        // single written copy.
                        if (!includedSchemasInfo.IsSchemaAlreadyAdded(sSchemaFullPath))
                        {
                            includedSchemasInfo.m_xmlSchemaExternalList.Add(extRef);
                            string sUniqueSchemaFileName = includedSchemasInfo.GetUniqueSchemaFileName(extRef.SchemaLocation);
                            includedSchemasInfo.AddSchemaPath2FileName(sSchemaFullPath, sUniqueSchemaFileName);

                            // A null Schema means the external file has not been read yet, so it
                            // is loaded here in include mode.
                            if (extRef.Schema == null)
                            {
                                // not already read the schema
                                XmlSchema externalSchema = GetSchemaFromFile(sSchemaFullPath, true, pathTypeOfSchemaLocation);
                                // Nested references are resolved relative to the included file's
                                // own directory: with path "C:\t" and location "sub\a.xsd", the
                                // base becomes "C:\t\sub".
                                if (pathTypeOfSchemaLocation == PathType.RelPath)
                                {
                                    sSchemaFullPath = Path.Combine(path, Path.GetDirectoryName(extRef.SchemaLocation));
                                }
                                else if (pathTypeOfSchemaLocation == PathType.AbsPath)
                                {
                                    sSchemaFullPath = Path.GetDirectoryName(sSchemaFullPath);
                                }
                                // The location is rewritten only after it was used to compute that
                                // directory.
                                extRef.SchemaLocation = sUniqueSchemaFileName;

                                includedSchemasInfo.m_xmlSchemaList.Add(externalSchema);
                                ExtractIncludes(sSchemaFullPath, externalSchema, includedSchemasInfo);
                            }
                            else
                            {
                                // A schema already attached to the reference is reused, and its
                                // own references are resolved against the current directory.
                                includedSchemasInfo.m_xmlSchemaList.Add(extRef.Schema);
                                ExtractIncludes(path, extRef.Schema, includedSchemasInfo);
                            }
                        }
                        else
                        {
                            extRef.SchemaLocation = includedSchemasInfo.GetFileNameForSchemaPath(sSchemaFullPath);
                        }
                    }
                }
            }
        }
    }


}
