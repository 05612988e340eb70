/*
 * Moves form field values between PDF forms, FDF, XFDF and XML files, a DataTable and OLE DB or
 * ODBC databases. The static methods convert XML and FDF into each other directly, building or
 * walking the FDF field list as a tree of dictionaries. The instance methods centre on Table.
 * ConvertToDataTable reads one stream per row through ReadValues, and ConvertToStreams writes row
 * i to stream i through WriteValues. ImportIntoDataBase and ExportFromDataBase open a connection,
 * run SQL built from Table's name and columns, and then close it. The four flags control column
 * creation, table dropping and creation, and row clearing. Table must be assigned before any
 * instance method runs.
 */
namespace DraneZo.Facades;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using DraneZo.Forms;

public sealed class FormDataConverter
{
    /// <summary>
    /// Target and source for every instance conversion; its TableName and column names are placed
    /// into the generated SQL, and its column order fixes the positional mapping used when reading
    /// and inserting.
    /// </summary>
    private DataTable table;

    public DataTable Table
    {
        get
        {
            return table;
        }
        set
        {
            table = value;
        }
    }

    /// <summary>
    /// When set, ImportIntoDataBase first drops the database table (ignoring any failure) and then
    /// recreates it.
    /// </summary>
    private bool replaceExistingTable;
    /// <summary>
    /// When set, ImportIntoDataBase creates the database table if TableExists reports it absent.
    /// </summary>
    private bool createMissingTable;
    /// <summary>
    /// When set, AddStreamToTable adds a column for each value name the table lacks; otherwise
    /// unknown names make the row assignment throw.
    /// </summary>
    private bool createMissingField;
    /// <summary>
    /// When set, ExportFromDataBase empties Table before appending the rows it reads.
    /// </summary>
    private bool clearTableBeforeExport;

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
    /// Accepts three XML shapes. A root named "fields" is read as flat field/value pairs. A root
    /// with the literal prefix "xfdf" has each xfdf:fields child turned into a nested tree. Any
    /// other root is turned into a nested tree as a whole. An XFDF file whose namespace is declared
    /// as the default has an empty prefix, so it takes the last branch. All fields go into a new
    /// version 1.2 FDF document, which is passed to destFdf by the closing Load call.
    /// </summary>
    public static void ConvertXmlToFdf(Stream sourceXml, Stream destFdf)
    {
        IBlobSource document = PdfObjectFactory.Create(PdfVersion.v_1_2);
        ((PdfObject)document.Open().GetCatalog()).GetContainer();
        SafeXmlDocument xmlDocument = new SafeXmlDocument();
        xmlDocument.Load(sourceXml);
        // The XPath is relative to the document node, so it only matches when the root element
        // itself is named "fields", which is the shape WriteXml produces.
        XmlNode xmlNode = xmlDocument.SelectSingleNode("fields");
        if (xmlNode != null)
        {
            AppendFieldElements(xmlNode, document.Open().GetCatalog().GetFdf().GetFields());
        }
        else
        {
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement.Prefix == "xfdf")
            {
                // The root's own prefix and URI are registered so that the "xfdf:fields" query
                // resolves against whatever namespace the document bound to that prefix.
                XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                xmlNamespaceManager.AddNamespace(documentElement.Prefix, documentElement.NamespaceURI);
                IEnumerator enumerator = documentElement.SelectNodes("xfdf:fields", xmlNamespaceManager).GetEnumerator();
                while (enumerator.MoveNext())
                {
                    XmlNode xmlNode2 = (XmlNode)enumerator.Current;
                    AppendXmlNode(xmlNode2, document.Open().GetCatalog().GetFdf().GetFields());
                }
            }
            else
            {
                AppendXmlNode(documentElement, document.Open().GetCatalog().GetFdf().GetFields());
            }
        }
        document.Load(destFdf);
    }

    /// <summary>
    /// Writes one element per FDF field, named by the text under its "ן" key, and nests elements
    /// for fields that have kids. XmlTextWriter.Close also closes destXml, so the caller cannot
    /// write to it afterwards.
    /// </summary>
    public static void ConvertFdfToXml(Stream sourceFdf, Stream destXml)
    {
        FdfDocument fdfDocument = new FdfDocument(sourceFdf);
        XmlTextWriter xmlTextWriter = new XmlTextWriter(destXml, Encoding.UTF8);
        xmlTextWriter.Formatting = Formatting.Indented;
        xmlTextWriter.WriteStartDocument();
        xmlTextWriter.WriteStartElement("fields");
        WriteFdfFields(fdfDocument.Open().GetCatalog().GetFdf().GetFields(), xmlTextWriter);
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.Close();
    }

    private static void AppendXmlNode(XmlNode xmlNode, IItemList3 list)
    {
        AppendXmlNode(xmlNode, list, 0);
    }

    /// <summary>
    /// Turns an XML node into an FDF field dictionary named "&lt;node name&gt;_&lt;num&gt;." and
    /// appends it to list. For example, the root &lt;form&gt; becomes "form_0.". A node whose only
    /// child is text stores that text under "ב" and gets no kids. Any other node with children gets
    /// a kids array filled by recursion.
    /// </summary>
    private static void AppendXmlNode(XmlNode xmlNode, IItemList3 list, int num)
    {
        INamedNodeCollection field = new PdfDictionary((INodeContainer)list);
        list.Append((PdfObject)field);
        // The trailing dot and the per-name counter keep sibling names distinct. For example,
        // children <a>, <b>, <a> become "a_0.", "b_0." and "a_1.".
        field.Set("ן", new PdfString((INodeContainer)list, xmlNode.Name + "_" + num.ToString() + "."));
        if (xmlNode.HasChildNodes)
        {
            // Mixed content does not take this branch. Text nodes beside elements are then
            // recursed into as children named "#text", and they get a name entry only.
            if (xmlNode.ChildNodes.Count == 1 && xmlNode.ChildNodes[0].NodeType == XmlNodeType.Text)
            {
                field.Set("ב", new PdfString((INodeContainer)list, xmlNode.InnerText));
                return;
            }

            IItemList3 kids = new PdfArray2((INodeContainer)list);
            field.Set(StringTable5.Lookup(-845035597), (PdfObject)kids);
            // Counts how many siblings of each name have been seen so far, and supplies the next
            // index for that name.
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            XmlNodeList childNodes = xmlNode.ChildNodes;
            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode xmlNode2 = childNodes[i];
                int num2 = 0;
                if (dictionary.ContainsKey(xmlNode2.Name))
                {
                    num2 = dictionary[xmlNode2.Name];
                }

                dictionary[xmlNode2.Name] = num2 + 1;
                AppendXmlNode(xmlNode2, kids, num2);
            }
        }
    }

    /// <summary>
    /// Builds one flat field per child element. The name comes from its "name" attribute, and the
    /// value is the text of its "value" child, or empty when that child is absent. A child without
    /// a "name" attribute throws a NullReferenceException when Value is read.
    /// </summary>
    private static void AppendFieldElements(XmlNode xmlNode, IItemList3 list)
    {
        string text;
        XmlNode xmlNode2;
        foreach (XmlNode xmlNode3 in xmlNode.ChildNodes)
        {
            text = xmlNode3.Attributes["name"].Value;
            xmlNode2 = xmlNode3.SelectSingleNode("value");
            string text2 = string.Empty;
            if (xmlNode2 != null)
            {
                text2 = xmlNode2.InnerText;
            }

            INamedNodeCollection field = new PdfDictionary((INodeContainer)list);
            list.Append((PdfObject)field);
            field.Set("ן", new PdfString((INodeContainer)list, text));
            field.Set("ב", new PdfString((INodeContainer)list, text2));
        }
    }

    /// <summary>
    /// Recurses into the array under the StringTable5 key when a field has one. Otherwise it writes
    /// the field's value as text: numbers through ToString and strings as Unicode text. A missing
    /// value or one of any other type leaves text2 null, and WriteString writes nothing for null,
    /// so the element stays empty.
    /// </summary>
    private static void WriteFdfFields(IItemList3 list, XmlWriter xmlWriter)
    {
        foreach (INamedNodeCollection item in list)
        {
            string text = item["ן"].AsString().ToText();
            xmlWriter.WriteStartElement(text);
            if (item.Contains(StringTable5.Lookup(-845035597)))
            {
                WriteFdfFields(item[StringTable5.Lookup(-845035597)].AsArray(), xmlWriter);
            }
            else
            {
                PdfObject pdfObject;
                string text2 = null;
                if (item.Contains("ב"))
                {
                    pdfObject = item["ב"];
                    if (pdfObject.IsNumber())
                    {
                        text2 = pdfObject.AsNumber().ToString();
                    }
                    else if (pdfObject.IsString())
                    {
                        text2 = pdfObject.AsString().ToUnicodeText();
                    }
                }

                xmlWriter.WriteString(text2);
            }

            xmlWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Each stream adds exactly one row, in array order; every stream is parsed as the same
    /// sourceType.
    /// </summary>
    public void ConvertToDataTable(Stream[] sourceStreams, DataType sourceType)
    {
        Stream[] array = sourceStreams;
        foreach (Stream stream in array)
        {
            AddStreamToTable(stream, sourceType);
        }
    }

    /// <summary>
    /// ReadValues produces name/value pairs. Missing columns are added first (as string columns)
    /// when CreateMissingField is set, and then each value is written into the new row by column
    /// name.
    /// </summary>
    private void AddStreamToTable(Stream stream, DataType sourceType)
    {
        SchemaDictionary<string, string> values = ReadValues(stream, sourceType);
        if (CreateMissingField)
        {
            foreach (string key in values.Keys)
            {
                if (!Table.Columns.Contains(key))
                {
                    Table.Columns.Add(key);
                }
            }
        }

        DataRow dataRow = Table.NewRow();
        foreach (string key2 in values.Keys)
        {
            dataRow[key2] = values[key2];
        }

        Table.Rows.Add(dataRow);
    }

    /// <summary>
    /// Only OLEDB and ODBC are accepted; any other DataType throws before a connection is opened.
    /// </summary>
    public void ImportIntoDataBase(string connectString, DataType dbType)
    {
        switch (dbType)
        {
            case DataType.OLEDB:
                ImportIntoOleDb(connectString);
                break;
            case DataType.ODBC:
                ImportIntoOdbc(connectString);
                break;
            default:
                throw new ArgumentException("The incoming parameter dbType is not among the type of database tables.");
        }
    }

    /// <summary>
    /// Rows are cleared before the type check, so an unsupported dbType still empties Table when
    /// ClearTableBeforeExport is set.
    /// </summary>
    public void ExportFromDataBase(string connectString, DataType dbType)
    {
        if (ClearTableBeforeExport)
        {
            Table.Rows.Clear();
        }

        switch (dbType)
        {
            case DataType.OLEDB:
                ExportFromOleDb(connectString);
                break;
            case DataType.ODBC:
                ExportFromOdbc(connectString);
                break;
            default:
                throw new ArgumentException("The incoming parameter dbType is not among the type of database tables.");
        }
    }

    /// <summary>
    /// Stream i receives row i, so destStream must not be longer than Table.Rows; otherwise Rows[i]
    /// throws. Extra rows beyond the array are not written.
    /// </summary>
    public void ConvertToStreams(Stream[] destStream, DataType destType)
    {
        for (int i = 0; i < destStream.Length; i++)
        {
            WriteValues(GetRowValues(Table, i), destStream[i], destType);
        }
    }

    /// <summary>
    /// Writing supports XML, FDF and XFDF only; PDF and the database types throw a PdfException.
    /// </summary>
    private void WriteValues(SchemaDictionary<string, string> values, Stream stream, DataType destType)
    {
        switch (destType)
        {
            case DataType.XML:
                WriteXml(values, stream);
                break;
            case DataType.FDF:
                WriteFdf(values, stream);
                break;
            case DataType.XFDF:
                WriteXfdf(values, stream);
                break;
            default:
                throw new PdfException("A unsupported type was passed into the convertToStream function.");
        }
    }

    /// <summary>
    /// PDF, XML, FDF and XFDF can be read; any other DataType throws a PdfException.
    /// </summary>
    private SchemaDictionary<string, string> ReadValues(Stream stream, DataType sourceType)
    {
        switch (sourceType)
        {
            default:
                throw new PdfException("A unsupported data type is passed to the convertToStream function.");
            case DataType.PDF:
                return ReadPdf(stream);
            case DataType.XML:
                return ReadXml(stream);
            case DataType.FDF:
                return ReadFdf(stream);
            case DataType.XFDF:
                return ReadXfdf(stream);
        }
    }

    /// <summary>
    /// Every column is included, and each cell is converted with ToString, so DBNull cells become
    /// empty strings.
    /// </summary>
    private SchemaDictionary<string, string> GetRowValues(DataTable dataTable, int i)
    {
        SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
        foreach (DataColumn column in dataTable.Columns)
        {
            values[column.ColumnName] = dataTable.Rows[i][column.ColumnName].ToString();
        }

        return values;
    }

    /// <summary>
    /// Produces &lt;fields&gt;&lt;field
    /// name="..."&gt;&lt;value&gt;...&lt;/value&gt;&lt;/field&gt;&lt;/fields&gt;. This is the shape
    /// that ReadXml and the "fields" branch of ConvertXmlToFdf read back. Closing the writer also
    /// closes the stream.
    /// </summary>
    private void WriteXml(SchemaDictionary<string, string> values, Stream stream)
    {
        XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
        xmlTextWriter.Formatting = Formatting.Indented;
        xmlTextWriter.WriteStartDocument();
        xmlTextWriter.WriteStartElement("fields");
        foreach (string key in values.Keys)
        {
            xmlTextWriter.WriteStartElement("field");
            xmlTextWriter.WriteAttributeString("name", key);
            xmlTextWriter.WriteStartElement("value");
            xmlTextWriter.WriteString(values[key]);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
        }

        xmlTextWriter.WriteEndElement();
        xmlTextWriter.Close();
    }

    private void WriteXfdf(SchemaDictionary<string, string> values, Stream stream)
    {
        XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
        xmlTextWriter.Formatting = Formatting.Indented;
        xmlTextWriter.WriteStartDocument();
        xmlTextWriter.WriteStartElement("xfdf");
        // Writing xmlns as a plain attribute sets the default namespace, so the unprefixed
        // elements below belong to the namespace that ReadXfdf maps to its "xfdf" prefix.
        xmlTextWriter.WriteAttributeString("xmlns", "http://ns.adobe.com/xfdf/");
        xmlTextWriter.WriteStartElement("fields");
        foreach (string key in values.Keys)
        {
            xmlTextWriter.WriteStartElement("field");
            xmlTextWriter.WriteAttributeString("name", key);
            xmlTextWriter.WriteStartElement("value");
            xmlTextWriter.WriteString(values[key]);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndElement();
        }

        // The two end calls close "fields" and then the "xfdf" root.
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.WriteEndElement();
        xmlTextWriter.Close();
    }

    /// <summary>
    /// Builds a version 1.2 FDF document with one flat field per value, using the key under "ן" and
    /// the value under "ב". Load then passes the finished document to the stream.
    /// </summary>
    private void WriteFdf(SchemaDictionary<string, string> values, Stream stream)
    {
        IBlobSource document = PdfObjectFactory.Create(PdfVersion.v_1_2);
        INodeContainer container = ((PdfObject)document.Open().GetCatalog()).GetContainer();
        foreach (string key in values.Keys)
        {
            INamedNodeCollection field = new PdfDictionary(container);
            field.Add("ן", new PdfString(container, key));
            field.Add("ב", new PdfString(container, values[key]));
            document.Open().GetCatalog().GetFdf().GetFields().Append((PdfObject)field);
        }

        document.Load(stream);
    }

    /// <summary>
    /// Keys are the fields' partial names, so two fields with the same partial name under different
    /// parents map to one key.
    /// </summary>
    private SchemaDictionary<string, string> ReadPdf(Stream stream)
    {
        SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
        Document document = new Document(stream);
        Forms.Field field = null;
        Forms.Form fields = document.Form;
        foreach (Forms.Field item in fields)
        {
            field = item;
            if (field != null)
            {
                values[field.PartialName] = field.Value;
            }
        }

        return values;
    }

    private SchemaDictionary<string, string> ReadXml(Stream stream)
    {
        SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
        SafeXmlDocument xmlDocument = new SafeXmlDocument();
        xmlDocument.Load(stream);
        // Only value elements directly under field elements under the root "fields" are matched,
        // so a field with no value element contributes nothing.
        IEnumerator enumerator = xmlDocument.SelectNodes("/fields/field/value").GetEnumerator();
        while (enumerator.MoveNext())
        {
            XmlElement element = (XmlElement)enumerator.Current;
            XmlElement element2 = element;
            if (element2 != null)
            {
                // The parent field element must carry a "name" attribute; otherwise reading Value
                // throws a NullReferenceException.
                string name = ((XmlElement)element2.ParentNode).Attributes["name"].Value;
                string text = element2.InnerText;
                if (text == null)
                {
                    text = string.Empty;
                }

                values[name] = text;
            }
        }

        return values;
    }

    private SchemaDictionary<string, string> ReadXfdf(Stream stream)
    {
        SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
        SafeXmlDocument xmlDocument = new SafeXmlDocument();
        xmlDocument.Load(stream);
        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        xmlNamespaceManager.AddNamespace("xfdf", "http://ns.adobe.com/xfdf/");
        // Every step is qualified, so only elements in the registered namespace match; an XFDF
        // file using some other namespace yields no values.
        IEnumerator enumerator = xmlDocument.SelectNodes("/xfdf:xfdf/xfdf:fields/xfdf:field/xfdf:value", xmlNamespaceManager).GetEnumerator();
        while (enumerator.MoveNext())
        {
            XmlElement xmlElement = (XmlElement)enumerator.Current;
            if (xmlElement != null)
            {
                string name = ((XmlElement)xmlElement.ParentNode).Attributes["name"].Value;
                string text = xmlElement.InnerText;
                if (text == null)
                {
                    text = string.Empty;
                }

                values[name] = text;
            }
        }

        return values;
    }

    /// <summary>
    /// Reads only the top-level FDF fields and does not descend into kids. A field is kept only
    /// when its "ב" entry is a number or a string, so fields without a value, or with another type,
    /// are left out.
    /// </summary>
    private SchemaDictionary<string, string> ReadFdf(Stream stream)
    {
        SchemaDictionary<string, string> values = new SchemaDictionary<string, string>();
        FdfDocument fdfDocument = new FdfDocument(stream);
        IItemList3 list = fdfDocument.Open().GetCatalog().GetFdf().GetFields();
        foreach (INamedNodeCollection item in list)
        {
            string text = item["ן"].AsString().ToText();
            string text2 = null;
            if (item.Contains("ב"))
            {
                PdfObject pdfObject = item["ב"];
                if (pdfObject.IsNumber())
                {
                    text2 = pdfObject.AsNumber().ToString();
                }
                else if (pdfObject.IsString())
                {
                    text2 = pdfObject.AsString().ToUnicodeText();
                }
            }

            if (text2 != null)
            {
                values[text] = text2;
            }
        }

        return values;
    }

    /// <summary>
    /// Returns a command whose connection is already open. Ownership of the connection passes to
    /// the caller, whose finally block closes it through dbCommand.Connection.
    /// </summary>
    private OleDbCommand CreateOleDbCommand(string connectString)
    {
        OleDbConnection oleDbConnection = new OleDbConnection();
        oleDbConnection.ConnectionString = connectString;
        oleDbConnection.Open();
        return new OleDbCommand
        {
            Connection = oleDbConnection
        };
    }

    private OdbcCommand CreateOdbcCommand(string connectString)
    {
        OdbcConnection odbcConnection = new OdbcConnection();
        odbcConnection.ConnectionString = connectString;
        odbcConnection.Open();
        return new OdbcCommand
        {
            Connection = odbcConnection
        };
    }

    private void ExportFromOleDb(string connectString)
    {
        ExportFromDataBase(CreateOleDbCommand(connectString));
    }

    private void ExportFromOdbc(string connectString)
    {
        ExportFromDataBase(CreateOdbcCommand(connectString));
    }

    private void ImportIntoOleDb(string connectString)
    {
        ImportIntoDataBase(CreateOleDbCommand(connectString));
    }

    private void ImportIntoOdbc(string connectString)
    {
        ImportIntoDataBase(CreateOdbcCommand(connectString));
    }

    /// <summary>
    /// Selects Table's columns, in Table's order, from the table named Table.TableName, and appends
    /// one row per record. Because the SELECT list follows Table.Columns, reader ordinal i matches
    /// column i. Every value is stored as its ToString text, so NULLs become empty strings.
    /// </summary>
    private void ExportFromDataBase(IDbCommand dbCommand)
    {
        string text = GetColumnList(dbCommand);
        dbCommand.CommandText = string.Format("SELECT {0} FROM {1}", text, Table.TableName);
        IDataReader dataReader = null;
        try
        {
            dataReader = dbCommand.ExecuteReader();
            while (dataReader.Read())
            {
                DataRow dataRow = Table.NewRow();
                for (int i = 0; i < Table.Columns.Count; i++)
                {
                    dataRow[i] = dataReader[i].ToString();
                }

                Table.Rows.Add(dataRow);
            }
        }
        finally
        {
            if (dataReader != null)
            {
                dataReader.Close();
            }

            dbCommand.Connection.Close();
        }
    }

    /// <summary>
    /// Joins the column names with ", " without quoting, for example "A, B"; it returns null when
    /// Table has no columns.
    /// </summary>
    private string GetColumnList()
    {
        string columnName;
        string text = null;
        foreach (DataColumn column in Table.Columns)
        {
            columnName = column.ColumnName;
            if (text == null)
            {
                text = columnName;
                continue;
            }

            text = text + ", " + columnName;
        }

        return text;
    }

    /// <summary>
    /// Same join as the unquoted overload, but each name is quoted by QuoteIdentifier for the
    /// command's provider; it returns null when there are no columns.
    /// </summary>
    private string GetColumnList(IDbCommand dbCommand)
    {
        string text = null;
        foreach (DataColumn column in Table.Columns)
        {
            string columnName = QuoteIdentifier(dbCommand, column.ColumnName);
            text = text == null ? columnName : text + ", " + columnName;
        }

        return text;
    }

    /// <summary>
    /// For OLE DB and ODBC connections, the provider's command builder quotes the name using the
    /// open connection. For any other connection the name is wrapped in double quotes with inner
    /// quotes doubled, so a"b becomes "a""b".
    /// </summary>
    private static string QuoteIdentifier(IDbCommand dbCommand, string name)
    {
        OleDbConnection oleDbConnection = dbCommand.Connection as OleDbConnection;
        if (oleDbConnection != null)
        {
            return new OleDbCommandBuilder().QuoteIdentifier(name, oleDbConnection);
        }

        OdbcConnection odbcConnection = dbCommand.Connection as OdbcConnection;
        if (odbcConnection != null)
        {
            return new OdbcCommandBuilder().QuoteIdentifier(name, odbcConnection);
        }

        return "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Treats a successful SELECT as proof that the table exists and any exception as absence. It
    /// overwrites dbCommand.CommandText, so callers must set their own text again afterwards.
    /// </summary>
    private bool TableExists(IDbCommand dbCommand, string tableName)
    {
        try
        {
            dbCommand.CommandText = "SELECT * FROM " + tableName;
            IDataReader dataReader = null;
            try
            {
                dataReader = dbCommand.ExecuteReader();
                if (dataReader != null)
                {
                    return true;
                }

                return false;
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Runs in this order: an optional drop, then a create when the table is missing and either
    /// flag allows it, then one INSERT per row. The drop must come before TableExists so that a
    /// replaced table is always recreated. Created columns are all TEXT, and values are inserted as
    /// strings.
    /// </summary>
    private void ImportIntoDataBase(IDbCommand dbCommand)
    {
        try
        {
            if (ReplaceExistingTable)
            {
                try
                {
                    dbCommand.CommandText = "DROP TABLE " + Table.TableName;
                    dbCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // A failed DROP is ignored, so replacing a table that does not exist yet goes
                    // on to the create step.
                    PdfUtilities.IgnoreError(ex);
                }
            }

            if (!TableExists(dbCommand, Table.TableName) && (CreateMissingTable || ReplaceExistingTable))
            {
                string text = string.Empty;
                foreach (DataColumn column in Table.Columns)
                {
                    string columnName = QuoteIdentifier(dbCommand, column.ColumnName);
                    if (text != string.Empty)
                    {
                        text += ", ";
                    }

                    text = text + columnName + " TEXT";
                }

                dbCommand.CommandText = "CREATE TABLE " + Table.TableName + " (" + text + ")";
                dbCommand.ExecuteNonQuery();
            }

            string text2 = GetColumnList(dbCommand);
            // OLE DB and ODBC both bind "?" markers by position. Parameters are therefore added in
            // Table.Columns order, which matches the column list. For columns A and B the text
            // becomes INSERT INTO T (<A>, <B>) VALUES (?, ?).
            foreach (DataRow row in Table.Rows)
            {
                string text3 = null;
                // Clearing each time keeps only the current row's parameters; otherwise the
                // previous row's values would still be bound ahead of them.
                dbCommand.Parameters.Clear();
                foreach (DataColumn column2 in Table.Columns)
                {
                    IDbDataParameter parameter = dbCommand.CreateParameter();
                    parameter.Value = row[column2.ColumnName].ToString();
                    dbCommand.Parameters.Add(parameter);
                    string text4 = "?";
                    if (text3 == null)
                    {
                        text3 = text4;
                    }
                    else
                    {
                        text3 = text3 + ", " + text4;
                    }
                }

                dbCommand.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Table.TableName, text2, text3);
                dbCommand.ExecuteNonQuery();
            }
        }
        finally
        {
            // The connection is closed also when a statement throws.
            dbCommand.Connection.Close();
        }
    }

    /// <summary>
    /// Forwards to ConvertToStreams with the same arguments and the same row-per-stream rules.
    /// </summary>
    public void ConvertOStreams(Stream[] destStream, DataType destType)
    {
        ConvertToStreams(destStream, destType);
    }
}
