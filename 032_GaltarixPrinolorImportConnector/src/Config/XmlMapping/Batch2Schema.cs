/*
 * Produces an XML Schema and a sample XML file describing batch output. In Simple mode,
 * BuildSchema derives the schema from batch class metadata: a Batch root with optional sections
 * for batch, batch total, folder and document fields and for document tables, each getting
 * minOccurs from Required flags. Other modes load output.xsd from the configuration folder.
 * BuildSampleXmlData adds only the root element pointing at the schema, and Save writes both, so
 * the build calls come first. Field names become XML names by hex-escaping, and
 * XmlTagName2FieldName reverses this. IncludedSchemasInfo tracks unique file names for included
 * schemas.
 */
using System;
using System.Xml;
using Galtarix.ACFaxShare.AscentCaptureData;
using System.Xml.Schema;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping
{

    /// <summary>
    /// Holds one schema and one sample document per instance. Each build step adds to them, so an
    /// instance serves one output definition.
    /// </summary>
    public class Batch2Schema
    {
        /// <summary>
        /// These are public and not read-only, so changing them changes the file names and root
        /// element for every later use. Both root names are "Batch", so the mode choice in
        /// BuildSampleXmlData gives the same root.
        /// </summary>
        public static string SCHEMA_FILENAME = "output.xsd";
        public static string OUTPUT_XMLSAMPLE_FILENAME = "Output.xml";
        public static string SIMPLE_SCHEMA_ROOT_ELEMENT = "Batch";
        public static string GENERIC_SCHEMA_ROOT_ELEMENT = "Batch";

        private const string SCHEMA_NAMESPACE= "http://www.w3.org/2001/XMLSchema";
        /// <summary>
        /// Escape character for generated tag names: "__" stands for a space, and "_" plus four hex
        /// digits stands for any other disallowed character.
        /// </summary>
        private const char XmlNamesQuote = '_';
        
        /// <summary>
        /// In non-Simple modes this is replaced entirely by the schema loaded from file.
        /// </summary>
        private XmlSchema m_xmlSchema = null;
        private XmlDocument m_SampleXml = null;

        
        public static string SchemaName { get { return SCHEMA_FILENAME; } }
        public static string XmlSampleName { get { return OUTPUT_XMLSAMPLE_FILENAME; } }

        #region Constructor
        public Batch2Schema()
        {
            m_xmlSchema = new XmlSchema();
            m_SampleXml = new XmlDocument();
        }
        #endregion

        #region Other Methods
        public void BuildSampleXmlData(string sBatchName, eXmlMappingMode xmlmappingMode)
        {
            try
            {
                string xmlRootElem = (xmlmappingMode == eXmlMappingMode.Generic)? GENERIC_SCHEMA_ROOT_ELEMENT : SIMPLE_SCHEMA_ROOT_ELEMENT;
                // An XmlDocument accepts only one root element, so calling this twice on the same
                // instance fails and the error is rethrown wrapped.
                XmlNode batchrootelement1 = m_SampleXml.CreateElement(xmlRootElem);

                ((XmlElement)batchrootelement1).SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // xsi:noNamespaceSchemaLocation names the schema by its bare file name,
                // SCHEMA_FILENAME.
                XmlAttribute attr = m_SampleXml.CreateAttribute("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
                attr.Value = SCHEMA_FILENAME;

                ((XmlElement)batchrootelement1).SetAttributeNode(attr);
                m_SampleXml.AppendChild(batchrootelement1);
            }
            catch (System.Exception e)
            {
                // The new exception keeps only the original message text, together with the sample
                // file name.
                throw new System.Exception(string.Format(Properties.Resources.MessageErrorXmlTypesXmlData, OUTPUT_XMLSAMPLE_FILENAME, e.Message));
            }
        }

        public void BuildSchema(string sBatchName, string sDocumentName, string sFolderName, eXmlMappingMode xmlmappingMode)
        {
            // Simple mode builds the schema in memory from the batch class metadata.
            if (xmlmappingMode == eXmlMappingMode.Simple)
            {
                m_xmlSchema.ElementFormDefault = XmlSchemaForm.Qualified;
                m_xmlSchema.AttributeFormDefault = XmlSchemaForm.Unqualified;
                m_xmlSchema.Version = "1.0";

                //Add namespace
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("xs", SCHEMA_NAMESPACE);
                m_xmlSchema.Namespaces = ns;

                //Add root node
                BatchClass batchClass = ACMetadataWrapper.GetBatchClass(sBatchName);

                IndexFieldDefinition[] folderFields;
                IndexFieldDefinition[] docFields, batchTotalsFields;
                // A missing document or folder class yields an empty field list, so its sections
                // are left out.
                DocumentClass docClass = ACMetadataWrapper.GetDocumentClass(sBatchName, sDocumentName);
                FolderClass folderClass = ACMetadataWrapper.GetFolderClass(sBatchName, sFolderName);
                if (folderClass != null)
                {
                    folderFields = ACMetadataWrapper.GetAllFolderFieldDefinitions(folderClass);
                }
                else
                {
                    folderFields = new IndexFieldDefinition[] { };
                }
                if (docClass != null)
                {
                    docFields = ACMetadataWrapper.GetAllIndexFieldDefinitions(docClass);
                }
                else
                {
                    docFields = new IndexFieldDefinition[] { };
                }
                //separate batch total fields
                batchTotalsFields = Array.FindAll(docFields, indField => indField.BatchTotals == "1");

                //document fields without table fields
                IndexFieldDefinition[] nonTableDocFields = Array.FindAll(docFields, indField => (indField.TableName == null || indField.TableName == ""));

                BatchFieldDefinition[] batchFields = batchClass.BatchFieldDefinitions;

                // GenerateFieldsSequence already sets each section's own minOccurs; the value
                // returned here is used further only for tables.
                int minOccurs;

                var mainSeq = new System.Collections.Generic.List<XmlSchemaElement>();
                // A section is added only when it has at least one field.
                if (batchFields != null && batchFields.Length > 0)
                    mainSeq.Add(GenerateFieldsSequence("BatchFields", sBatchName, batchFields, out minOccurs));

                if (batchTotalsFields != null && batchTotalsFields.Length > 0)
                    mainSeq.Add(GenerateFieldsSequence("ExpectedBatchTotalFields", sBatchName, batchTotalsFields, out minOccurs));

                if (folderFields != null && folderFields.Length > 0)
                    mainSeq.Add(GenerateFieldsSequence("FolderFields", sBatchName, folderFields, out minOccurs));

                if (nonTableDocFields != null && nonTableDocFields.Length > 0)
                    mainSeq.Add(GenerateFieldsSequence("DocumentFields", sBatchName, nonTableDocFields, out minOccurs));

                if (docClass != null && docClass.TableDefinitions != null && docClass.TableDefinitions.Length != 0)
                {
                    var tables = new System.Collections.Generic.List<XmlSchemaElement>();
                    int containerMinOccurs = 0;
                    foreach (TableDefinition tab in docClass.TableDefinitions)
                    {
                        //get fields for the table
                        IndexFieldDefinition[] tableFields = Array.FindAll(docFields, indField => indField.TableName == tab.Name);

                        var rowEl = GenerateFieldsSequence("Row", sBatchName, tableFields, out minOccurs);
                        // A table may hold any number of rows.
                        rowEl.MaxOccursString = "unbounded";
                        // The table element uses the escaped table name as its tag and the
                        // original name as its annotation, with the same 0/1 minOccurs as its row.
                        tables.Add(GenerateSeqElement(FieldName2XmlTagName(tab.Name), tab.Name, rowEl, minOccurs));
                        containerMinOccurs += minOccurs;
                    }
                    // The sum is clamped to 0 or 1. For example, tables with minOccurs 0, 1 and 1
                    // sum to 2, so DocumentTables becomes required (1).
                    containerMinOccurs = (containerMinOccurs > 0) ? 1 : 0;
                    mainSeq.Add(GenerateSeqElement("DocumentTables", null, tables, containerMinOccurs));
                }

                // Passing -1 leaves the root at the default minOccurs.
                XmlSchemaElement root = GenerateSeqElement(SIMPLE_SCHEMA_ROOT_ELEMENT, null, mainSeq, -1);

                m_xmlSchema.Items.Add(root);
            }
            else
            {
                // Other modes read output.xsd from the folder that holds the brand's config file.
                string directoryName = System.IO.Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath());
                m_xmlSchema = Config.XmlMapping.InputSchema.GetSchemaFromFile(System.IO.Path.Combine(directoryName, SCHEMA_FILENAME), false);
            }
        }

        public void Save(string sSchemaFilePath, string sXmlSampleFilePath)
        {
            // Until the build methods run, the schema and sample are still the empty objects
            // created in the constructor.
            InputSchema.Save(sSchemaFilePath, m_xmlSchema, null, sXmlSampleFilePath, m_SampleXml, true);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Fields arrive as object[] because batch fields and index fields are different types.
        /// Each is identified by exact type, so any other type leaves name, type and Required
        /// empty.
        /// </summary>
        private XmlSchemaElement GenerateFieldsSequence(string sElementName, string sBatchName, object[] oFieldsArr, out int containerMinOccurs)
        {
            //If no value is required in any of the Fields,minimum occurs of the parent will be atleast 0.Otherwise 1.
            //Change of Occurs value will help us in finding if output needs to be generated only against at least one notNull value , which is provided from ZENRATOR, in PRINOLOR.
            var seq = new System.Collections.Generic.List<XmlSchemaElement>();
            int minOccurs = 0;

            foreach (Object obj in oFieldsArr)
            {
                string fldName = string.Empty;
                string fldTypeName = string.Empty;
                string fldReq = string.Empty;

                if (obj.GetType() == typeof(BatchFieldDefinition))
                {
                    BatchFieldDefinition batchFld = (BatchFieldDefinition)obj;
                    fldName = batchFld.Name;
                    fldTypeName = batchFld.FieldTypeName;
                    fldReq = batchFld.Required;
                }
                else if (obj.GetType() == typeof(IndexFieldDefinition))
                {
                    IndexFieldDefinition batchIndField = (IndexFieldDefinition)obj;
                    fldName = batchIndField.Name;
                    fldTypeName = batchIndField.FieldTypeName;
                    fldReq = batchIndField.Required;
                }

                // The field type is looked up by name within the given batch class.
                FieldType fldType = ACMetadataWrapper.GetFieldType(fldTypeName, sBatchName);

                int iMaxStrLength, iMaxDigitLength, iMaxDecimalLength;
                // GetXmlType returns "string" with all lengths -1, so fields take the plain
                // xs:string branch below.
                string xmlType = GetXmlType(fldType, out iMaxStrLength, out iMaxDigitLength, out iMaxDecimalLength);

                XmlSchemaElement fldEl = new XmlSchemaElement();
                AddAnnotation(fldEl, fldName);
                fldEl.Name = FieldName2XmlTagName(fldName);
                // A Required value of "1" makes the field mandatory; any other value makes it
                // optional.
                fldEl.MinOccurs = fldReq == "1" ? 1 : 0;
                // Counts required fields. For example, three fields with one required give 1,
                // which makes the section required.
                minOccurs += (int)fldEl.MinOccurs;
                //restrict the field's length
                if (xmlType != null)
                {
                    // A length other than -1 yields an anonymous simple type that restricts the
                    // base type with an xs:length facet of that value.
                    if (iMaxStrLength != -1)
                    {
                        XmlSchemaSimpleType type = new XmlSchemaSimpleType();
                        fldEl.SchemaType = type;
                        XmlSchemaSimpleTypeRestriction r = new XmlSchemaSimpleTypeRestriction();
                        r.BaseTypeName = new XmlQualifiedName(xmlType, SCHEMA_NAMESPACE);
                        XmlSchemaLengthFacet slf = new XmlSchemaLengthFacet()
                        {
                            Value = iMaxStrLength.ToString()
                        };
                        r.Facets.Add(slf);
                        type.Content = r;
                    }
                    else
                    {
                        fldEl.SchemaTypeName = new XmlQualifiedName(xmlType, SCHEMA_NAMESPACE);
                    }
                }
                seq.Add(fldEl);
            }

            // Any required field makes the whole section required; with none, the section is
            // optional.
            containerMinOccurs = (minOccurs > 0) ? 1 : 0;
            return GenerateSeqElement(sElementName, null, seq, containerMinOccurs);
        }

        private XmlSchemaElement GenerateSeqElement(string sElementName, string sAnnotation, XmlSchemaElement elem, int minOccurs)
        {
            var list = new System.Collections.Generic.List<XmlSchemaElement>();
            list.Add(elem);
            return GenerateSeqElement(sElementName, sAnnotation, list, minOccurs);
        }

        /// <summary>
        /// Wraps the elements, in list order, in an anonymous complex type holding a sequence. A
        /// minOccurs of -1 keeps the default, and a null annotation adds none.
        /// </summary>
        private XmlSchemaElement GenerateSeqElement(string sElementName, string sAnnoText, System.Collections.Generic.List<XmlSchemaElement> elemList, int minOccurs)
        {
            XmlSchemaElement rootEl = new XmlSchemaElement();
            XmlSchemaComplexType complex1 = new XmlSchemaComplexType();
            XmlSchemaSequence seq = new XmlSchemaSequence();

            rootEl.Name = sElementName;
            rootEl.SchemaType = complex1;
            if (minOccurs != -1)
                rootEl.MinOccurs = minOccurs;
            if (sAnnoText != null)
                AddAnnotation(rootEl, sAnnoText);

            elemList.ForEach((XmlSchemaElement elem) => { seq.Items.Add(elem); });

            complex1.Particle = seq;

            return rootEl;
        }

        /// <summary>
        /// Convert a Batch Class or Document Class field's xml tag names. Conversion rule is:
        /// 'normal chars' in the field names will be kept as is. All special chars (such as 
        /// blank chars) will be converted into HEX values starting with an underscore '_'.
        /// </summary>
        public string FieldName2XmlTagName(string sFieldName)
        {
            // Lists XML name start characters. The underscore and hyphen are not included, so they
            // are escaped too, which keeps the escape character unambiguous when decoding.
            string xmlnameChar = @":A-Za-z\u00C0-\u00D6\u00D8-\u00F6\u00F8-\u02FF\u0370-\u037D\u037F-\u1FFF\u200C-\u200D\u2070-\u218F\u2C00-\u2FEF\u3001-\uD7FF\uF900-\uFDCF\uFDF0-\uFFFD";
            // Applied to the first character only. If that character cannot start a name, {0,1}
            // matches it; otherwise the match is empty, the evaluator returns an empty string, and
            // the character stays unchanged. The name must be non-empty for Substring(0, 1).
            var regF = new System.Text.RegularExpressions.Regex(string.Format(@"^[^{0}]{{0,1}}", xmlnameChar));
            string first = regF.Replace(sFieldName.Substring(0, 1), FieldName2XmlMatchEvaluatorMethod);

            // The rest of the name may also hold digits, dots and the other name characters, and
            // each run of disallowed characters is escaped as a whole. For example, "1st Name"
            // becomes "_0031" plus "st__Name".
            var regR = new System.Text.RegularExpressions.Regex(string.Format(@"[^{0}\.0-9\u00B7\u0300-\u036F\u203F-\u2040]+", xmlnameChar));
            string rest = regR.Replace(sFieldName.Substring(1), FieldName2XmlMatchEvaluatorMethod);
            return first + rest;
        }

        public string FieldName2XmlMatchEvaluatorMethod(System.Text.RegularExpressions.Match match)
        {
            if (match.Success)
            {
                char[] cs = match.Value.ToCharArray();
                string hexStr = System.String.Empty;
                System.Text.StringBuilder outStr = new System.Text.StringBuilder();
                foreach (char c in cs)
                {
                    // A space becomes two underscores rather than its hex code.
                    if (c == ' ')
                    {
                        outStr.Append(XmlNamesQuote);
                        outStr.Append(XmlNamesQuote); //two underscores '__' for the space chars
                    }
                    else
                    {
                        var code = (int)c;
                        // Uses lower-case four-digit hex, so '-' (0x2D) becomes "_002d".
                        hexStr = System.String.Format("{0}{1:x4}", XmlNamesQuote, code);
                        outStr.Append(hexStr);
                    }
                }
                return outStr.ToString();
            }
            return System.String.Empty;
        }

        /// <summary>
        /// Convert a Xml tag's name back to native field names.
        /// </summary>
        public string XmlTagName2FieldName(string sXmlTagName)
        {
            string strPattern = String.Empty;
            // Matches an underscore followed by four hex digits, or a double underscore. The hex
            // form is tried first at each position, so "_0031st__Name" decodes back to "1st Name".
            strPattern = String.Format(@"{0}([0-9A-Fa-f]{{4}})|({1}{2})" , XmlNamesQuote, XmlNamesQuote, XmlNamesQuote);
            var reg = new System.Text.RegularExpressions.Regex(strPattern);
            return reg.Replace(sXmlTagName, XmlTagName2FieldNameMatchEvaluatorMethod);
        }
        
        public string XmlTagName2FieldNameMatchEvaluatorMethod(System.Text.RegularExpressions.Match match)
        {
            if (match.Success)
            {
                string hexStr = match.Value;
                System.Text.StringBuilder outStr = new System.Text.StringBuilder();
                if (hexStr == string.Format("{0}{1}", XmlNamesQuote, XmlNamesQuote)) //Space
                {
                    outStr.Append(" ");
                }
                else
                {
                    // Parses the digits after the underscore, so "_0031" gives 0x31, the character
                    // '1'.
                    int code = Int32.Parse(hexStr.Substring(1), System.Globalization.NumberStyles.HexNumber);
                    outStr.Append((char)code);
                }
                return outStr.ToString();
            }
            return String.Empty;
        }
        /// <summary>
        /// Stores the text as xs:documentation, replacing any annotation already set on the
        /// element.
        /// </summary>
        private void AddAnnotation(XmlSchemaElement el, string sAnnoText)
        {
            XmlSchemaAnnotation anno = new XmlSchemaAnnotation();
            XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
            doc.Markup = this.TextToNodeArray(sAnnoText);
            anno.Items.Add(doc);
            el.Annotation = anno;
        }

        private string GetXmlType(FieldType fldType, out int maxStrLength, out int maxDigitLength, out int maxDecimalLength)
        {
            string xmlType = "string";
            maxStrLength = maxDigitLength = maxDecimalLength = -1;

            return xmlType;
        }

        /// <summary>
        /// A new document is created only to produce the text node that holds the annotation text.
        /// </summary>
        public XmlNode[] TextToNodeArray(string text)
        {
            XmlDocument doc = new XmlDocument();
            return new XmlNode[] { doc.CreateTextNode( text ) };
        }
        #endregion
    }

    /// <summary>
    /// Records each schema file's original path and the file name chosen for it, so names can be
    /// checked for clashes. All path and name lookups ignore case through ToLower.
    /// </summary>
    public class IncludedSchemasInfo
    {
        public System.Collections.Generic.List<XmlSchemaExternal> m_xmlSchemaExternalList = null;
        public System.Collections.Generic.List<XmlSchema> m_xmlSchemaList = null;
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,string>> m_origFilePaths2NewFilename = null;
        public int m_fileNameSuffix; // unique file name suffix

        public IncludedSchemasInfo()
        {
            m_xmlSchemaExternalList = new System.Collections.Generic.List<XmlSchemaExternal>();
            m_xmlSchemaList = new System.Collections.Generic.List<XmlSchema>();
            m_origFilePaths2NewFilename = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,string>>();
            m_fileNameSuffix = 1;
        }
        public bool IsSchemaAlreadyAdded(string sSchemaFilePath)
        {
            return m_origFilePaths2NewFilename.Exists(pair => pair.Key.ToLower() == sSchemaFilePath.ToLower());
        }
        public bool IsFileNameAlreadyAdded(string sSchemaNewFileName)
        {
            return m_origFilePaths2NewFilename.Exists(pair => pair.Value.ToLower() == sSchemaNewFileName.ToLower());
        }
        public void AddSchemaPath2FileName(string sSchemaOrigFilePath, string sSchemaNewFileName)
        {
            m_origFilePaths2NewFilename.Add(new System.Collections.Generic.KeyValuePair<string, string>(sSchemaOrigFilePath, sSchemaNewFileName));
        }
        public string GetFileNameForSchemaPath(string sSchemaFilePath)
        {
            // If the path was never added, Find returns a default pair and this yields null.
            return m_origFilePaths2NewFilename.Find(pair => pair.Key.ToLower() == sSchemaFilePath.ToLower()).Value;
        }
        /// <summary>
        /// Returns the bare file name if no stored name matches it; otherwise it appends "_n" and
        /// retries. The result is not recorded here, so the caller must add it with
        /// AddSchemaPath2FileName.
        /// </summary>
        public string GetUniqueSchemaFileName(string sSchemaFilePath)
        {
            string uniqueFName = System.IO.Path.GetFileName(sSchemaFilePath);

            if (!IsFileNameAlreadyAdded(uniqueFName))
            {
                return uniqueFName;
            }

            bool isFileNameAdded = false; 
            int suffix = 1;
            do
            {
                // Each try builds on the previous candidate, so with a.xsd and a_1.xsd taken, the
                // next try is a_1_2.xsd.
                uniqueFName = System.IO.Path.GetFileNameWithoutExtension(uniqueFName) + "_" + suffix + System.IO.Path.GetExtension(uniqueFName);
                suffix++;
                isFileNameAdded = IsFileNameAlreadyAdded(uniqueFName);
            } while (isFileNameAdded);

            return uniqueFName;
        }
    }
}
