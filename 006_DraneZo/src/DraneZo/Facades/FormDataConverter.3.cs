/*
 * Moves form field values between XFDF or plain XML text, FDF documents, PDF forms, an in-memory
 * DataTable and OLE DB or ODBC databases. The public static conversions turn a whole stream
 * directly into XML or FDF by walking nested nodes or FDF kids recursively. The instance methods
 * all go through the Table property. ConvertToDataTable parses each source stream into a
 * name-to-value dictionary and appends one row per stream. ConvertToStreams turns row i back into
 * a dictionary and writes it to destination stream i, while the database methods select rows into
 * the table or insert its rows. Table must be set before any instance method runs, and the four
 * flags control how missing columns, missing or existing tables, and existing rows are handled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides convert between form data stream
    /// </summary>
    /// <remarks>
    /// <para>Supported source streams:</para>
    /// 	<list type="number">
    /// 		<description></description>
    /// 		<item>
    /// 			<description>XML stream which conforms to SchemaType.XFDF specification.</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>Fill forms data stream (FDF):</description>
    /// 		</item>
    /// 	</list>
    /// <para></para>
    /// <para>Supported destination types:</para>
    ///     <list type="number">
    /// 		<description></description>
    /// 		<item>
    /// 			<description>XML streams conformed to SchemaType.XFDF specification</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>Fill forms data stream (FDF):</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>XML streams conformed to XmlSchemaType:XML specification</description>
    /// 		</item>
    /// 		<item>
    /// 			<description>Database tables</description>
    /// 		</item>
    /// 	</list>
    /// </remarks>
    public sealed class FormDataConverter
    {
        /// <summary>
        /// Gets/sets datatable object
        /// </summary>
        private DataTable dataTable;

        /// <summary>
        /// When true, ApplyImportCommand issues DROP TABLE first and then creates the table once it
        /// is found missing, even if CreateMissingTable is false.
        /// </summary>
        private bool _ReplaceExistingTable = false;

        /// <summary>
        /// Read only by BuildForDataTable; when false, a parsed field with no matching column makes
        /// the row assignment throw instead of adding the column.
        /// </summary>
        private bool _CreateMissingField;

        /// <summary>
        /// Consulted by ApplyImportCommand only after the destination table has been found missing;
        /// defaults to false.
        /// </summary>
        private bool _CreateMissingTable;

        /// <summary>
        /// Read only by ExportFromDataBase, which empties Table.Rows before the SELECT appends to
        /// it, so repeated exports do not stack copies of the same rows.
        /// </summary>
        private bool _ClearTableBeforeExport = false;
        /// <summary>
        /// Datatable which can store field's values and use for export to destination stream, or import from source stream.
        /// </summary>
        public DataTable Table { get { return this.dataTable; } set { this.dataTable = value; } }
        /// <summary>
        /// Gets/Sets a bool value specified whether creates a missing field to the datatable or not
        /// </summary>
        public bool CreateMissingField
        {
            get { return _CreateMissingField; }
            set { _CreateMissingField = value; }
        }
        /// <summary>
        /// Gets/sets a bool value specified whether replaces existing table in destination database.
        /// </summary>
        public bool ReplaceExistingTable
        {
            get { return _ReplaceExistingTable; }
            set { _ReplaceExistingTable = value; }
        }
        /// <summary>
        /// Gets/sets a bool value specified whether clears all the records in the table before export..
        /// </summary>
        public bool ClearTableBeforeExport
        {
            get { return _ClearTableBeforeExport; }
            set { _ClearTableBeforeExport = value; }
        }
        /// <summary>
        /// Gets/sets a bool value specified whether create a new datatable if the table specified.
        /// </summary>
        public bool CreateMissingTable
        {
            get { return _CreateMissingTable; }
            set { _CreateMissingTable = value; }
        }

        /// <summary>
        /// Converts a XML/XFDF stream to FDF data stream.
        /// </summary>
        /// <param name="sourceXml">The XML/XFDF data stream.</param>
        /// <param name="destFdf">The FDF data stream.</param>
        public static void ConvertXmlToFdf(Stream sourceXml, Stream destFdf)
        {
            // Empty FDF document; the field array in its catalog's FDF dictionary receives one
            // field dictionary per XFDF field or XML node below.
            IContentLoader doc = PdfObjectFactory.CreateFdf(PdfVersion.v_1_2);
            ((IDocumentObject)doc.GetDocument().GetCatalog()).GetOwner();

            XmlNode xfdfSubNode;
            XmlSourceDocument xfdfDoc = new XmlSourceDocument();
            // The whole source is parsed before any field is built, so malformed XML throws before
            // destFdf is touched.
            xfdfDoc.Load(sourceXml);
            // If this is a .net-xfdf
            XmlNode xfdfNode = xfdfDoc.SelectSingleNode(XmlConsts.XFDF);
            // An XFDF element at the top of the document means flat name/value fields; any other
            // document element is treated as an arbitrary tree of nodes.
            if (xfdfNode != null)
                BuildFdfForXfdfField(xfdfNode, doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields());
            // else if this is an xmlschema-xfdf
            else
            {
                xfdfSubNode = xfdfDoc.DocumentElement;

                // The "default" prefix must be registered with a namespace manager, otherwise the
                // prefixed XPath below cannot resolve and SelectNodes throws.
                if (xfdfSubNode.Prefix == "default")
                {
                    XmlNamespaceManager mgr = new XmlNamespaceManager(xfdfDoc.NameTable);
                    mgr.AddNamespace(xfdfSubNode.Prefix, xfdfSubNode.NamespaceURI);

                    // Each matched field element becomes its own top-level FDF field tree, built
                    // at position 0.
                    XmlNodeList nodes = xfdfSubNode.SelectNodes(@"default:xfdfRoot/default:field", mgr);

                    foreach (XmlNode child in nodes)
                    {
                        BuildFdfForXmlField(child, doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields());
                    }
                }
                else
                    BuildFdfForXmlField(xfdfSubNode, doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields());

            }
            // Called only after every field has been attached, and it is given destFdf, so the
            // destination receives the complete document.
            doc.Load(destFdf);
        }

        /// <summary>
        /// Converts a fill forms data (FDF) stream to XML/XFDF data stream.
        /// </summary>
        /// <param name="sourceFdf">The FDF data stream.</param>
        /// <param name="destXml">The XML/XFDF data stream</param>
        public static void ConvertFdfToXml(Stream sourceFdf, Stream destXml)
        {
            FdfDocument doc = new FdfDocument(sourceFdf);
            // The writer is closed at the end, which flushes it and, as XmlTextWriter does, also
            // closes destXml, so the caller cannot append to that stream afterwards.
            XmlTextWriter writer = new XmlTextWriter(destXml, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();
            writer.WriteStartElement(XmlConsts.XFDF);

            // Every top-level FDF field becomes a child element of the XFDF root, and its kids
            // become nested elements.
            BuildXfdfForFdfField(doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields(), writer);

            writer.WriteEndElement();

            writer.Close();
        }

        #region BuildForXml for Fdf method
        /// <summary>
        /// Entry point for tree conversion: the top node always gets position 0, so it is named
        /// with the suffix "_0.".
        /// </summary>
        private static void BuildFdfForXmlField(XmlNode node, IItemList3 parent)
        {
            BuildFdfForXmlField(node, parent, 0);
        }

        /// <summary>
        /// Makes one FDF field per XML element and adds it to parent before filling it. T is the
        /// element name plus an underscore, the sibling position and a dot, so the second
        /// &lt;item&gt; sibling becomes "item_1.". A node whose only child is text gets that text
        /// as V. Any other node with children gets a KIDS array and recurses. A childless node gets
        /// only T. Attributes are not child nodes, so they never reach the FDF.
        /// </summary>
        private static void BuildFdfForXmlField(XmlNode node, IItemList3 parent, int pos)
        {
            INamedObjectCollection field = new PdfDictionary((INodeBase)parent);

            parent.Add((IDocumentObject)field);

            field.Set(
                XmlConsts.T,
                new PdfString((INodeBase)parent, (node.Name + "_" + pos + ".")));

            if (node.HasChildNodes)
                if ((node.ChildNodes.Count == 1) &&
                    (node.ChildNodes[0].NodeType == XmlNodeType.Text))
                    field.Set(
                        XmlConsts.V,
                        new PdfString((INodeBase)parent, node.InnerText));
                else
                {
                    IItemList3 fields = new DirectPdfArray((INodeBase)parent);

                    field.Set(
                        XmlConsts.KIDS,
                        (IDocumentObject)fields);

                    // Counts siblings per element name so that repeated names get separate
                    // indexes: children a, b, a receive positions 0, 0 and 1.
                    Dictionary<string, int> counter = new Dictionary<string, int>();

                    foreach (XmlNode child in node.ChildNodes)
                    {
                        int _pos = 0;
                        if (counter.ContainsKey(child.Name))
                            _pos = counter[child.Name];
                        counter[child.Name] = _pos + 1;

                        BuildFdfForXmlField(child, fields, _pos);
                    }
                }
        }

        /// <summary>
        /// Turns each child of the XFDF element into one flat FDF field. T comes from its name
        /// attribute, and V comes from the text of its value child, or is an empty string when
        /// there is no value child. Every child must be an element that carries the name attribute;
        /// otherwise reading .Value throws. No KIDS are created, so dotted names stay as single
        /// flat names.
        /// </summary>
        private static void BuildFdfForXfdfField(XmlNode node, IItemList3 parent)
        {
            INamedObjectCollection field;
            foreach (XmlNode child in node.ChildNodes)
            {
                string FdfFieldName = child.Attributes[XmlConsts.attrName].Value;

                XmlNode xmlValue = child.SelectSingleNode(XmlConsts.value);
                string FdfFieldValue = string.Empty;
                if (xmlValue != null)
                    FdfFieldValue = xmlValue.InnerText;

                field = new PdfDictionary((INodeBase)parent);
                parent.Add((IDocumentObject)field);

                field.Set(
                    XmlConsts.T,
                    new PdfString((INodeBase)parent, FdfFieldName));

                field.Set(
                    XmlConsts.V,
                    new PdfString((INodeBase)parent, FdfFieldValue));
            }
        }
        #endregion

        #region BuildForXml for Fdf method
        /// <summary>
        /// Writes each FDF field as an element named after its T string and recurses into KIDS, so
        /// element nesting mirrors the field hierarchy. For a leaf, V supplies the element text:
        /// the GetAttributes string when IsDirty is true, otherwise the GetText string when IsArray
        /// is true. If neither holds, or V is absent, value stays null and WriteString writes no
        /// text, leaving an empty element.
        /// </summary>
        private static void BuildXfdfForFdfField(IItemList3 fields, XmlWriter writer)
        {
            foreach (INamedObjectCollection child in fields)
            {
                string name = child[XmlConsts.T].GetAction().GetString();
                writer.WriteStartElement(name);

                if (child.ContainsKey(XmlConsts.KIDS))
                    BuildXfdfForFdfField(child[XmlConsts.KIDS].GetLayout(), writer);
                else
                {
                    IDocumentObject baseNumber = null;
                    if (child.ContainsKey(XmlConsts.V))
                    {
                        baseNumber = child[XmlConsts.V];
                    }
                    string value = null;

                    if (baseNumber != null)
                    {
                        if (baseNumber.IsDirty())
                            value = baseNumber.GetAttributes().ToString();
                        else if (baseNumber.IsArray())
                            value = baseNumber.GetAction().GetText();
                    }

                    writer.WriteString(value);
                }

                writer.WriteEndElement();
            }
        }

        #endregion

        /// <summary>
        /// Converts form data stream to datatable.
        /// </summary>
        /// <param name="sourceStreams">The form data stream list (XML/XFDF/FDF).</param>
        /// <param name="sourceType">The form data stream type (source stream type)</param>
        public void ConvertToDataTable(Stream[] sourceStreams, DataType sourceType)
        {
            // Appends one row per stream, in array order; every stream is parsed as the same
            // sourceType.
            foreach (Stream sourceStream in sourceStreams)
            {
                BuildForDataTable(sourceStream, sourceType);
            }
        }
        /// <summary>
        /// Converts datatable to connected database.
        /// </summary>
        /// <param name="connectString">The database connect string.</param>
        /// <param name="dbType">The database type (OLEDB, ODBC)</param>
        public void ImportIntoDataBase(string connectString, DataType dbType)
        {
            // Only OLEDB and ODBC are accepted; any other type throws before a connection is
            // opened.
            switch (dbType)
            {
                case DataType.OLEDB:
                    ImputIntoOLEDB(connectString);
                    break;
                case DataType.ODBC:
                    ImputIntoODBC(connectString);
                    break;
                default:
                    throw new ArgumentException("This method can not import into specified database");
            }
        }
        /// <summary>
        /// Converts data in specified database to datatable. It will import all rows in specified source table.
        /// </summary>
        /// <param name="connectString">The database connect string.</param>
        /// <param name="dbType">The database type (OLEDB, ODBC)</param>
        public void ExportFromDataBase(string connectString, DataType dbType)
        {
            // The rows are cleared before dbType is checked, so an unsupported type still leaves
            // Table empty when the exception is thrown.
            if (ClearTableBeforeExport)
            {
                this.Table.Rows.Clear();
            }

            switch (dbType)
            {
                case DataType.OLEDB:
                    ExportFromOLEDB(connectString);
                    break;
                case DataType.ODBC:
                    ExportFromODBC(connectString);
                    break;
                default:
                    throw new ArgumentException("This method can not import into specified database");
            }
        }
        /// <summary>
        /// Converts datatable to formdata stream. Each column of datatable will be add to destination stream as a  field.  Use the first row data of datatable for				destination.
        /// </summary>
        /// <param name="destStream">The destination stream list to restore data</param>
        /// <param name="destType">The destination stream type</param>
        public void ConvertToStreams(Stream[] destStream, DataType destType)
        {
            // Row i of Table goes to destStream[i], so Table needs at least as many rows as there
            // are streams; a shorter table throws on Rows[i], and any extra rows are ignored.
            for (int i = 0; i < destStream.Length; i++)
            {
                BuildStream(BuildDictionary(this.Table, i), destStream[i], destType);
            }
        }

        private void BuildForDataTable(Stream sourceStream, DataType sourceType)
        {
            // Every source type is reduced to a flat name-to-value map first, so nesting in the
            // source is lost here.
            Dictionary<string, string> dataHash = BuildHash(sourceStream, sourceType);

            if (this.CreateMissingField)
            {                // check whether the missing field should be created
                foreach (string name in dataHash.Keys)
                {
                    if (this.Table.Columns.Contains(name))
                    {
                        continue;
                    }

                    // Columns.Add with only a name creates a string column, so values stored
                    // through it stay text.
                    this.Table.Columns.Add(name);
                }
            }

            // At this point every parsed name must exist as a column; otherwise the indexer throws
            // and no row from this stream is added. Columns the source lacks stay DBNull.
            DataRow tempRow = Table.NewRow();

            foreach (string name in dataHash.Keys)
            {
                tempRow[name] = dataHash[name];
            }

            Table.Rows.Add(tempRow);
        }


        /// <summary>
        /// Only XML, FDF and XFDF can be written; PDF and any other type throw.
        /// </summary>
        private void BuildStream(Dictionary<string, string> dataHash, Stream destStream, DataType destType)
        {
            switch (destType)
            {
                case DataType.XML:
                    WriteXmlSchemaType(dataHash, destStream);
                    break;
                case DataType.FDF:
                    WriteFdf(dataHash, destStream);
                    break;
                case DataType.XFDF:
                    WriteXfdfSchemaType(dataHash, destStream);
                    break;
                default:
                    throw new PdfException("This operation is not supported.");
            }
        }

        /// <summary>
        /// PDF is accepted as a source here even though BuildStream cannot write it; unsupported
        /// types fall through the switch to the throw.
        /// </summary>
        private Dictionary<string, string> BuildHash(Stream sourceStream, DataType sourceType)
        {
            switch (sourceType)
            {
                case DataType.PDF:
                    return BuildHashForPdf(sourceStream);
                case DataType.XML:
                    return BuildHashForXmlSchemaType(sourceStream);
                case DataType.FDF:
                    return BuildHashForFdf(sourceStream);
                case DataType.XFDF:
                    return BuildHashForXfdfSchemaType(sourceStream);
            }

            throw new PdfException("This operation is not supported.");
        }


        /// <summary>
        /// Copies every column of one row as a string. DBNull turns into an empty string through
        /// ToString, and a row index past the end throws.
        /// </summary>
        private Dictionary<string, string> BuildDictionary(DataTable sourceTable, int rowPos)
        {
            Dictionary<string, string> dataHash = new Dictionary<string, string>();

            foreach (DataColumn column in sourceTable.Columns)
            {
                // just restrict to one row.
                dataHash[column.ColumnName] = sourceTable.Rows[rowPos][column.ColumnName].ToString();
            }

            return dataHash;
        }

        #region XML schema

        /// <summary>
        /// Writes a flat XFDF root with one field element per entry, holding a name attribute and a
        /// nested value element. This is the shape that BuildHashForXmlSchemaType reads back and
        /// that BuildFdfForXfdfField expects.
        /// </summary>
        private void WriteXmlSchemaType(Dictionary<string, string> dataHash, Stream destStream)
        {
            XmlTextWriter writer = new XmlTextWriter(destStream, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();
            writer.WriteStartElement(XmlConsts.XFDF);

            foreach (string name in dataHash.Keys)
            {
                writer.WriteStartElement(XmlConsts.XFDFField);
                writer.WriteAttributeString(XmlConsts.attrName, name);
                writer.WriteStartElement(XmlConsts.value);
                writer.WriteString(dataHash[name]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            // Close also closes destStream, so each destination stream is finished after one call.
            writer.Close();
        }

        /// <summary>
        /// Same field layout as WriteXmlSchemaType, but wrapped in an XFDFRoot element that carries
        /// one attribute named by XFDFInstance and set to the schema namespace constant.
        /// </summary>
        private void WriteXfdfSchemaType(Dictionary<string, string> dataHash, Stream destStream)
        {
            XmlTextWriter writer = new XmlTextWriter(destStream, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();
            // write .net based XFDF tag
            writer.WriteStartElement(XmlConsts.XFDFRoot);
            // write schematype based attributes
            writer.WriteAttributeString(
                XmlConsts.XFDFInstance,
                XmlConsts.SchemaTypeXfdfNameSpace);

            writer.WriteStartElement(XmlConsts.XFDF);
            foreach (string name in dataHash.Keys)
            {
                writer.WriteStartElement(XmlConsts.XFDFField);
                writer.WriteAttributeString(XmlConsts.attrName, name);
                writer.WriteStartElement(XmlConsts.value);
                writer.WriteString(dataHash[name]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            // Closes the outer XFDFRoot element; the element closed just before it is the XFDF
            // element.
            writer.WriteEndElement();
            writer.Close();
        }
        #endregion

        #region FDF


        /// <summary>
        /// Builds a flat FDF with one field per dictionary entry, holding T as the name and V as
        /// the value. Every object is owned by the catalog's owner, and the document is passed to
        /// destStream only after the loop, so the stream receives all fields at once.
        /// </summary>
        private void WriteFdf(Dictionary<string, string> dataHash, Stream destStream)
        {
            IContentLoader doc = PdfObjectFactory.CreateFdf(PdfVersion.v_1_2);

            INodeBase parent = ((IDocumentObject)doc.GetDocument().GetCatalog()).GetOwner();

            INamedObjectCollection field;
            foreach (string name in dataHash.Keys)
            {
                field = new PdfDictionary(parent);

                field.Add(
                    XmlConsts.T,
                    new PdfString(parent, name));

                field.Add(
                    XmlConsts.V,
                    new PdfString(parent, dataHash[name]));

                // The field is built completely before it is appended to the catalog's field
                // array.
                doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields().Add((IDocumentObject)field);
            }

            // end of method
            doc.Load(destStream);
        }
        #endregion

        #region Pdf type

        /// <summary>
        /// Keys are each field's PartialName, so two fields with the same partial name under
        /// different parents collapse to one entry, and the later value overwrites the earlier one.
        /// Null entries in the form are skipped.
        /// </summary>
        private Dictionary<string, string> BuildHashForPdf(Stream sourceStream)
        {
            Dictionary<string, string> dataHash = new Dictionary<string, string>();

            Document doc = new Document(sourceStream);

            foreach (Field field in doc.Form)
            {
                if (field == null)
                    continue;

                dataHash[field.PartialName] = field.Value;
            }

            return dataHash;
        }
        #endregion

        #region xml schema

        /// <summary>
        /// Collects every value element anywhere in the document and keys it by its parent's name
        /// attribute. Every matched parent must carry that attribute, or reading .Value throws. A
        /// duplicate name keeps the last value seen. An empty value is stored as an empty string,
        /// so its column is set rather than left DBNull.
        /// </summary>
        private Dictionary<string, string> BuildHashForXmlSchemaType(Stream sourceStream)
        {
            string value;

            Dictionary<string, string> dataHash = new Dictionary<string, string>();


            XmlSourceDocument doc = new XmlSourceDocument();
            doc.Load(sourceStream);

            foreach (XmlElement node in doc.SelectNodes("//" + XmlConsts.value))
            {
                if (node == null)
                    continue;

                string name = node.ParentNode.Attributes[XmlConsts.attrName].Value;
                value = node.InnerText;
                if (value == null)
                    value = string.Empty;

                dataHash[name] = value;
            }

            return dataHash;
        }

        /// <summary>
        /// Reads only the value elements at the absolute path xfdf/field/value, naming each by its
        /// parent field's name attribute. Duplicates overwrite earlier entries, and a missing name
        /// attribute throws.
        /// </summary>
        private Dictionary<string, string> BuildHashForXfdfSchemaType(Stream sourceStream)
        {
            string value;

            Dictionary<string, string> dataHash = new Dictionary<string, string>();

            XmlSourceDocument doc = new XmlSourceDocument();
            doc.Load(sourceStream);

            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            mgr.AddNamespace(XmlConsts.XFDFRoot, XmlConsts.SchemaTypeXfdfNameSpace);

            foreach (XmlElement tempNode in doc.SelectNodes(@"/xfdf/field/value", mgr))
            {
                if (tempNode == null)
                    continue;
                string name = tempNode.ParentNode.Attributes[XmlConsts.attrName].Value;
                value = tempNode.InnerText;
                if (value == null)
                    value = string.Empty;

                dataHash[name] = value;
            }

            return dataHash;
        }
        #endregion

        #region fdf
        /// <summary>
        /// Reads only top-level FDF fields, so KIDS are not walked. The value is chosen the same
        /// way as in BuildXfdfForFdfField. A field whose V is absent or of neither form is left out
        /// of the map entirely instead of being stored as empty, so its column stays DBNull in
        /// BuildForDataTable.
        /// </summary>
        private Dictionary<string, string> BuildHashForFdf(Stream sourceStream)
        {
            string value;

            Dictionary<string, string> dataHash = new Dictionary<string, string>();

            FdfDocument doc = new FdfDocument(sourceStream);

            foreach (INamedObjectCollection node in doc.GetDocument().GetCatalog().GetFdfDictionary().GetFields())
            {
                if (node == null)
                    continue;

                // Every top-level field must have a T entry; otherwise the indexer lookup fails
                // before the V check runs.
                string name = node[XmlConsts.T].GetAction().GetString();

                value = null;

                if (node.ContainsKey(XmlConsts.V))
                {
                    IDocumentObject baseTemp = node[XmlConsts.V];
                    if (baseTemp.IsDirty())
                        value = baseTemp.GetAttributes().ToString();
                    else if (baseTemp.IsArray())
                        value = baseTemp.GetAction().GetText();
                }

                if (value != null)
                    dataHash[name] = value;
            }
            return dataHash;
        }

        #endregion

        #region ApplyCommand

        /// <summary>
        /// Opens the connection at once. The returned command carries it, and ApplyExportCommand or
        /// ApplyImportCommand closes it in a finally block.
        /// </summary>
        private IDbCommand buildOleDbCommand(string connectString)
        {
            OleDbConnection connection = new OleDbConnection();
            connection.ConnectionString = connectString;
            connection.Open();
            return new OleDbCommand() { Connection = connection };  ;
        }

        /// <summary>
        /// ODBC counterpart of buildOleDbCommand, with the same open-then-hand-over ownership.
        /// </summary>
        private IDbCommand buildOdbcCommand(string connectString)
        {
            OdbcConnection connection = new OdbcConnection();
            connection.ConnectionString = connectString;
            connection.Open();
            return new OdbcCommand() { Connection = connection }; ;
        }

        /// <summary>
        /// Save All data in DataBase to DataTable
        /// </summary>
        private void ExportFromOLEDB(string connectString)
        {
            // Opens an OLE DB connection and reads the table into Table; the connection is closed
            // by ApplyExportCommand.
            ApplyExportCommand(buildOleDbCommand(connectString));
        }

        private void ExportFromODBC(string connectString)
        {
            // Opens an ODBC connection and reads the table into Table; the connection is closed by
            // ApplyExportCommand.
            ApplyExportCommand(buildOdbcCommand(connectString));
        }


        private void ImputIntoOLEDB(string connectString)
        {
            // Opens an OLE DB connection and writes Table's rows; the connection is closed by
            // ApplyImportCommand.
            ApplyImportCommand(buildOleDbCommand(connectString));
        }

        private void ImputIntoODBC(string connectString)
        {
            // Opens an ODBC connection and writes Table's rows; the connection is closed by
            // ApplyImportCommand.
            ApplyImportCommand(buildOdbcCommand(connectString));
        }

        /// <summary>
        /// Selects exactly Table's own columns from the database table of the same name, so reader
        /// ordinal i lines up with Table column i. For example, columns Name and Age in table
        /// People give SELECT [Name], [Age] FROM People. Every value is stored as its ToString
        /// form, so DBNull becomes an empty string. With no columns, the select list is empty and
        /// the query fails.
        /// </summary>
        private void ApplyExportCommand(IDbCommand command)
        {
            string names = ToString();
            command.CommandText = string.Format("SELECT {0} FROM {1}", names, Table.TableName);

            IDataReader reader = null;
            try
            {
            reader = command.ExecuteReader();

            while (reader.Read())
            {
                DataRow tempRow = Table.NewRow();

                for (int i = 0; i < Table.Columns.Count; i++)
                {
                    tempRow[i] = reader[i].ToString();
                }

                Table.Rows.Add(tempRow);
            }

            }
            finally
            {
                if (reader != null)
                    reader.Close();
                // Runs even when the query fails, so the connection opened by the build method is
                // always released.
                command.Connection.Close();
            }

        }

        /// <summary>
        /// Private, so it only shadows object.ToString for calls made inside this class. It joins
        /// the bracket-quoted column names with ", ": columns A and B]x give "[A], [B]]x]". It
        /// returns null, not an empty string, when Table has no columns.
        /// </summary>
        private string ToString()
        {
            string tempName;
            string names = null;

            foreach (DataColumn column in Table.Columns)
            {
                tempName = QuoteName(column.ColumnName);

                if (names == null)
                    names = tempName;
                else
                    names = names + ", " + tempName;
            }

            return names;
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket inside it: "a]b" becomes
        /// "[a]]b]".
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }


        #endregion

        #region DB Exception helper method
        /// <summary>
        /// Probes with SELECT TOP 1 on the unquoted table name. A reader that opens counts as an
        /// existing table even when it returns zero rows. Any exception from the query, whatever
        /// its cause, yields false, and the inner finally still closes the reader.
        /// </summary>
        private bool IsTableExisted(IDbCommand command, string tableName)
        {
            try
            {
                command.CommandText = "SELECT TOP 1 * FROM " + tableName;

                IDataReader reader = null;
                try
                {
                    reader = command.ExecuteReader();

                    if (reader != null)
                    {
                        return true;
                    }

                    return false;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Works in a fixed order on one command and connection: an optional drop, an existence
        /// probe, an optional CREATE, and then one INSERT per row. Each step overwrites
        /// CommandText, so the steps cannot overlap.
        /// </summary>
        private void ApplyImportCommand(IDbCommand command)
        {
            try
            {
            // If Reaplace Existing Table . It will clear old table.
            if (this.ReplaceExistingTable)
            {
                // An error from DROP TABLE is caught and passed to DictionaryHelper.CheckException
                // instead of leaving this method directly.
                try
                {
                    command.CommandText = "DROP TABLE " + this.Table.TableName;

                    command.ExecuteNonQuery();

                }
                catch (Exception exp)
                {
					DictionaryHelper.CheckException(exp);
					// Ignore to delete table if table does not exist		
				}
            }

            if (!this.IsTableExisted(command, this.Table.TableName))
            {
                // ReplaceExistingTable alone is enough to recreate the table after the drop. When
                // neither flag is set, nothing is created, and the inserts rely on the table
                // already existing.
                if (this.CreateMissingTable || this.ReplaceExistingTable)
                {
                    string fieldList = string.Empty;

                    foreach (DataColumn column in this.Table.Columns)
                    {
                        string name = column.ColumnName;

                        if (fieldList != string.Empty)
                        {
                            fieldList += ", ";
                        }

                        // Every column is created as TEXT, matching the string values that get
                        // inserted: for example "[Name] TEXT, [Age] TEXT".
                        fieldList += QuoteName(name) + " TEXT";
                    }

                    command.CommandText = "CREATE TABLE " + this.Table.TableName + "(" + fieldList + ")";

                    command.ExecuteNonQuery();
                }
            }

            string names = this.ToString();

            foreach (DataRow row in this.Table.Rows)
            {
                string valueList = null, tempValue;
                // Clearing per row means each INSERT binds only this row's values. The unnamed
                // parameters are positional, added in column order to match the ? markers and the
                // names list.
                command.Parameters.Clear();

                foreach (DataColumn column in this.Table.Columns)
                {
                    tempValue = "?";

                    IDbDataParameter parameter = command.CreateParameter();
                    // Convert.ToString turns DBNull into an empty string, so empty cells are
                    // inserted as "" and not as NULL.
                    parameter.Value = Convert.ToString(row[column.ColumnName]);
                    command.Parameters.Add(parameter);

                    if (valueList == null)
                        valueList = tempValue;
                    else
                        valueList = valueList + ", " + tempValue;
                }

                // With two columns in table People this builds INSERT INTO [People] ([Name],
                // [Age]) VALUES(?, ?).
                command.CommandText = String.Format("INSERT INTO [{0}] ({1}) VALUES({2})", this.Table.TableName, names, valueList);

                command.ExecuteNonQuery();
            }

            }
            finally
            {
                // Runs even when the drop, create or an insert fails, so the connection is always
                // released.
                command.Connection.Close();
            }

        }

        /// <summary>
        /// Forwards both arguments unchanged to ConvertToStreams, so it has the same row-per-stream
        /// rules.
        /// </summary>
        public void ConvertOStreams(Stream[] destStream, DataType destType)
        {
            this.ConvertToStreams(destStream, destType);
        }

    }

}
