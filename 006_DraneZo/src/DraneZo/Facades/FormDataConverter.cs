/*
 * Moves form field data between XML, FDF, XFDF, PDF form fields and rows of a DataTable. The
 * static pair ConvertXmlToFdf and ConvertFdfToXml work on streams alone: XML elements become
 * nested FDF field dictionaries through the recursive AddNodeFields, or flat ones through
 * AddFlatFields, and WriteFields walks field dictionaries back into XML. The instance methods go
 * through the Table property. ReadData parses one stream into a name-to-value dictionary that
 * AddRowFromStream turns into a row, while GetRowValues takes one row back out and WriteData
 * writes it in the chosen format. Table must be set before any instance conversion is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Facades;

namespace DraneZo.Facades
{
	/// <summary>
	/// Converts data between XML, FDF, XFDF and DataTable.
	/// </summary>
	public sealed class FormDataConverter
    {
		/// <summary>
		/// Target of ConvertToDataTable and source of ConvertToStreams; no instance method here
		/// checks it for null.
		/// </summary>
		private System.Data.DataTable dataTable;
		private bool replaceExistingTable;
		private bool createMissingTable;
		/// <summary>
		/// Read only by AddRowFromStream: when true, a source field name with no matching column
		/// first adds a column of the default string type.
		/// </summary>
		private bool createMissingField;
		private bool clearTableBeforeExport;

		/// <summary>
		/// Gets or sets a DataTable for exporting or importing data.
		/// </summary>
		public System.Data.DataTable Table
		{
			get
			{
				return dataTable;
			}
			set
			{
				dataTable = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether missing fields will create when add data
		/// </summary>
		public bool CreateMissingField
		{
			get
			{
				return createMissingField;
			}
			set
			{
				createMissingField = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether an existing table will replace by a new table
		/// when add data
		/// </summary>
		public bool ReplaceExistingTable
		{
			get
			{
				return replaceExistingTable;
			}
			set
			{
				replaceExistingTable = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether destination table will clear before export
		/// </summary>
		public bool ClearTableBeforeExport
		{
			get
			{
				return clearTableBeforeExport;
			}
			set
			{
				clearTableBeforeExport = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether missing table will create when add data
		/// </summary>
		public bool CreateMissingTable
		{
			get
			{
				return createMissingTable;
			}
			set
			{
				createMissingTable = value;
			}
		}

		/// <summary>
		/// Converts XML data to FDF.
		/// </summary>
		/// <param name="sourceXml">Source xml data</param>
		/// <param name="destFdf">Destination fdf data</param>
		public static void ConvertXmlToFdf(System.IO.Stream sourceXml, System.IO.Stream destFdf)
        {
            // A fresh document is created, and its AcroForm field list receives every field built
            // from the XML.
            IInputSource document = PdfObjectFactory.CreateDocument(PdfVersion.v_1_2);
            ((IStreamObject)document.Open().GetCatalog()).GetContext();
            XmlNode xmlNodes;
            SafeXmlDocument xmlDocument = new SafeXmlDocument();
            xmlDocument.Load(sourceXml);
            // The same encoded string names the root element that WriteXml and ConvertFdfToXml
            // write; when it selects a node, the input is read as the flat layout WriteXml
            // produces.
            XmlNode xmlNode = xmlDocument.SelectSingleNode(StringDecoder2.GetString(1581164618));
            if (xmlNode != null)
            {
                AddFlatFields(xmlNode, document.Open().GetCatalog().GetAcroForm().GetFields());
            }
            else
            {
                xmlNodes = xmlDocument.DocumentElement;
                // Only a root whose prefix matches the encoded string gets a namespace manager
                // binding that prefix to the root's own URI, so the encoded XPath below can use
                // it; each node it selects becomes a separate top-level field, and every one of
                // them starts at index 0.
                if (xmlNodes.Prefix == StringDecoder2.GetString(1581113938))
                {
                    XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                    xmlNamespaceManager.AddNamespace(xmlNodes.Prefix, xmlNodes.NamespaceURI);
                    foreach (object selectNode in xmlNodes.SelectNodes(StringDecoder2.GetString(1581079064), xmlNamespaceManager))
                    {
                        AddNodeFields((XmlNode)selectNode, document.Open().GetCatalog().GetAcroForm().GetFields());
                    }
                }
                else
                {
                    // Any other root becomes one top-level field, with its whole subtree nested
                    // under it.
                    AddNodeFields(xmlNodes, document.Open().GetCatalog().GetAcroForm().GetFields());
                }
            }
            // Load is handed the destination only after every field has been added to the
            // document's field list.
            document.Load(destFdf);
        }

		/// <summary>
		/// Converts FDF data to XML.
		/// </summary>
		/// <param name="sourceFdf">Source fdf data</param>
		/// <param name="destXml">Destination xml data</param>
		public static void ConvertFdfToXml(System.IO.Stream sourceFdf, System.IO.Stream destXml)
		{
			PdfDocument3 document = new PdfDocument3(sourceFdf);
			// Writes an indented UTF-8 document whose root uses the same encoded name that
			// ConvertXmlToFdf checks for, with the field tree nested inside it by WriteFields.
			XmlTextWriter xmlTextWriter = new XmlTextWriter(destXml, System.Text.Encoding.UTF8);
			xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581164618));
			IMutableNodeList fields = document.Open().GetCatalog().GetAcroForm().GetFields();
			WriteFields(fields, xmlTextWriter);
			xmlTextWriter.WriteEndElement();
			// Close also closes destXml, so the caller cannot write to that stream afterwards.
			xmlTextWriter.Close();
		}

		/// <summary>
		/// Adds one table row for each source stream.
		/// </summary>
		/// <param name="sourceStreams">Source streams</param>
		/// <param name="sourceType">Type of the source data</param>
		public void ConvertToDataTable(System.IO.Stream[] sourceStreams, DataType sourceType)
		{
			// Each stream yields exactly one new row, in array order; an empty array adds nothing,
			// and rows added before a failing stream stay in the table.
			foreach (System.IO.Stream sourceStream in sourceStreams)
			{
				AddRowFromStream(sourceStream, sourceType);
			}
		}

		/// <summary>
		/// Imports data into a database. Not supported.
		/// </summary>
		public void ImportIntoDataBase(string connectString, DataType dbType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Exports data from a database. Not supported.
		/// </summary>
		public void ExportFromDataBase(string connectString, DataType dbType)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes each table row into the destination stream of the same index.
		/// </summary>
		/// <param name="destStream">Destination streams</param>
		/// <param name="destType">Type of the destination data</param>
		public void ConvertToStreams(System.IO.Stream[] destStream, DataType destType)
		{
			// The stream count, not the row count, bounds the loop: stream i receives row i, so
			// Table needs at least as many rows as there are streams, and rows beyond that are not
			// written.
			for (int row = 0; row < destStream.Length; row++)
			{
				WriteData(GetRowValues(this.Table, row), destStream[row], destType);
			}
		}

        private static void AddNodeFields(XmlNode nodeField, IMutableNodeList fields)
        {
            // Entry point for a top-level element, which always gets index 0.
            AddNodeFields(nodeField, fields, 0);
        }

        /// <summary>
        /// Builds one field dictionary for each XML element and appends it to fields before filling
        /// it in.
        /// </summary>
        private static void AddNodeFields(XmlNode nodeField, IMutableNodeList fields, int actualIndex)
        {
            // fields is cast to DocumentContext here and in every recursive call, so any list
            // passed in must also be a DocumentContext or the cast throws.
            INamedValueMap field = new DictionaryNode((DocumentContext)fields);
            fields.Add((IStreamObject)field);
            // The field name is the element name followed by its index between two encoded
            // separators, which keeps repeated sibling names distinct.
            field.AddChild(StringDecoder2.GetString(1580565898), (IStreamObject)new EncodedText2((DocumentContext)fields, nodeField.Name + StringDecoder2.GetString(1580709942) + actualIndex.ToString() + StringDecoder2.GetString(1580709332)));
            if (nodeField.HasChildNodes)
            {
                // Only an element whose sole child is a text node stores a value; an element with
                // no children keeps just its name, and any other content, even a single child
                // element, goes into a nested list.
                if (nodeField.ChildNodes.Count == 1 && nodeField.ChildNodes[0].NodeType == XmlNodeType.Text)
                {
                    field.AddChild(StringDecoder2.GetString(1580565914), (IStreamObject)new EncodedText2((DocumentContext)fields, nodeField.InnerText));
                }
                else
                {
                    IMutableNodeList variables = new JsonArrayNode((DocumentContext)fields);
                    field.AddChild(StringDecoder2.GetString(1580231742), (IStreamObject)variables);
                    // Counts how often each child name has been seen so far; for children named a,
                    // b, a the indices passed down are 0, 0 and 1.
                    Dictionary<string, int> strs = new Dictionary<string, int>();
                    foreach (XmlNode childNode in nodeField.ChildNodes)
                    {
                        int num = 0;
                        if (strs.ContainsKey(childNode.Name))
                        {
                            num = strs[childNode.Name];
                        }
                        strs[childNode.Name] = num + 1;
                        AddNodeFields(childNode, variables, num);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the flat layout that WriteXml writes: each child of nodeField becomes one field
        /// whose name comes from an encoded attribute and whose value is the inner text of an
        /// encoded child node.
        /// </summary>
        private static void AddFlatFields(XmlNode nodeField, IMutableNodeList fields)
        {
            foreach (XmlNode name in nodeField.ChildNodes)
            {
                // Every child must be an element carrying this attribute; a text or comment child
                // has no attribute collection, and a missing attribute gives null, so either makes
                // this line throw.
                String partialName = name.Attributes[StringDecoder2.GetString(1580696750)].Value;
                XmlNode xmlNodes = name.SelectSingleNode(StringDecoder2.GetString(1580704460));
                // A missing value node gives an empty string, so the field is still added with
                // both entries.
                String value = String.Empty;
                if (xmlNodes != null)
                {
                    value = xmlNodes.InnerText;
                }
                INamedValueMap field = new DictionaryNode((DocumentContext)fields);
                fields.Add((IStreamObject)field);
                field.AddChild(StringDecoder2.GetString(1580565898), (IStreamObject)new EncodedText2((DocumentContext)fields, partialName));
                field.AddChild(StringDecoder2.GetString(1580565914), (IStreamObject)new EncodedText2((DocumentContext)fields, value));
            }
        }

        /// <summary>
        /// Reverse of AddNodeFields: each field dictionary becomes an element named by its stored
        /// name, and a field holding the nested-list key is recursed into instead of receiving a
        /// value.
        /// </summary>
        private static void WriteFields(IMutableNodeList fields, XmlWriter writer)
        {
            foreach (INamedValueMap field in fields) {
	            // The name is written exactly as stored, so names built by AddNodeFields keep
	            // their index suffix.
	            String partialName = field[StringDecoder2.GetString(1580565898)].GetEpg().ReadLine();
    	        writer.WriteStartElement(partialName);
        	    if (field.ContainsKey(StringDecoder2.GetString(1580231742)))
        	    {
            	    WriteFields(field[StringDecoder2.GetString(1580231742)].GetSdl(), writer);
                }
                else
                {
                    // value stays null when the field has no value key or when neither HasYuv nor
                    // HasEpg is true; HasYuv is tested first, so it wins when both hold.
                    String value = null;
                    if (field.ContainsKey(StringDecoder2.GetString(1580565914)))
                    {
                        IStreamObject variant = field[StringDecoder2.GetString(1580565914)];
                        if (variant.HasYuv()) 
                        {
                            value = variant.GetYuv().ToString();
                        }
                        else
                        {
                            if (variant.HasEpg())
                            {
                                value = variant.GetEpg().ReadToken();
                            }
                        }
                    }
                    writer.WriteString(value);
                }
                writer.WriteEndElement();
			}
		}

		private void AddRowFromStream(System.IO.Stream source, DataType sourceType)
        {
            String key;
            DefaultValueDictionary<string, string> strs = ReadData(source, sourceType);
            // With CreateMissingField off, a source name with no matching column makes the row
            // assignment below throw, and the row is never added.
            if (this.CreateMissingField) {
	            foreach (string index in strs.Keys) {
		            key = index;
		            if (this.Table.Columns.Contains(key)) {
			            continue;
		            }
		            this.Table.Columns.Add(key);
	            }
            }
            // NewRow takes the table's current schema, so any missing columns have to be added
            // before this call.
            DataRow dataRow = this.Table.NewRow();
            foreach (string str in strs.Keys) {
	            dataRow[str] = strs[str];
            }
            // Columns the source did not mention keep their default values in the new row.
            this.Table.Rows.Add(dataRow);
		}

		private void WriteData(DefaultValueDictionary<string, string> table, Stream destStream, DataType destType)
        {
            // PDF is accepted by ReadData but not here; any type other than XML, FDF or XFDF
            // throws a PdfException with an encoded message.
            switch (destType)
            {
                case DataType.XML:
                {
                    WriteXml(table, destStream);
                    break;
                }
                case DataType.FDF:
                {
                    WriteFdf(table, destStream);
                    break;
                }
                case DataType.XFDF:
                {
                    WriteXfdf(table, destStream);
                    break;
                }
                default:
                {
                    throw (new PdfException(StringDecoder2.GetString(1581079077)));
                }
            }
		}

		private DefaultValueDictionary<string, string> ReadData(Stream source, DataType sourceType)
        {
            DefaultValueDictionary<string, string> strs;
            // Each branch returns a flat name-to-value dictionary, so AddRowFromStream does not
            // depend on the source format.
            switch (sourceType)
            {
                case DataType.PDF:
                {
                    strs = ReadPdf(source);
                    break;
                }
                case DataType.XML:
                {
                    strs = ReadXml(source);
                    break;
                }
                case DataType.FDF:
                {
                    strs = ReadFdf(source);
                    break;
                }
                case DataType.XFDF:
                {
                    strs = ReadXfdf(source);
                    break;
                }
                default:
                {
                    throw (new PdfException(StringDecoder2.GetString(1581079252)));
                }
            }
            return strs;
		}

		/// <summary>
		/// Takes every column of the given row as a string; a DBNull cell becomes an empty string,
		/// and a row index past the end throws.
		/// </summary>
		private DefaultValueDictionary<string, string> GetRowValues(DataTable table, int row)
        {
            DataColumn column;
            DefaultValueDictionary<string, string> strs = new DefaultValueDictionary<string, string>();
            foreach (DataColumn column2 in table.Columns)
            {
                column = column2;
                strs[column.ColumnName] = table.Rows[row][column.ColumnName].ToString();
			}
            return strs;
        }

        /// <summary>
        /// Writes the shape that AddFlatFields and ReadXml read: one entry element per key, with
        /// the key in an encoded attribute and the value in a nested element.
        /// </summary>
        private void WriteXml(DefaultValueDictionary<string, string> table, Stream destStream)
        {
            XmlTextWriter xmlTextWriter = new XmlTextWriter(destStream, System.Text.Encoding.UTF8);
            xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581164618));
            foreach (string key in table.Keys)
            {
                String str = key;
                xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581164947));
                xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580696750), str);
                xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580704460));
                xmlTextWriter.WriteString(table[str]);
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            // Closing the writer also closes destStream.
            xmlTextWriter.Close();
		}

		/// <summary>
		/// Same entry layout as WriteXml, wrapped in an extra outer element whose name and
		/// attribute value are the encoded strings ReadXfdf binds as namespace prefix and URI.
		/// </summary>
		private void WriteXfdf(DefaultValueDictionary<string, string> table, Stream destStream)
        {
            XmlTextWriter xmlTextWriter = new XmlTextWriter(destStream, System.Text.Encoding.UTF8);
            xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581165004));
            xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1581164993));
            xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581164618));
            foreach (string key in table.Keys)
            {
                String str = key;
                xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1581164947));
                xmlTextWriter.WriteAttributeString(StringDecoder2.GetString(1580696750), str);
                xmlTextWriter.WriteStartElement(StringDecoder2.GetString(1580704460));
                xmlTextWriter.WriteString(table[str]);
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.Close();
		}

		/// <summary>
		/// Builds a fresh document and adds one flat field per key, with name and value stored as
		/// encoded text; unlike AddNodeFields it sets entries with SetChild on the catalog's
		/// context.
		/// </summary>
		private void WriteFdf(DefaultValueDictionary<string, string> table, Stream destStream)
        {
			IInputSource doc = PdfObjectFactory.CreateDocument(PdfVersion.v_1_2);
            DocumentContext context = ((IStreamObject)doc.Open().GetCatalog()).GetContext();
            INamedValueMap field;

            foreach (string key in table.Keys)
            {
                field = new DictionaryNode(context);
                field.SetChild(StringDecoder2.GetString(1580565898), (IStreamObject)new EncodedText2(context, key));
                field.SetChild(StringDecoder2.GetString(1580565914), (IStreamObject)new EncodedText2(context, table[key]));
                doc.Open().GetCatalog().GetAcroForm().GetFields().Add((IStreamObject)field);
            }
            // Load is handed the destination only after every key has become a field.
            doc.Load(destStream);
		}

		/// <summary>
		/// Reads filled form fields from a PDF through Document.Form, keyed by each field's partial
		/// name.
		/// </summary>
		private DefaultValueDictionary<string, string> ReadPdf(Stream source)
        {
            Field field = null;
            DefaultValueDictionary<string, string> table = new DefaultValueDictionary<string, string>();
            Document document = new Document(source);
            foreach (Field field2 in document.Form)
            {
                field = field2;
                if (field == null)
                {
                    continue;
                }
                // Fields under different parents that share a partial name are written to the same
                // key.
                table[field.PartialName] = field.Value;
            }
            return table;
		}

		private DefaultValueDictionary<string, string> ReadXml(Stream source)
        {
            DefaultValueDictionary<string, string> strs = new DefaultValueDictionary<string, string>();
            SafeXmlDocument xmlDocument = new SafeXmlDocument();
            xmlDocument.Load(source);
			// Each node selected by the encoded XPath is treated as a value element.
			foreach (XmlElement xmlElement in xmlDocument.SelectNodes(StringDecoder2.GetString(1581079175)))
			{
				if (xmlElement == null)
				{
					continue;
				}
				// The key comes from the parent of each selected node, so every match needs an
				// element parent carrying the encoded attribute, or this line throws.
				String str = ((XmlElement)xmlElement.ParentNode).Attributes[StringDecoder2.GetString(1580696750)].Value;
				String innerText = xmlElement.InnerText;
				if (innerText == null)
				{
					innerText = String.Empty;
				}
				strs[str] = innerText;
			}
            return strs;
		}

        private DefaultValueDictionary<string, string> ReadXfdf(Stream source)
        {
            String value;
            DefaultValueDictionary<string, string> strs = new DefaultValueDictionary<string, string>();
            SafeXmlDocument xmlDocument = new SafeXmlDocument();
            xmlDocument.Load(source);
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // Binds the encoded prefix to the encoded URI that WriteXfdf also writes, so the
            // encoded XPath below can match the prefixed nodes.
            xmlNamespaceManager.AddNamespace(StringDecoder2.GetString(1581165004), StringDecoder2.GetString(1581164993));
            foreach (XmlElement xmlElement in xmlDocument.SelectNodes(StringDecoder2.GetString(1581079209), xmlNamespaceManager))
            {
                if (xmlElement == null)
                {
                    continue;
                }
                // As in ReadXml, the key is read from the parent of each match, which must carry
                // the encoded attribute.
                String str = ((XmlElement)xmlElement.ParentNode).Attributes[StringDecoder2.GetString(1580696750)].Value;
                value = xmlElement.InnerText;
                if (value == null)
                {
                    value = String.Empty;
                }
                strs[str] = value;
            }
            return strs;
		}

		/// <summary>
		/// Reads the flat fields of an FDF stream, taking each value the same way WriteFields does.
		/// </summary>
		private DefaultValueDictionary<string, string> ReadFdf(Stream source)
        {
            DefaultValueDictionary<string, string> strs = new DefaultValueDictionary<string, string>();
            PdfDocument3 document = new PdfDocument3(source);
            foreach (INamedValueMap field in document.Open().GetCatalog().GetAcroForm().GetFields())
            {
                if (field == null)
                {
                    continue;
                }
                string str = field[StringDecoder2.GetString(1580565898)].GetEpg().ReadLine();
                String value = null;
                if (field.ContainsKey(StringDecoder2.GetString(1580565914)))
                {
                    IStreamObject variable = field[StringDecoder2.GetString(1580565914)];
                    if (variable.HasYuv())
                    {
                        value = variable.GetYuv().ToString();
                    }
                    else if (variable.HasEpg())
                    {
                        value = variable.GetEpg().ReadToken();
                    }
                }
				// Fields without a usable value are left out entirely, whereas ReadXml and
				// ReadXfdf store an empty string.
				if (value != null) {
	                strs[str] = value;
				}
			}
            return strs;
		}

		/// <summary>
		/// Passes straight through to ConvertToStreams with the same arguments, so the same
		/// stream-to-row rules apply.
		/// </summary>
		public void ConvertOStreams(Stream[] destStream, DataType destType)
		{
			this.ConvertToStreams(destStream, destType);
		}
	}
}
