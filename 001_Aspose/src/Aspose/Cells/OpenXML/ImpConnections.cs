/*
 * Reads the connections part of a spreadsheet package from an XmlTextReader into the workbook's
 * DataConnections collection. Read stores the reader in a field and moves it to the root element,
 * ReadConnections walks the root's children, and ReadConnection handles each connection element.
 * For each one it buffers the attributes, lets its child elements decide which ExternalConnection
 * subclass to build (webPr, textPr, dbPr, olapPr, parameters or extLst), applies the buffered
 * attributes and adds the result to the collection. Helper readers fill the OLAP, database, text
 * import, web query, parameter and extension settings, and unrecognised child XML is often kept as
 * raw strings. All of them share the one reader field and follow one pattern: read the attributes,
 * return to the element, then either Skip an empty element or step inside and loop over its child
 * elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Aspose.Cells;
using Aspose.Cells.Xml;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Holds one XmlTextReader for a whole connections part and writes what it reads into the
    /// workbook's DataConnections.
    /// </summary>
    internal class ImpConnections
    {
        #region Fields
        /// <summary>
        /// The import context passed to the constructor; in this class it only supplies the
        /// workbook.
        /// </summary>
        [CXXRawPointerMember]
        private DataImpWhole _impData = null;
        /// <summary>
        /// Target workbook; every connection that is built is created against its DataConnections
        /// collection.
        /// </summary>
        [CXXRawPointerMember]
        private Workbook _workbook = null;
        /// <summary>
        /// The reader shared by every reading method; Read must set it before any other method
        /// runs, since none of them check it for null.
        /// </summary>
        [CXXRawPointerMember]
        private XmlTextReader rdr = null;

        #endregion

        #region Constructors
        /// <summary>
        /// Takes the workbook from the import context at once, so impData must already have its
        /// Workbook set when this object is created.
        /// </summary>
        internal ImpConnections(DataImpWhole impData)
        {
            this._impData = impData;
            this._workbook = impData.Workbook;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Entry point; a null reader is ignored, leaving the workbook's connections unchanged.
        /// </summary>
        internal void Read(XmlTextReader rdr)
        {
            if (rdr == null)
            {
                return;
            }
            // Stored before any reading so that the parameterless helper methods below can reach
            // the same reader.
            this.rdr = rdr;

            // Skips the XML declaration, comments and whitespace so the reader sits on the root
            // element that ReadConnections expects.
            rdr.MoveToContent();

            ReadConnections();
        }

        /// <summary>
        /// Walks the children of the root element; each connection element is parsed into one
        /// ExternalConnection and anything else is skipped whole.
        /// </summary>
        void ReadConnections()
        {
            // A self-closing root has no connections; Skip moves past it and nothing is added.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read(); // Move to next element
            // The loop ends when there is no further child element of the root.
            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "connection")
                {
                    ReadConnection();
                    // ReadConnection consumes the whole connection element itself, so the loop
                    // goes straight to the next element without a Skip.
                    continue;
                }
                rdr.Skip(); // Move to next element
            }
        }

        /// <summary>
        /// Builds one connection from the current connection element; its class is not known until
        /// the child elements are seen, so attributes are kept in a table and applied only once the
        /// object exists.
        /// </summary>
        void ReadConnection()
        {
            // Attribute name to raw string value; ReadConnectionAttrs interprets these after the
            // object exists.
            Hashtable attrTable = new Hashtable();
            // Outer XML of child elements this method does not recognise, kept so they can be
            // stored on the connection.
            List<string> extends = new List<string>();
            ExternalConnection conn = null;
            // Connection type from the type attribute, 0 when the attribute is absent; used only
            // if no child element creates the connection.
            int type = 0;


            #region readNodeAttr
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    if (rdr.LocalName == "type")
                    {
                        // Type is read as a number here for choosing a class, and is also stored
                        // as text in the table below, where ReadConnectionAttrs copies it to the
                        // source type.
                        type = rdr.GetIntValue(0);
                    }
                    attrTable.Add(rdr.LocalName, rdr.GetStringValue());
                }
                // Returns from the attribute nodes to the element so the IsEmptyElement check and
                // child reading below see the element itself.
                rdr.MoveToElement(); // Moves the XmlReader to the element containing the current attribute.
            }
            #endregion

            // A self-closing connection has no children, so the connection is later built from the
            // type attribute alone.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip(); // Move to next element
            }
            else
            {
                rdr.Read(); // Move to next element

                #region read subnode lst
                while (PalXmlUtil.MoveToNextElement(rdr))
                {
                    // Order matters: webPr, textPr and dbPr each create a new connection object,
                    // while olapPr, parameters and extLst reuse one made by an earlier child and
                    // create one only when none exists yet.
                    switch (rdr.LocalName)
                    {
                        case "webPr":
                            conn = new Aspose.Cells.ExternalConnections.WebQueryConnection(_workbook.DataConnections);
                            ReadWebQueryPr((WebQueryConnection)conn);
                            break;
                        case "textPr":
                            conn = new TextBasedConnection(_workbook.DataConnections);
                            ReadTextImportPr((TextBasedConnection)conn);
                            break;
                        case "dbPr":
                            conn = new DBConnection(_workbook.DataConnections);
                            ReadDbPr((DBConnection)conn);
                            break;
                        case "olapPr":
                            // When olapPr is the first child that decides the class, the
                            // connection becomes a database connection.
                            if (conn == null)
                            {
                                conn = new DBConnection(_workbook.DataConnections);
                            }
                            ReadOlapPr(conn);
                            break;
                        case "parameters":
                            // When parameters is the first child that decides the class, the
                            // connection becomes a web query connection.
                            if (conn == null)
                            {
                                conn = new WebQueryConnection(_workbook.DataConnections);
                            }
                            ReadParameters(conn);
                            break;
                        case "extLst":
                            // With no earlier child that decides the class, the class comes from
                            // the numeric type attribute.
                            if (conn == null)
                            {
                                conn = ExternalConnectionUtil.CreateConnection(type, _workbook.DataConnections);
                            }
                            // A null URI is passed because no ext element has been entered yet;
                            // ReadExtLst picks up each ext element's uri itself.
                            ReadExtLst(conn, null);
                            break;
                        default:
                            // ReadOuterXml both captures the element and moves past it, so no Skip
                            // is needed here.
                            extends.Add(rdr.ReadOuterXml());
                            break;
                    }
                }
                #endregion
            }

            // Covers a self-closing element and a connection whose children were all unrecognised;
            // for example, type="1" with no children makes CreateConnection choose the class for
            // 1.
            if (conn == null)
            {
                conn = ExternalConnectionUtil.CreateConnection(type, _workbook.DataConnections);
            }

            ExternalConnectionCollection dataConnections = this._workbook.DataConnections;
            // Attributes are applied only now because the object did not exist while they were
            // being read.
            this.ReadConnectionAttrs(conn, attrTable);

            // The parent is set before AddRead so the collection receives a connection that
            // already points back to it.
            conn.parent = dataConnections;
            dataConnections.AddRead(conn);

            // extLst is assigned only when something was collected, so a connection with no
            // unknown children keeps whatever extLst its constructor gave it.
            if (extends.Count != 0)
            {
                conn.extLst = extends;
            }
        }

        /// <summary>
        /// Reads an extLst or ext element; it calls itself for each ext child, passing that ext's
        /// uri, and the uri decides how a nested connection element is read.
        /// </summary>
        void ReadExtLst(ExternalConnection conn, string uri)
        {
            // Self-closing extension elements carry no data and are passed over.
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    case "ext":
                        // GetAttribute reads without moving the reader, so the recursive call
                        // still starts on the ext element itself.
                        uri = rdr.GetAttribute("uri", null);
                        // The recursive call steps into the ext element and reads its children,
                        // where a connection element is matched against this uri.
                        ReadExtLst(conn, uri);
                        break;
                    case "connection":
                        {
                            // The comparison ignores case; the first uri leads to ReadConn14, the
                            // second to ReadConn15, and a connection under any other uri or
                            // outside an ext is skipped.
                            if (string.Equals(uri, "{D79990A0-CA42-45e3-83F4-45C500A0EAA5}", StringComparison.OrdinalIgnoreCase))
                            {
                                ReadConn14(conn);
                            }
                            else if (string.Equals(uri, "{DE250136-89BD-433C-8126-D09CA5730AF9}", StringComparison.OrdinalIgnoreCase))
                            {
                                ReadConn15(conn);
                            }
                            else
                            {
                                rdr.Skip();
                            }
                            break;
                        }
                    default:
                        rdr.Skip();
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the connection element of the second extension uri into a new ExtConn15 attached
        /// to conn; it replaces any ExtConn15 that was there.
        /// </summary>
        private void ReadConn15(ExternalConnection conn)
        {
            ExtConn15 conn15 = new ExtConn15();
            conn.Conn15 = conn15;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "id":
                            string text = rdr.GetStringValue();
                            // An empty id is stored as null, so an empty value and a missing one
                            // look the same afterwards.
                            conn15.Id = string.IsNullOrEmpty(text) ? null : text;
                            break;
                        case "model":
                            // A model or autoDelete value that cannot be read as a boolean becomes
                            // true, the default passed here.
                            conn15.ConnectModel = rdr.GetBooleanValue(true);
                            break;
                        case "autoDelete":
                            conn15.AutoDelete = rdr.GetBooleanValue(true);
                            break;
                    }
                }
                // Returns to the element so the IsEmptyElement check below sees the connection
                // element rather than its last attribute.
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {

                // rangePr and oledbPr both write Pr15, so when both appear the later one in
                // document order is kept.
                switch (rdr.LocalName)
                {
                    case "rangePr":
                        ReadRangePr(rdr, conn15);
                        break;
                    case "oledbPr":
                        ReadOledbPr(rdr, conn15);
                        break;
                    default:

                        // The list is created on first use, so extList stays null when every child
                        // was recognised.
                        if (conn15.extList == null)
                        {
                            conn15.extList = new List<string>();
                        }
                        conn15.extList.Add(rdr.ReadOuterXml());
                        break;
                }
            }
        }

        /// <summary>
        /// Reads oledbPr into an OledbPr15 stored as the Pr15 of the extension; this rdr parameter
        /// is the same reader as the field.
        /// </summary>
        private void ReadOledbPr(XmlTextReader rdr, ExtConn15 conn15)
        {
            OledbPr15 oledbPr15 = new OledbPr15();
            conn15.Pr15 = oledbPr15;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "connection":
                            oledbPr15.Connection = rdr.GetStringValue();

                            break;
                        case "command":
                            oledbPr15.Command15 = rdr.GetStringValue();
                            break;
                    }
                }

                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                switch (rdr.LocalName)
                {
                    // dbTables is a nested list; each dbTable child gives one table name.
                    case "dbTables":

                        if (rdr.IsEmptyElement)
                        {
                            rdr.Skip();
                            break;
                        }

                        rdr.Read();

                        while (PalXmlUtil.MoveToNextElement(rdr))
                        {
                            switch (rdr.LocalName)
                            {
                                case "dbTable":

                                    // The name is added as returned, so a dbTable without a name
                                    // attribute adds a null entry.
                                    string name = rdr.GetAttribute("name", null);
                                    // The list is created on the first dbTable, so DbTable15s
                                    // stays null for an empty dbTables element.
                                    if (oledbPr15.DbTable15s == null)
                                    {
                                        oledbPr15.DbTable15s = new List<string>();

                                    }
                                    oledbPr15.DbTable15s.Add(name);
                                    break;
                            }
                            // GetAttribute leaves the reader on the element, so each child,
                            // dbTable or not, is skipped here to reach its next sibling.
                            rdr.Skip();
                        }

                        break;
                    default:
                        rdr.Skip();
                        break;

                }
            }
        }



        /// <summary>
        /// Reads rangePr into a RangePr15 stored as the Pr15 of the extension; only sourceName is
        /// kept.
        /// </summary>
        private void ReadRangePr(XmlTextReader rdr, ExtConn15 conn15)
        {
            RangePr15 pr15 = new RangePr15();
            conn15.Pr15 = pr15;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "sourceName":
                            pr15.SourceName = rdr.GetStringValue();
                            break;
                    }
                }

                rdr.MoveToElement();
            }

            // Skip moves past the whole rangePr element, including any children, which this method
            // does not read.
            rdr.Skip();


        }

        /// <summary>
        /// Reads the connection element of the first extension uri into a new ExtConn14 attached to
        /// conn.
        /// </summary>
        private void ReadConn14(ExternalConnection conn)
        {
            ExtConn14 conn14 = new ExtConn14();
            conn.Conn14 = conn14;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "culture":
                            string text = rdr.GetStringValue();
                            // As with the id above, an empty culture is stored as null.
                            conn14.Culture = string.IsNullOrEmpty(text) ? null : text;
                            break;
                        case "embeddedDataId":
                            conn14.ClientCubeUrn = rdr.GetStringValue();
                            break;
                    }
                }
                rdr.MoveToElement();
            }
            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }
            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {

                switch (rdr.LocalName)
                {
                    case "calculatedMembers":
                        // calculatedMembers is kept as raw outer XML instead of being parsed.
                        conn14.keepCalculatedMembers = rdr.ReadOuterXml();
                        break;
                    default:

                        // Created on first use; stays null when no unrecognised child appears.
                        if (conn14.extList == null)
                        {
                            conn14.extList = new List<string>();
                        }
                        conn14.extList.Add(rdr.ReadOuterXml());
                        break;
                }
            }
        }

        /// <summary>
        /// Reads olapPr attributes into a new ConnectionOLAPProperties; the defaults passed to each
        /// getter are used when a value cannot be read.
        /// </summary>
        private void ReadOlapPr(ExternalConnection conn)
        {

            ConnectionOLAPProperties msoap = new ConnectionOLAPProperties();

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {

                        case "local":
                            msoap.RetrieveDataFromLocalCub = rdr.GetBooleanValue(false);
                            break;

                        case "localConnection":
                            msoap.LocalConnection = rdr.GetStringValue();
                            break;

                        case "localRefresh":
                            msoap.RefreshLocalCub = rdr.GetBooleanValue(true);
                            break;

                        case "sendLocale":
                            msoap.SendLocalToOLAP = rdr.GetBooleanValue(false);
                            break;

                        case "rowDrillCount":
                            // A rowDrillCount that cannot be read as an integer becomes 1.
                            msoap.RowDrillCount = rdr.GetIntValue(1);
                            break;

                        case "serverFill":
                            msoap.RetrieveFillOfOLAP = rdr.GetBooleanValue(true);
                            break;

                        case "serverNumberFormat":
                            msoap.RetrieveNumberFormatOfOLAP = rdr.GetBooleanValue(true);
                            break;

                        case "serverFont":
                            msoap.RetrieveFontNameOfOLAP = rdr.GetBooleanValue(true);
                            break;

                        case "serverFontColor":
                            msoap.RetrieveFontColorOfOLAP = rdr.GetBooleanValue(true);
                            break;


                    }
                }

                rdr.MoveToElement();
            }
            // Assigned even when olapPr has no attributes, so a bare olapPr still replaces any
            // OLAP properties the connection already had.
            conn._OlapProperties = msoap;
            // Skip moves past olapPr and any children, which are not read.
            rdr.Skip();
        }

        /// <summary>
        /// Reads the dbPr attributes onto a database connection; child elements are not read.
        /// </summary>
        void ReadDbPr(DBConnection conn)
        {

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {

                        case "commandType":
                            // The numeric commandType is turned into the OLE DB command type enum
                            // by ExternalConnectionUtil; an unreadable number is passed as 0.
                            conn.eOLEDBType = ExternalConnectionUtil.GetOLEDBCommandType((rdr.GetIntValue(0)));
                            break;

                        case "command":
                            conn._command = rdr.GetStringValue();
                            break;

                        case "connection":
                            conn._connectionInfo = rdr.GetStringValue();
                            break;

                        case "serverCommand":
                            conn._serverCommand = rdr.GetStringValue();
                            break;

                    }
                }
                rdr.MoveToElement();
            }
            // Skip moves past dbPr and any children it has.
            rdr.Skip();
        }


        /// <summary>
        /// Maps the fileType attribute text to a character set; any value other than mac, win or
        /// dos, including null, gives Windows.
        /// </summary>
        CharacterSetType ToCharacterSetType(string type)
        {
            switch (type)
            {
                case "mac":
                    return CharacterSetType.Macintosh;
                case "win":
                    return CharacterSetType.Windows;
                case "dos":
                    return CharacterSetType.MSDOS;
            }
            return CharacterSetType.Windows;
        }

        /// <summary>
        /// Maps the qualifier attribute text; any value other than the three listed, including
        /// null, gives DoubleQuote.
        /// </summary>
        private static TextQualifierType ToQualifier(string type)
        {
            switch (type)
            {
                case "doubleQuote":
                    return TextQualifierType.DoubleQuote;
                case "none":
                    return TextQualifierType.None;
                case "singleQuote":
                    return TextQualifierType.SingleQuote;
                default:
                    return TextQualifierType.DoubleQuote;

            }

        }





        /// <summary>
        /// Reads textPr attributes onto a text connection, then the column types listed under
        /// textFields.
        /// </summary>
        void ReadTextImportPr(TextBasedConnection conn)
        {

            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "prompt":
                            conn.IsPrompted = rdr.GetBooleanValue(true);
                            break;

                        case "fileType":
                            // Value0 passes the raw attribute text, so an unknown fileType falls
                            // back to Windows in ToCharacterSetType.
                            conn.CharacterSetType = ToCharacterSetType(rdr.Value0);
                            break;

                        case "codePage":
                            conn.CodePage = rdr.GetIntValue(1);
                            break;

                        case "firstRow":
                            conn.FirstRow = rdr.GetIntValue(1);
                            break;

                        case "sourceFile":
                            conn.TextSourceFile = rdr.GetStringValue();
                            break;

                        case "delimited":
                            conn.IsDelimitedFile = rdr.GetBooleanValue(true);
                            break;

                        case "decimal":
                            // Decimal and thousands separators fall back to '.' and ',' when a
                            // single character cannot be read.
                            conn._DecimalSeparator = rdr.GetCharValue('.');
                            break;

                        case "thousands":
                            conn._ThousandsSeparator = rdr.GetCharValue(',');
                            break;

                        case "tab":
                            conn.IsTabDelimiter = rdr.GetBooleanValue(false);
                            break;

                        case "space":
                            conn.IsSpaceDelimiter = rdr.GetBooleanValue(false);
                            break;

                        case "comma":
                            conn.IsCommaDelimiter = rdr.GetBooleanValue(false);
                            break;

                        case "semicolon":
                            conn.IsSemicolonDelimiter = rdr.GetBooleanValue(false);
                            break;

                        case "consecutive":
                            conn.IsConsecutive = rdr.GetBooleanValue(false);
                            break;

                        case "qualifier":
                            conn.QualifierType = ToQualifier(rdr.Value0);
                            break;

                        case "delimiter":
                            // A custom delimiter that cannot be read as one character becomes a
                            // comma.
                            conn.CustomDelimiter = rdr.GetCharValue(',');
                            break;

                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // Only textFields children are read; any other child of textPr is skipped whole.
                if (rdr.LocalName == "textFields")
                {
                    if (rdr.IsEmptyElement)
                    {
                        rdr.Skip();
                        continue;
                    }

                    rdr.Read();
                    while (PalXmlUtil.MoveToNextElement(rdr))
                    {
                        if (rdr.LocalName == "textField")
                        {
                            // Defaults used when an attribute is missing: position 0 and a null
                            // type, which FromString turns into General.
                            int position = 0;
                            string type = null;
                            if (rdr.HasAttributes)
                            {
                                while (rdr.MoveToNextAttribute())
                                {
                                    if (rdr.LocalName == "position")
                                    {
                                        position = rdr.GetIntValue(0);
                                    }
                                    else if (rdr.LocalName == "type")
                                    {
                                        type = rdr.Value0;
                                    }
                                }
                                rdr.MoveToElement();
                            }
                            // For example, position="3" type="skip" calls Add(3, Skip), while a
                            // textField with no attributes calls Add(0, General).
                            conn.TextFields.Add(position, FromString(type));
                        }
                        // The reader is still on the textField element after its attributes, so
                        // Skip moves on to the next sibling; any other child is skipped the same
                        // way.
                        rdr.Skip();
                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Maps a textField type string to TextFieldDataType; matching is case-sensitive, and any
        /// other value or null gives General.
        /// </summary>
        private static TextFieldDataType FromString(string type)
        {
            switch (type)
            {
                case "DMY":
                    return TextFieldDataType.DMY;
                case "DYM":
                    return TextFieldDataType.DYM;
                case "EMD":
                    return TextFieldDataType.EMD;
                case "general":
                    return TextFieldDataType.General;
                case "text":
                    return TextFieldDataType.Text;
                case "MDY":
                    return TextFieldDataType.MDY;
                case "MYD":
                    return TextFieldDataType.MYD;
                case "skip":
                    return TextFieldDataType.Skip;
                case "YDM":
                    return TextFieldDataType.YDM;
                case "YMD":
                    return TextFieldDataType.YMD;
            }
            return TextFieldDataType.General;
        }

        /// <summary>
        /// Reads webPr attributes onto a web query connection, then the tables list of missing,
        /// string and numeric items.
        /// </summary>
        void ReadWebQueryPr(WebQueryConnection conn)
        {
            // Set before the attributes so that a webPr without htmlFormat leaves All;
            // ReadConnectionAttrs does not reset it for a web query.
            conn.htmlFormatType = HtmlFormatHandlingType.All;
            if (rdr.HasAttributes)
            {
                while (rdr.MoveToNextAttribute())
                {
                    switch (rdr.LocalName)
                    {
                        case "consecutive":
                            conn.IsConsecutive = rdr.GetBooleanValue(false);
                            break;
                        case "editPage":
                            conn.EditWebPage = rdr.GetStringValue();
                            break;
                        case "firstRow":
                            // The firstRow attribute sets IsSameSettings.
                            conn.IsSameSettings = rdr.GetBooleanValue(false);
                            break;
                        case "htmlFormat":
                            conn.htmlFormatType = ExternalConnectionUtil.GetHtmlFormatHandlingType(rdr.Value0);
                            break;
                        case "htmlTables":
                            conn.IsHtmlTables = rdr.GetBooleanValue(false);
                            break;
                        case "parsePre":
                            conn.IsParsePre = rdr.GetBooleanValue(false);
                            break;
                        case "post":
                            conn.Post = rdr.GetStringValue();
                            break;
                        case "sourceData":
                            conn.IsXmlSourceData = rdr.GetBooleanValue(false);
                            break;
                        case "textDates":
                            conn.IsTextDates = rdr.GetBooleanValue(false);
                            break;
                        case "url":
                            conn.Url = rdr.GetStringValue();
                            break;
                        case "xl2000":
                            conn.IsXl2000 = rdr.GetBooleanValue(false);
                            break;
                        case "xl97":
                            conn.IsXl97 = rdr.GetBooleanValue(false);
                            break;
                        case "xml":
                            conn.IsXml = rdr.GetBooleanValue(false);
                            break;
                    }
                }
                rdr.MoveToElement();
            }

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                // Only tables children are read; any other child of webPr is skipped.
                if (rdr.LocalName == "tables")
                {
                    if (rdr.IsEmptyElement)
                    {
                        rdr.Skip();
                        continue;
                    }
                    rdr.Read();

                    while (PalXmlUtil.MoveToNextElement(rdr))
                    {
                        switch (rdr.LocalName)
                        {
                            // m adds a missing item with a null value, keeping its place in the
                            // list.
                            case "m":
                                TablesItem ttitem = new TablesItem();
                                ttitem.isMissing = true;
                                ttitem.value = null;
                                conn.TablesItems.AddRead(ttitem);
                                break;
                            case "s":
                                TablesItem ttitems = new TablesItem();
                                ttitems.isMissing = false;
                                // s adds an item whose value is the v attribute as a string, null
                                // when v is absent.
                                ttitems.value = rdr.GetAttribute("v", null);
                                conn.TablesItems.AddRead(ttitems);
                                break;
                            case "x":
                                TablesItem ttitemx = new TablesItem();
                                ttitemx.isMissing = false;
                                // x adds an item whose value is the v attribute as an integer, 0
                                // when v is absent or unreadable.
                                ttitemx.value = rdr.GetAttributeIntValue("v", null, 0);
                                conn.TablesItems.AddRead(ttitemx);
                                break;

                        }
                        // Each item is read from attributes only, so Skip moves past it; unknown
                        // item names are skipped without adding anything.
                        rdr.Skip();

                    }
                }
                else
                {
                    rdr.Skip();
                }
            }
        }

        /// <summary>
        /// Reads parameter elements into the connection's Parameters collection; other children are
        /// skipped.
        /// </summary>
        void ReadParameters(ExternalConnection conn)
        {

            if (rdr.IsEmptyElement)
            {
                rdr.Skip();
                return;
            }

            rdr.Read();

            ConnectionParameterCollection items = conn.Parameters;
            ConnectionParameter item = null;

            while (PalXmlUtil.MoveToNextElement(rdr))
            {
                if (rdr.LocalName == "parameter")
                {
                    // The item is added to the collection before its attributes are read, so a
                    // parameter element with no attributes still adds an item with default values.
                    item = new ConnectionParameter(conn);
                    items.AddRead(item);

                    if (rdr.HasAttributes)
                    {
                        while (rdr.MoveToNextAttribute())
                        {
                            switch (rdr.LocalName)
                            {
                                case "boolean":
                                    {
                                        // boolean, double, integer, prompt and string all write
                                        // _value, so when several appear the last one in attribute
                                        // order is kept; boolean is stored as Constants.True or
                                        // Constants.False.
                                        item._value = rdr.GetBooleanValue(false) ? Constants.True : Constants.False;
                                        break;
                                    }
                                case "cell":
                                    item.CellReference = rdr.GetStringValue();
                                    break;

                                case "double":
                                    item._value = rdr.GetDoubleValue(0);
                                    break;

                                case "integer":
                                    item._value = rdr.GetIntValue(0);
                                    break;

                                case "name":
                                    item.name = rdr.GetStringValue();
                                    break;

                                case "parameterType":
                                    item.type = ExternalConnectionUtil.GetParameterType(rdr.Value0);
                                    break;

                                case "prompt":
                                    item._value = rdr.GetStringValue();
                                    break;

                                case "refreshOnChange":
                                    item.refreshOnChange = rdr.GetBooleanValue(false);
                                    break;

                                case "sqlType":
                                    // The sqlType text is parsed by OpenXMLUtil and then mapped by
                                    // ExternalConnectionUtil.
                                    item.sqlType = ExternalConnectionUtil.GetSqlDataType(OpenXMLUtil.ParseInt(rdr.Value0));
                                    break;

                                case "string":
                                    item._value = rdr.GetStringValue();
                                    break;

                            }
                        }
                        rdr.MoveToElement();
                    }
                }
                // The reader is still on the parameter element after its attributes, so Skip
                // reaches the next sibling; a non-parameter child is skipped here too.
                rdr.Skip();
            }
        }

        /// <summary>
        /// Applies the buffered connection attributes; each key sets its own member, so the
        /// unspecified Hashtable enumeration order does not change the result, and unknown keys are
        /// ignored.
        /// </summary>
        void ReadConnectionAttrs(ExternalConnection conn, Hashtable table)
        {
            string val;
            foreach (string key in table.Keys)
            {
                val = (string)table[key];
                switch (key)
                {
                    case "background":
                        // Boolean attributes default to false when the text cannot be read as a
                        // boolean.
                        conn.BackgroundRefresh = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "credentials":
                        conn._credentialsMethodType = ExternalConnectionUtil.GetCredentialsMethodType(val);
                        break;

                    case "deleted":
                        conn.IsDeleted = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "description":
                        conn._description = val;
                        break;

                    case "id":
                        conn.id = OpenXMLUtil.ParseInt(val);
                        break;

                    case "interval":
                        conn.refreshInterval = OpenXMLUtil.ParseInt(val);
                        break;

                    case "keepAlive":
                        conn.KeepAlive = OpenXMLUtil.GetBooleanValue(val, false);
                        break;
                    case "minRefreshableVersion":
                        // The parsed integer is narrowed to a byte.
                        conn.minRefreshableVersion = (byte)OpenXMLUtil.ParseInt(val);
                        break;

                    case "name":
                        conn.name = val;
                        break;

                    case "new":
                        conn.IsNew = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "odcFile":
                        conn._connectionFile = val;
                        break;

                    case "onlyUseConnectionFile":
                        conn.OnlyUseConnectionFile = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "reconnectionMethod":
                        conn.reconnectionMethodType = ExternalConnectionUtil.GetReConnectionMethodType(OpenXMLUtil.ParseInt(val));
                        break;

                    case "refreshedVersion":
                        conn.refreshedVersion = (byte)OpenXMLUtil.ParseInt(val);
                        // The edit refreshable version is set to the same value; for example,
                        // refreshedVersion="3" sets both to 3.
                        conn.editRefreshableVersion = conn.refreshedVersion;
                        break;

                    case "refreshOnLoad":
                        conn.RefreshOnLoad = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "saveData":
                        conn.SaveData = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "savePassword":
                        conn.bSavePassword = OpenXMLUtil.GetBooleanValue(val, false);
                        break;

                    case "singleSignOnId":
                        conn._singleSignOn = val;
                        break;

                    case "sourceFile":
                        conn._sourceDataFile = val;
                        break;

                    case "type":
                        // The same type text that chose the class in ReadConnection is also kept
                        // as the source type.
                        conn._sourceType = OpenXMLUtil.ParseInt(val);
                        break;
                }
            }

            // This runs after the attributes are applied on every connection that is not a web
            // query; a web query keeps the html format read from its webPr.
            if (!(conn is WebQueryConnection))
            {
                conn.htmlFormatType = HtmlFormatHandlingType.All;
            }
        }

        #endregion
    }
}
