/*
 * Serializes the workbook's data connections into a SpreadsheetML connections XML document. Write
 * emits the root element with its namespaces and hands each connection in the workbook's
 * DataConnections collection to WriteExternalConnection. That method writes the shared attributes,
 * then at most one type-specific child (database, text or web properties) chosen by the
 * connection's runtime class, then OLAP properties, parameters, raw extension fragments and the
 * versioned extension list. Most attributes are written only when their value differs from the
 * default the code assumes, so a default value produces no attribute. The constructor captures the
 * workbook and export context, Write reads them, and the interrupt monitor is checked once before
 * anything is written.
 */
using System;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Entry writer for the connections part; it holds references to the export context and its
    /// workbook and writes nothing until Write is called.
    /// </summary>
    internal class ExpConnections : EntryWriter
    {

        /// <summary>
        /// Both fields come from the same export context, so the workbook whose connections are
        /// written is always the one owned by expData.
        /// </summary>
        internal ExpConnections(DataExpWhole expData)
        {
            this._workbook = expData.Workbook;
            _expData = expData;
        }

        /// <summary>
        /// Writes a complete document to the supplied writer; when the collection is null the
        /// output is only the declaration, with no root element.
        /// </summary>
        internal override void Write(XmlTextWriter writer)
        {
            // An interrupt request returns before the declaration is written, so the writer
            // receives nothing at all.
            if (_workbook.m_InterruptMonitor.CheckInterrupt()) return;

            ExternalConnectionCollection connCollection = _workbook.DataConnections;
            writer.WriteStartDocument(true);
            if (connCollection != null)
            {
                writer.WriteStartElement("connections");
                // The default namespace is taken from the export's schema helper rather than from
                // a constant.
                writer.WriteAttributeString("xmlns", _expData.SchemasHelper.SpreadsheetmlMain);

                // Markup Compatibility lets consumers ignore the xr16 prefix declared next;
                // declaring it on the root puts it in scope for every connection element and for
                // the raw fragments copied into them.
                writer.WriteAttributeString("xmlns:mc", Ecma376SchemasConst.Main2006);
                writer.WriteAttributeString("mc:Ignorable", "xr16");
                writer.WriteAttributeString("xmlns:xr16", "http://schemas.microsoft.com/office/spreadsheetml/2017/revision16");

                // Connections are written in the collection's enumeration order.
                foreach (ExternalConnection conn in connCollection)
                {
                    WriteExternalConnection(conn, writer);
                }
                writer.WriteEndElement();
            }
            // The document is closed and flushed whether or not a connections element was written.
            writer.WriteEndDocument();
            writer.Flush();
        }

        /// <summary>
        /// Writes one connection element. Every attribute belongs to the open start tag, so the
        /// conditional attribute run must come before the calls that write child elements; an
        /// attribute moved below them would no longer land on this element.
        /// </summary>
        private void WriteExternalConnection(ExternalConnection conn, XmlTextWriter writer)
        {
            writer.WriteStartElement("connection");
            // id is always written, even when it is zero.
            writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(conn.id));
            // Text-based connections carry their path in textPr instead, so sourceFile is
            // suppressed for them even when _sourceDataFile is set.
            if (conn.SourceType != ConnectionDataSourceType.TextBasedSource && !string.IsNullOrEmpty(conn._sourceDataFile))
                writer.WriteAttributeString("sourceFile", conn._sourceDataFile);
            if (!string.IsNullOrEmpty(conn._connectionFile))
                writer.WriteAttributeString("odcFile", conn._connectionFile);
            if (conn.KeepAlive == true)
                writer.WriteAttributeString("keepAlive", "1");
            // Zero is treated as the default and omitted; a value of 15 is written as
            // interval="15".
            if (conn.RefreshInternal != 0)
                writer.WriteAttributeString("interval", OpenXMLUtil.CvtToString(conn.RefreshInternal));
            if (!string.IsNullOrEmpty(conn.Name))
                writer.WriteAttributeString("name", conn.Name);
            if (!string.IsNullOrEmpty(conn.ConnectionDescription))
                writer.WriteAttributeString("description", conn.ConnectionDescription);
            // _sourceType is written as its raw number only when nonzero; WriteDbPr reads the same
            // field to decide whether dbPr is needed.
            if (conn._sourceType != 0)
                writer.WriteAttributeString("type", OpenXMLUtil.CvtToString(conn._sourceType));
            // Required is the omitted default; any other method is converted to its integer form
            // by ExternalConnectionUtil before writing.
            if (conn.reconnectionMethodType != ReConnectionMethodType.Required)
            {
                int _reconnectionMethod = ExternalConnectionUtil.SetReConnectionMethodType(conn.ReconnectionMethodType);
                writer.WriteAttributeString("reconnectionMethod", OpenXMLUtil.CvtToString(_reconnectionMethod));
            }
            // refreshedVersion is always written, whatever its value.
            writer.WriteAttributeString("refreshedVersion", OpenXMLUtil.CvtToString(conn.refreshedVersion));
            if (conn.MinRefreshableVersion != 0)
                writer.WriteAttributeString("minRefreshableVersion", OpenXMLUtil.CvtToString(conn.MinRefreshableVersion));
            // This flag and the ones after it are written as "1" only when true; false produces no
            // attribute.
            if (conn.SavePassword == true)
                writer.WriteAttributeString("savePassword", "1");
            if (conn.IsNew == true)
                writer.WriteAttributeString("new", "1");
            if (conn.IsDeleted == true)
                writer.WriteAttributeString("deleted", "1");
            if (conn.OnlyUseConnectionFile == true)
                writer.WriteAttributeString("onlyUseConnectionFile", "1");
            if (conn.BackgroundRefresh == true)
                writer.WriteAttributeString("background", "1");
            if (conn.RefreshOnLoad == true)
                writer.WriteAttributeString("refreshOnLoad", "1");
            if (conn.SaveData == true)
                writer.WriteAttributeString("saveData", "1");
            // None suppresses the attribute; every other method is converted to its string token.
            if (conn.CredentialsMethodType != CredentialsMethodType.None)
                writer.WriteAttributeString("credentials", ExternalConnectionUtil.GetCredentialsMethodType(conn.CredentialsMethodType));
            if (!string.IsNullOrEmpty(conn.SSOId))
                writer.WriteAttributeString("singleSignOnId", conn.SSOId);

            // The type checks run in this order and at most one branch applies, so a connection
            // that is none of these three classes gets no type-specific child.
            if (conn is DBConnection)
                WriteDbPr((DBConnection)conn, writer);
            else if (conn is TextBasedConnection)
                WriteTextPr((TextBasedConnection)conn, writer);
            else if (conn is WebQueryConnection)
                WriteWebPr((WebQueryConnection)conn, writer);
            // OLAP properties, parameters, raw fragments and then extLst: this call order fixes
            // the order of these children inside the connection element.
            if (conn._OlapProperties != null)
                WriteOlapProperties(conn._OlapProperties, writer);
            // An empty parameter collection writes no parameters element.
            if (conn.parameters != null && conn.Parameters.Count > 0)
                WriteParameters(conn.Parameters, writer);
            // extLst holds prebuilt XML strings copied through verbatim with WriteRaw, so they are
            // not escaped and each must already be well-formed markup.
            if (conn.extLst != null)
                foreach (string s in conn.extLst)
                    writer.WriteRaw(s);
            // WriteExtLst writes nothing when neither Conn14 nor Conn15 is set.
            WriteExtLst(conn, writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps the x14 and x15 extensions in a single extLst element, always Conn14 before
        /// Conn15, and returns early so no empty extLst is written.
        /// </summary>
        private void WriteExtLst(ExternalConnection conn, XmlTextWriter writer)
        {
            if (conn.Conn14 == null && conn.Conn15 == null)
                return;
            writer.WriteStartElement("extLst");
            if (conn.Conn14 != null)
            {
                WriteConn14(conn, writer);
            }

            if (conn.Conn15 != null)
            {
                WriteConn15(conn, writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an ext wrapper with a fixed uri that declares the x14 prefix locally, then an
        /// x14:connection element whose culture and embeddedDataId attributes are always written.
        /// </summary>
        private void WriteConn14(ExternalConnection conn, XmlTextWriter writer)
        {
            writer.WriteStartElement("ext");
            writer.WriteAttributeString("uri", "{D79990A0-CA42-45e3-83F4-45C500A0EAA5}");
            writer.WriteAttributeString("xmlns:x14", Ecma376SchemasConst.Main200909);

            writer.WriteStartElement("x14:connection");
            writer.WriteAttributeString("culture", conn.Conn14.Culture);
            writer.WriteAttributeString("embeddedDataId", conn.Conn14.ClientCubeUrn);
            ExtConn14 extConn14 = conn.Conn14;
            // keepCalculatedMembers holds serialized XML and is written raw as a child of
            // x14:connection, not as an attribute value.
            if (!string.IsNullOrEmpty(extConn14.keepCalculatedMembers))
            {
                writer.WriteRaw(extConn14.keepCalculatedMembers);
            }
            if (extConn14.extList != null)
            {
                foreach (string str in extConn14.extList)
                {
                    writer.WriteRaw(str);
                }
            }
            // The two end calls close x14:connection and then the ext wrapper.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Uses the same wrapping as WriteConn14 but with the x15 prefix; the body carries id,
        /// optional model and autoDelete flags, then at most one property element chosen by
        /// Pr15.PrType.
        /// </summary>
        private void WriteConn15(ExternalConnection conn, XmlTextWriter writer)
        {
            writer.WriteStartElement("ext");
            writer.WriteAttributeString("uri", "{DE250136-89BD-433C-8126-D09CA5730AF9}");
            writer.WriteAttributeString("xmlns:x15", Ecma376SchemasConst.Main201011);

            writer.WriteStartElement("x15:connection");
            ExtConn15 extConn15 = conn.Conn15;
            writer.WriteAttributeString("id", extConn15.Id);
            if (extConn15.ConnectModel)
            {
                writer.WriteAttributeString("model", "1");
            }
            if (extConn15.AutoDelete)
            {
                writer.WriteAttributeString("autoDelete", "1");
            }
            if (extConn15.Pr15 != null)
            {
                ExtConnPr15 pr15 = extConn15.Pr15;
                // PrType decides the cast; a PrType other than these two writes no property
                // element.
                if (pr15.PrType == ExtConnPrType.RangePr15)
                {
                    RangePr15 rangePr15 = (RangePr15)pr15;
                    writer.WriteStartElement("x15:rangePr");
                    writer.WriteAttributeString("sourceName", rangePr15.SourceName);
                    writer.WriteEndElement();
                }
                else if (pr15.PrType == ExtConnPrType.OledbPr15)
                {
                    OledbPr15 oledbPr15 = (OledbPr15)pr15;
                    writer.WriteStartElement("x15:oledbPr");
                    // connection is only null-checked, so an empty string still yields
                    // connection="", whereas command needs a non-empty value.
                    if (oledbPr15.Connection != null)
                    {
                        writer.WriteAttributeString("connection", oledbPr15.Connection);
                    }
                    if (!string.IsNullOrEmpty(oledbPr15.Command15))
                    {
                        writer.WriteAttributeString("command", oledbPr15.Command15);
                    }
                    // A non-null table list writes x15:dbTables even when the list is empty, with
                    // one x15:dbTable per name in list order.
                    if (oledbPr15.DbTable15s != null)
                    {
                        writer.WriteStartElement("x15:dbTables");
                        foreach (string dbTable in oledbPr15.DbTable15s)
                        {
                            writer.WriteStartElement("x15:dbTable");
                            writer.WriteAttributeString("name", dbTable);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            if (extConn15.extList != null)
            {
                foreach (string str in extConn15.extList)
                {
                    writer.WriteRaw(str);
                }
            }
            // The two end calls close x15:connection and then the ext wrapper.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the dbPr child for a database connection, or nothing when the element would carry
        /// only defaults.
        /// </summary>
        private void WriteDbPr(DBConnection dbConn, XmlTextWriter writer)
        {
            // dbPr is skipped only when all four conditions hold: no connection string, no
            // command, source type 7, and a command type of None or SqlStatement. A connection
            // with source type 1 and empty strings still writes dbPr with connection="".
            if (string.IsNullOrEmpty(dbConn.ConnectionInfo) &&
                string.IsNullOrEmpty(dbConn.Command) &&
                dbConn._sourceType == 7 &&
                (dbConn.CommandType == OLEDBCommandType.None || dbConn.CommandType == OLEDBCommandType.SqlStatement))
                return;

            writer.WriteStartElement("dbPr");
            // Once dbPr is written, connection is always present on it, falling back to an empty
            // string.
            if (!string.IsNullOrEmpty(dbConn.ConnectionInfo))
                writer.WriteAttributeString("connection", dbConn.ConnectionInfo);
            else
                writer.WriteAttributeString("connection", "");
            // command is only null-checked, so an empty command is written as command="".
            if (dbConn.Command != null)
                writer.WriteAttributeString("command", dbConn.Command);
            // SqlStatement is the omitted default; None and every other type are mapped to
            // integers and written.
            if (dbConn.CommandType != OLEDBCommandType.SqlStatement)
            {
                int _commandType = ExternalConnectionUtil.SetOLEDBCommandType(dbConn.CommandType);
                writer.WriteAttributeString("commandType", OpenXMLUtil.CvtToString(_commandType));
            }
            if (!string.IsNullOrEmpty(dbConn.SeverCommand))
                writer.WriteAttributeString("serverCommand", dbConn.SeverCommand);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps the character set to its attribute token; values outside the three listed fall back
        /// to "win".
        /// </summary>
        private static string ToCharacterSet(CharacterSetType type)
        {
            switch (type)
            {
                case CharacterSetType.Macintosh: return "mac";
                case CharacterSetType.Windows: return "win";
                case CharacterSetType.MSDOS: return "dos";
            }
            return "win";
        }

        /// <summary>
        /// Maps the qualifier to its attribute token; values outside the three listed fall back to
        /// "doubleQuote".
        /// </summary>
        private static string ToQualifier(TextQualifierType type)
        {
            switch (type)
            {
                case TextQualifierType.DoubleQuote: return "doubleQuote";
                case TextQualifierType.None: return "none";
                case TextQualifierType.SingleQuote: return "singleQuote";
            }
            return "doubleQuote";
        }

        /// <summary>
        /// Writes textPr, emitting each attribute only when it departs from the defaults the code
        /// assumes: prompted, Windows file type, code page 1252, first row 1, delimited, '.'
        /// decimal, ',' thousands, tab on, other delimiters off and a double-quote qualifier.
        /// </summary>
        private void WriteTextPr(TextBasedConnection conn, XmlTextWriter writer)
        {
            writer.WriteStartElement("textPr");
            if (!conn.IsPrompted)
                writer.WriteAttributeString("prompt", "0");
            if (conn.CharacterSetType != CharacterSetType.Windows)
                writer.WriteAttributeString("fileType", ToCharacterSet(conn.CharacterSetType));
            if (conn.CodePage != 1252)
                writer.WriteAttributeString("codePage", OpenXMLUtil.CvtToString(conn.CodePage));
            if (conn.FirstRow != 1)
                writer.WriteAttributeString("firstRow", OpenXMLUtil.CvtToString(conn.FirstRow));
            // TextSourceFile is only null-checked, so an empty path is still written.
            if (conn.TextSourceFile != null)
                writer.WriteAttributeString("sourceFile", conn.TextSourceFile);
            if (!conn.IsDelimitedFile)
                writer.WriteAttributeString("delimited", "0");
            // Separators are single characters written as one-character strings.
            if (conn._DecimalSeparator != '.')
                writer.WriteAttributeString("decimal", conn._DecimalSeparator.ToString());
            if (conn._ThousandsSeparator != ',')
                writer.WriteAttributeString("thousands", conn._ThousandsSeparator.ToString());
            if (!conn.IsTabDelimiter)
                writer.WriteAttributeString("tab", "0");
            if (conn.IsSpaceDelimiter)
                writer.WriteAttributeString("space", "1");
            if (conn.IsCommaDelimiter)
                writer.WriteAttributeString("comma", "1");
            if (conn.IsSemicolonDelimiter)
                writer.WriteAttributeString("semicolon", "1");
            if (conn.IsConsecutive)
                writer.WriteAttributeString("consecutive", "1");
            if (conn.QualifierType != TextQualifierType.DoubleQuote)
                writer.WriteAttributeString("qualifier", ToQualifier(conn.QualifierType));
            // A custom delimiter needs both the flag and a non-NUL character; the check reads the
            // field, while the written value comes from the CustomDelimiter property.
            if (conn.IsCustomDelimiter && conn._CustomDelimiter != '\0')
                writer.WriteAttributeString("delimiter", conn.CustomDelimiter.ToString());
            // textFields is written only for a non-empty list, and count is left out when it is 1:
            // three fields give count="3", while one field gives no count.
            if (conn._textFields != null && conn._textFields.Count > 0)
            {
                writer.WriteStartElement("textFields");
                if (conn._textFields.Count != 1)
                    writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(conn._textFields.Count));
                foreach (ConnectionTextField textFld in conn._textFields)
                {
                    writer.WriteStartElement("textField");
                    // Position 0 and the General type are omitted, so a field with defaults
                    // becomes an empty textField element.
                    if (textFld.Position != 0)
                        writer.WriteAttributeString("position", OpenXMLUtil.CvtToString(textFld.Position));
                    if (textFld.DataType != TextFieldDataType.General)
                        writer.WriteAttributeString("type", ToString(textFld.DataType));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Maps each field data type to its token; values not listed fall back to "general". It is
        /// an overload of ToString taking the enum, not an override.
        /// </summary>
        private string ToString(TextFieldDataType type)
        {
            switch (type)
            {
                case TextFieldDataType.DMY: return "DMY";
                case TextFieldDataType.DYM: return "DYM";
                case TextFieldDataType.EMD: return "EMD";
                case TextFieldDataType.General: return "general";
                case TextFieldDataType.Text: return "text";
                case TextFieldDataType.MDY: return "MDY";
                case TextFieldDataType.MYD: return "MYD";
                case TextFieldDataType.Skip: return "skip";
                case TextFieldDataType.YDM: return "YDM";
                case TextFieldDataType.YMD: return "YMD";
            }
            return "general";
        }

        /// <summary>
        /// Writes webPr; each flag is emitted only when true and each string only when non-empty,
        /// followed by the optional tables list.
        /// </summary>
        private void WriteWebPr(WebQueryConnection webConn, XmlTextWriter writer)
        {
            writer.WriteStartElement("webPr");

            if (webConn.IsConsecutive)
                writer.WriteAttributeString("consecutive", "1");
            if (!string.IsNullOrEmpty(webConn.EditWebPage))
                writer.WriteAttributeString("editPage", webConn.EditWebPage);
            // IsSameSettings is written under the firstRow attribute name.
            if (webConn.IsSameSettings)
                writer.WriteAttributeString("firstRow", "1");
            // The check reads the htmlFormatType field, while the written token comes from the
            // HtmlFormat property through ExternalConnectionUtil.
            if (webConn.htmlFormatType != HtmlFormatHandlingType.None)
                writer.WriteAttributeString("htmlFormat", ExternalConnectionUtil.SetHtmlFormatHandlingType(webConn.HtmlFormat));
            if (webConn.IsHtmlTables)
                writer.WriteAttributeString("htmlTables", "1");
            if (webConn.IsParsePre)
                writer.WriteAttributeString("parsePre", "1");
            if (!string.IsNullOrEmpty(webConn.Post))
                writer.WriteAttributeString("post", webConn.Post);
            if (webConn.IsXmlSourceData)
                writer.WriteAttributeString("sourceData", "1");
            if (webConn.IsTextDates)
                writer.WriteAttributeString("textDates", "1");
            if (!string.IsNullOrEmpty(webConn.Url))
                writer.WriteAttributeString("url", webConn.Url);
            if (webConn.IsXl2000)
                writer.WriteAttributeString("xl2000", "1");
            if (webConn.IsXl97)
                writer.WriteAttributeString("xl97", "1");
            if (webConn.IsXml)
                writer.WriteAttributeString("xml", "1");

            // TablesItems is dereferenced directly, so it must be non-null here; an empty list
            // writes no tables element.
            int cnt = webConn.TablesItems.Count;
            if (cnt > 0)
            {
                writer.WriteStartElement("tables");
                writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(cnt));

                for (int i = 0; i < cnt; i++)
                {
                    TablesItem table = webConn.TablesItems[i];
                    // Each entry becomes one child: m for a missing entry, s with a string v, or x
                    // with an integer v. Any non-string value is unboxed as int, so a value of 2
                    // gives x with v="2", and a boxed non-int value throws InvalidCastException.
                    if (table.isMissing)
                    {
                        writer.WriteStartElement("m");
                    }
                    else
                    {
                        if (table.value is string)
                        {
                            writer.WriteStartElement("s");
                            writer.WriteAttributeString("v", (string)table.value);
                        }
                        else
                        {
                            writer.WriteStartElement("x");
                            writer.WriteAttributeString("v", OpenXMLUtil.CvtToString((int)table.value));
                        }

                    }
                    writer.WriteEndElement();

                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes parameters with an explicit count and one parameter element per entry, in index
        /// order.
        /// </summary>
        private void WriteParameters(ConnectionParameterCollection paras, XmlTextWriter writer)
        {
            int cnt = paras.Count;
            writer.WriteStartElement("parameters");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(cnt));
            ConnectionParameter cp = null;
            for (int i = 0; i < cnt; i++)
            {
                cp = paras[i];
                writer.WriteStartElement("parameter");
                if (!string.IsNullOrEmpty(cp.Name))
                    writer.WriteAttributeString("name", cp.Name);
                // WChar is the omitted default SQL type; other types are written as the integers
                // returned by ExternalConnectionUtil.
                if (cp.SqlType != SqlDataType.WChar)
                {
                    int _sqlTypeStr = ExternalConnectionUtil.SetSqlDataType(cp.SqlType);
                    writer.WriteAttributeString("sqlType", OpenXMLUtil.CvtToString(_sqlTypeStr));
                }
                if (!string.IsNullOrEmpty(cp.Prompt))
                    writer.WriteAttributeString("prompt", cp.Prompt);
                // Only the Value and Cell types write parameterType. A Value parameter writes at
                // most one typed attribute, picked by the runtime type of Value and checked as
                // bool, double, int and then string; 3.5 gives double="3.5", true gives
                // boolean="1", and any other type writes none.
                switch (cp.Type)
                {
                    case ConnectionParameterType.Value:
                        writer.WriteAttributeString("parameterType", "value");
                        if (cp.Value is bool)
                        {
                            if ((bool)cp.Value)
                                writer.WriteAttributeString("boolean", "1");
                            else
                                writer.WriteAttributeString("boolean", "0");
                        }
                        else if (cp.Value is double)
                            writer.WriteAttributeString("double", OpenXMLUtil.CvtToString((double)cp.Value));
                        else if (cp.Value is int)
                            writer.WriteAttributeString("integer", OpenXMLUtil.CvtToString((int)cp.Value));
                        else if (cp.Value is string)
                            writer.WriteAttributeString("string", (string)cp.Value);
                        break;
                    // A Cell parameter writes cell only when the reference is non-empty.
                    case ConnectionParameterType.Cell:
                        writer.WriteAttributeString("parameterType", "cell");
                        if (!string.IsNullOrEmpty(cp.CellReference))
                            writer.WriteAttributeString("cell", cp.CellReference);
                        break;
                }
                // refreshOnChange appears only when true.
                if (cp.RefreshOnChange == true)
                    writer.WriteAttributeString("refreshOnChange", "1");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes olapPr. The flags that default to true (localRefresh and the four server
        /// formatting options) are written as "0" only when false, and the others as "1" only when
        /// true.
        /// </summary>
        private void WriteOlapProperties(ConnectionOLAPProperties properties, XmlTextWriter writer)
        {
            writer.WriteStartElement("olapPr");
            if (properties.RetrieveDataFromLocalCub == true)
                writer.WriteAttributeString("local", "1");
            if (!string.IsNullOrEmpty(properties.LocalConnection))
                writer.WriteAttributeString("localConnection", properties.LocalConnection);
            if (properties.RefreshLocalCub == false)
                writer.WriteAttributeString("localRefresh", "0");
            if (properties.SendLocalToOLAP == true)
                writer.WriteAttributeString("sendLocale", "1");
            // rowDrillCount is written for any non-negative value, including 0; a negative value
            // suppresses it.
            if (properties.RowDrillCount >= 0)
                writer.WriteAttributeString("rowDrillCount", OpenXMLUtil.CvtToString(properties.RowDrillCount));
            if (properties.RetrieveFillOfOLAP == false)
                writer.WriteAttributeString("serverFill", "0");
            if (properties.RetrieveNumberFormatOfOLAP == false)
                writer.WriteAttributeString("serverNumberFormat", "0");
            if (properties.RetrieveFontNameOfOLAP == false)
                writer.WriteAttributeString("serverFont", "0");
            if (properties.RetrieveFontColorOfOLAP == false)
                writer.WriteAttributeString("serverFontColor", "0");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Set only by the constructor; Write reads its DataConnections and its interrupt monitor.
        /// </summary>
        [CXXRawPointerMember]
        private Workbook _workbook = null;

        /// <summary>
        /// Supplies the schema helper that provides the root namespace.
        /// </summary>
        [CXXRawPointerMember]
        private DataExpWhole _expData = null;

    }
}
