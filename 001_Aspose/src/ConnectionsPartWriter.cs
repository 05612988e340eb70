/*
 * Serializes a workbook's external data connections into an XML part through an XmlStreamWriter.
 * WriteConnections is the entry point: unless workbook.cisg.aocx() is true, it writes the
 * standalone declaration, then a root element and one child per connection through
 * WriteConnection. WriteConnection writes the shared attributes, then at most one subtype element
 * (database, text or web), then the properties from cezu, the parameters, raw XML from cezv and
 * the extension blocks. Nearly every attribute is written only when it differs from a default, so
 * defaults are left implicit. Every WriteSimpleElement is matched by a WriteFullEndElement in the
 * same method.
 */
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;

internal sealed class ConnectionsPartWriter : PartWriterBase
{
    /// <summary>
    /// Supplies the cisg check and the DataConnections collection; copied from context.camw in the
    /// constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Workbook workbook;

    /// <summary>
    /// Kept for the root element, whose first attribute value comes from context.caor.abjl().
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;

    /// <summary>
    /// Both fields are assigned only here, so context must be non-null and must already hold its
    /// camw workbook when the writer is built.
    /// </summary>
    internal ConnectionsPartWriter(ExportContext7 context)
    {
        workbook = context.camw;
        this.context = context;
    }

    /// <summary>
    /// Writes the whole part in one pass and then flushes the writer.
    /// </summary>
    internal override void WriteConnections(XmlStreamWriter writer)
    {
        // This early return also skips the standalone declaration and the flush, so nothing at all
        // reaches the writer.
        if (workbook.cisg.aocx())
        {
            return;
        }
        ExternalConnectionCollection connections = workbook.DataConnections;
        // The standalone declaration is written even when there is no collection; in that case
        // only a newline follows it.
        writer.WriteStandalone(true);
        if (connections != null)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301122486));
            // The four root attributes follow the start element and come before the first
            // connection child.
            writer.WriteEscapedAttribute(StringTable.xjd(-301380479), context.caor.abjl());
            writer.WriteEscapedAttribute(StringTable.xjd(-301081430), ConstantsHolder.Text2);
            writer.WriteEscapedAttribute(StringTable.xjd(-301122392), StringTable.xjd(-301122120));
            writer.WriteEscapedAttribute(StringTable.xjd(-301122123), StringTable.xjd(-301122140));
            // Connections are written in collection order, each as one complete child element.
            foreach (ExternalConnection connection in connections)
            {
                WriteConnection(connection, writer);
            }
            writer.WriteFullEndElement();
        }
        // Runs whether or not a root was written, so buffered output reaches the stream before the
        // method returns.
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    /// <summary>
    /// Fixed order: shared attributes, the subtype element, cezu properties, parameters, raw cezv
    /// XML, then extensions. Every attribute must be written before the first child element is
    /// started.
    /// </summary>
    private void WriteConnection(ExternalConnection connection, XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301122084));
        // cezz is always written, as an integer formatted with adba.
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(connection.cezz));
        // cfal is left out for text-based sources even when it has a value, and for any source
        // when it is null or empty.
        if (connection.SourceType != ConnectionDataSourceType.TextBasedSource && !string.IsNullOrEmpty(connection.cfal))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122109), connection.cfal);
        }
        if (!string.IsNullOrEmpty(connection.cfam))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122254), connection.cfam);
        }
        if (connection.KeepAlive)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122260), StringTable.xjd(-301362082));
        }
        // A refresh interval of 0 is omitted; any other value, including a negative one, is
        // written.
        if (connection.RefreshInternal != 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122276), EnumStringConverter.adba(connection.RefreshInternal));
        }
        if (!string.IsNullOrEmpty(connection.Name))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), connection.Name);
        }
        if (!string.IsNullOrEmpty(connection.ConnectionDescription))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301424802), connection.ConnectionDescription);
        }
        // cfan is written only when non-zero; WriteDbProperties also tests it against 7.
        if (connection.cfan != 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357884), EnumStringConverter.adba(connection.cfan));
        }
        // The guard reads cfah, but the written value is ConnectionFactory's numeric code for
        // ReconnectionMethodType.
        if (connection.cfah != ReConnectionMethodType.Required)
        {
            int method = ConnectionFactory.GetReConnectionMethodCode(connection.ReconnectionMethodType);
            writer.WriteEscapedAttribute(StringTable.xjd(-301122291), EnumStringConverter.adba(method));
        }
        // cfai is always written, formatted with adaz, the same formatter used for double
        // parameter values.
        writer.WriteEscapedAttribute(StringTable.xjd(-301122188), EnumStringConverter.adaz(connection.cfai));
        // Zero counts as the default and is omitted; cfau() is evaluated twice.
        if (connection.cfau() != 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122211), EnumStringConverter.adaz(connection.cfau()));
        }
        // Boolean flags from here on are written only when true, and all use the same constant
        // value.
        if (connection.SavePassword)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124935), StringTable.xjd(-301362082));
        }
        if (connection.IsNew)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301309267), StringTable.xjd(-301362082));
        }
        if (connection.IsDeleted)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124946), StringTable.xjd(-301362082));
        }
        if (connection.OnlyUseConnectionFile)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124968), StringTable.xjd(-301362082));
        }
        if (connection.BackgroundRefresh)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301256151), StringTable.xjd(-301362082));
        }
        if (connection.RefreshOnLoad)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124988), StringTable.xjd(-301362082));
        }
        if (connection.SaveData)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124888), StringTable.xjd(-301362082));
        }
        // Integrated is the default and is omitted; other methods are converted with
        // FormatCredentialsMethod.
        if (connection.CredentialsMethodType != CredentialsMethodType.Integrated)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124903), ConnectionFactory.FormatCredentialsMethod(connection.CredentialsMethodType));
        }
        if (!string.IsNullOrEmpty(connection.SSOId))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124913), connection.SSOId);
        }
        // The type tests run in this order and only the first match writes a subtype element; a
        // connection of none of these types gets no subtype element.
        if (connection is DBConnection dbConnection)
        {
            WriteDbProperties(dbConnection, writer);
        }
        else if (connection is ConnectionDefinition textConnection)
        {
            WriteTextProperties(textConnection, writer);
        }
        else if (connection is WebQueryConnection webConnection)
        {
            WriteWebProperties(webConnection, writer);
        }
        if (connection.cezu != null)
        {
            WriteOlapProperties(connection.cezu, writer);
        }
        // Skipped when cezt is null or there are no parameters, so an empty parameters element is
        // never written.
        if (connection.cezt != null && connection.Parameters.Count > 0)
        {
            WriteParameters(connection.Parameters, writer);
        }
        // These strings are written raw without escaping, so each must already be a well-formed
        // XML fragment or the part becomes invalid XML.
        if (connection.cezv != null)
        {
            foreach (string xml in connection.cezv)
            {
                writer.WriteRawString(xml);
            }
        }
        // Extensions come last, just before the connection element is closed.
        WriteExtensions(connection, writer);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes one container that holds the settings block from cezr before the details block from
    /// cezs; nothing is written when both are null.
    /// </summary>
    private void WriteExtensions(ExternalConnection connection, XmlStreamWriter writer)
    {
        if (connection.cezr == null && connection.cezs == null)
        {
            return;
        }
        writer.WriteSimpleElement(StringTable.xjd(-301125070));
        if (connection.cezr != null)
        {
            WriteSettingsExtension(connection, writer);
        }
        if (connection.cezs != null)
        {
            WriteDetailsExtension(connection, writer);
        }
        writer.WriteFullEndElement();
    }

    private void WriteSettingsExtension(ExternalConnection connection, XmlStreamWriter writer)
    {
        // Opens an extension element with two fixed attributes, then an inner element that carries
        // bqdn and bqdo.
        writer.WriteSimpleElement(StringTable.xjd(-301125075));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301125093));
        writer.WriteEscapedAttribute(StringTable.xjd(-301125002), ConstantsHolder.Text4);
        writer.WriteSimpleElement(StringTable.xjd(-301125018));
        writer.WriteEscapedAttribute(StringTable.xjd(-301125047), connection.cezr.bqdn);
        writer.WriteEscapedAttribute(StringTable.xjd(-301124677), connection.cezr.bqdo);
        ConnectionSettings settings = connection.cezr;
        // bqdq is written only when non-empty and bqdr only when non-null; both go in as unescaped
        // XML inside the inner element.
        if (!string.IsNullOrEmpty(settings.bqdq))
        {
            writer.WriteRawString(settings.bqdq);
        }
        if (settings.bqdr != null)
        {
            foreach (string xml in settings.bqdr)
            {
                writer.WriteRawString(xml);
            }
        }
        // These two calls close the inner element and then the outer extension element.
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    private void WriteDetailsExtension(ExternalConnection connection, XmlStreamWriter writer)
    {
        // Uses the same outer element as WriteSettingsExtension but with different attribute
        // values, then an inner element whose first attribute, bzqw, is written unconditionally.
        writer.WriteSimpleElement(StringTable.xjd(-301125075));
        writer.WriteEscapedAttribute(StringTable.xjd(-301081109), StringTable.xjd(-301124690));
        writer.WriteEscapedAttribute(StringTable.xjd(-301124615), ConstantsHolder.Text5);
        writer.WriteSimpleElement(StringTable.xjd(-301124631));
        ConnectionDetails details = connection.cezs;
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), details.bzqw);
        if (details.bzra())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301237597), StringTable.xjd(-301362082));
        }
        if (details.bzrb())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124644), StringTable.xjd(-301362082));
        }
        if (details.bzqx != null)
        {
            DataSourceBase2 source = details.bzqx;
            // ResolveResult picks the child: Range expects an OlapSettings and writes its label,
            // and OleDb expects a ConnectionTextSettings. Any other result writes no child. If the
            // runtime type does not match, the cast throws InvalidCastException.
            if (source.ResolveResult() == WebQueryFlag.Range)
            {
                OlapSettings range = (OlapSettings)source;
                writer.WriteSimpleElement(StringTable.xjd(-301124669));
                writer.WriteEscapedAttribute(StringTable.xjd(-301124815), range.label);
                writer.WriteFullEndElement();
            }
            else if (source.ResolveResult() == WebQueryFlag.OleDb)
            {
                ConnectionTextSettings oledb = (ConnectionTextSettings)source;
                writer.WriteSimpleElement(StringTable.xjd(-301124832));
                // Only null is skipped here, so an empty azev is still written as an empty
                // attribute.
                if (oledb.azev != null)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301122084), oledb.azev);
                }
                if (!string.IsNullOrEmpty(oledb.azew))
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301241455), oledb.azew);
                }
                // Each string in azex becomes its own child element with the table name as an
                // attribute, and all of them sit inside one list element.
                if (oledb.azex != null)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301124842));
                    foreach (string table in oledb.azex)
                    {
                        writer.WriteSimpleElement(StringTable.xjd(-301124741));
                        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), table);
                        writer.WriteFullEndElement();
                    }
                    writer.WriteFullEndElement();
                }
                writer.WriteFullEndElement();
            }
        }
        // The bzqy strings follow the source child as raw, unescaped XML.
        if (details.bzqy != null)
        {
            foreach (string xml in details.bzqy)
            {
                writer.WriteRawString(xml);
            }
        }
        writer.WriteFullEndElement();
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the database element, or nothing when the connection carries no command or connection
    /// data.
    /// </summary>
    private void WriteDbProperties(DBConnection connection, XmlStreamWriter writer)
    {
        // The element is skipped only when all of these hold: no ConnectionInfo, no Command, cfan
        // equal to 7, and a CommandType of None or SqlStatement. With cfan 7, no info and no
        // command but any other command type, the element is still written.
        if (string.IsNullOrEmpty(connection.ConnectionInfo) && string.IsNullOrEmpty(connection.Command) && connection.cfan == 7)
        {
            if (connection.CommandType == OLEDBCommandType.None || connection.CommandType == OLEDBCommandType.SqlStatement)
            {
                return;
            }
        }
        writer.WriteSimpleElement(StringTable.xjd(-301124759));
        if (!string.IsNullOrEmpty(connection.ConnectionInfo))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122084), connection.ConnectionInfo);
        }
        else
        {
            // The connection attribute is always present, and it is empty when ConnectionInfo is
            // null or empty.
            writer.WriteEscapedAttribute(StringTable.xjd(-301122084), string.Empty);
        }
        // Tested for null only, so an empty Command is written as an empty attribute.
        if (connection.Command != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301241455), connection.Command);
        }
        // SqlStatement is the default and is omitted; every other type, None included, is written
        // as its numeric code.
        if (connection.CommandType != OLEDBCommandType.SqlStatement)
        {
            int commandType = ConnectionFactory.GetOledbCommandTypeCode(connection.CommandType);
            writer.WriteEscapedAttribute(StringTable.xjd(-301124762), EnumStringConverter.adba(commandType));
        }
        if (!string.IsNullOrEmpty(connection.SeverCommand))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124780), connection.SeverCommand);
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Windows and any unlisted value give the same string; WriteTextProperties calls this only
    /// when the mode is not Windows.
    /// </summary>
    private static string GetFileTypeText(HeaderMode mode)
    {
        switch (mode)
        {
            case HeaderMode.Mac:
                return StringTable.xjd(-301125448);
            case HeaderMode.Windows:
                return StringTable.xjd(-301125450);
            case HeaderMode.Dos:
                return StringTable.xjd(-301125460);
            default:
                return StringTable.xjd(-301125450);
        }
    }

    /// <summary>
    /// DoubleQuote and unlisted values share one string; WriteTextProperties skips the call for
    /// DoubleQuote.
    /// </summary>
    private static string GetQualifierText(FieldMode mode)
    {
        switch (mode)
        {
            case FieldMode.DoubleQuote:
                return StringTable.xjd(-301125478);
            case FieldMode.None:
                return StringTable.xjd(-301365065);
            case FieldMode.SingleQuote:
                return StringTable.xjd(-301125496);
            default:
                return StringTable.xjd(-301125478);
        }
    }

    /// <summary>
    /// Writes the text properties element and leaves out each setting that equals its default:
    /// bdap, bdai and bdaj true, bdah Windows, bdab 1252, bdaf 1, bczy '.', bczz ',', bdak to bdan
    /// false and bdao DoubleQuote.
    /// </summary>
    private void WriteTextProperties(ConnectionDefinition connection, XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301125378));
        if (!connection.bdap())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301401530), StringTable.xjd(-301355666));
        }
        if (connection.bdah() != HeaderMode.Windows)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125399), GetFileTypeText(connection.bdah()));
        }
        if (connection.bdab != 1252)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125414), EnumStringConverter.adba(connection.bdab));
        }
        if (connection.bdaf != 1)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125429), EnumStringConverter.adba(connection.bdaf));
        }
        // Only null is skipped, so an empty bdac is written.
        if (connection.bdac != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301122109), connection.bdac);
        }
        if (!connection.bdai())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125436), StringTable.xjd(-301355666));
        }
        // The char values are written as one-character strings.
        if (connection.bczy != '.')
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301354354), connection.bczy.ToString());
        }
        if (connection.bczz != ',')
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125580), connection.bczz.ToString());
        }
        if (!connection.bdaj())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301317353), StringTable.xjd(-301355666));
        }
        if (connection.bdak())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125596), StringTable.xjd(-301362082));
        }
        if (connection.bdal())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125616), StringTable.xjd(-301362082));
        }
        if (connection.bdam())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125620), StringTable.xjd(-301362082));
        }
        if (connection.bdan())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125508), StringTable.xjd(-301362082));
        }
        if (connection.bdao() != FieldMode.DoubleQuote)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125534), GetQualifierText(connection.bdao()));
        }
        // Requires bdaq() to be true and bdaa to be non-zero; the value written is bdar(), not
        // bdaa.
        if (connection.bdaq() && connection.bdaa != 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125550), connection.bdar().ToString());
        }
        if (connection.bdag != null && connection.bdag.Count > 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301125566));
            // The count attribute is omitted for exactly one field: 3 fields write a count of 3,
            // while a single field writes none.
            if (connection.bdag.Count != 1)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(connection.bdag.Count));
            }
            foreach (PivotField2 field in connection.bdag)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301125199));
                // For each field, index 0 and the General type are defaults and are omitted.
                if (field.index != 0)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301261223), EnumStringConverter.adba(field.index));
                }
                if (field.owner != DataFieldType.General)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301357884), GetFieldTypeText(field.owner));
                }
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// General and any unlisted value map to the same constant; the caller asks only for
    /// non-General types.
    /// </summary>
    private string GetFieldTypeText(DataFieldType type)
    {
        switch (type)
        {
            case DataFieldType.General:
                return StringTable.xjd(-301253118);
            case DataFieldType.Text:
                return StringTable.xjd(-301361690);
            case DataFieldType.MDY:
                return StringTable.xjd(-301125245);
            case DataFieldType.DMY:
                return StringTable.xjd(-301125215);
            case DataFieldType.YMD:
                return StringTable.xjd(-301125158);
            case DataFieldType.MYD:
                return StringTable.xjd(-301125127);
            case DataFieldType.DYM:
                return StringTable.xjd(-301125217);
            case DataFieldType.YDM:
                return StringTable.xjd(-301125140);
            case DataFieldType.Skip:
                return StringTable.xjd(-301125129);
            case DataFieldType.EMD:
                return StringTable.xjd(-301125227);
            default:
                return StringTable.xjd(-301253118);
        }
    }

    /// <summary>
    /// Writes the web query element: flags only when set, strings only when non-empty, then an
    /// optional parameter list from cfbg().
    /// </summary>
    private void WriteWebProperties(WebQueryConnection connection, XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301125168));
        if (connection.IsConsecutive)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125508), StringTable.xjd(-301362082));
        }
        if (!string.IsNullOrEmpty(connection.EditWebPage))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125172), connection.EditWebPage);
        }
        if (connection.IsSameSettings)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125429), StringTable.xjd(-301362082));
        }
        // The guard reads cezq, while the value comes from FormatHtmlFormatHandling on HtmlFormat;
        // None is omitted.
        if (connection.cezq != HtmlFormatHandlingType.None)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125315), ConnectionFactory.FormatHtmlFormatHandling(connection.HtmlFormat));
        }
        if (connection.IsHtmlTables)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125332), StringTable.xjd(-301362082));
        }
        if (connection.IsParsePre)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125357), StringTable.xjd(-301362082));
        }
        if (!string.IsNullOrEmpty(connection.Post))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301300165), connection.Post);
        }
        if (connection.IsXmlSourceData)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125364), StringTable.xjd(-301362082));
        }
        if (connection.IsTextDates)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125261), StringTable.xjd(-301362082));
        }
        if (!string.IsNullOrEmpty(connection.Url))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301260900), connection.Url);
        }
        if (connection.IsXl2000)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125277), StringTable.xjd(-301362082));
        }
        if (connection.IsXl97)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301125282), StringTable.xjd(-301362082));
        }
        if (connection.IsXml)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301381404), StringTable.xjd(-301362082));
        }
        // The count is read once, but cfbg() is called again for each item. Unlike the text field
        // list, the count attribute here is always written.
        int count = connection.cfbg().Count;
        if (count > 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301125301));
            writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(count));
            for (int i = 0; i < count; i++)
            {
                ParameterValue value = connection.cfbg()[i];
                // camu takes precedence. Otherwise camt must be a string or a boxed int, because
                // anything else, null included, makes the (int) unboxing throw.
                if (value.camu)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301457268));
                }
                else if (value.camt is string)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301457276));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301452720), (string)value.camt);
                }
                else
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301208323));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301452720), EnumStringConverter.adba((int)value.camt));
                }
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the parameters element with an always-present count attribute, then one child per
    /// parameter in index order.
    /// </summary>
    private void WriteParameters(ConnectionParameterCollection parameters, XmlStreamWriter writer)
    {
        int count = parameters.Count;
        writer.WriteSimpleElement(StringTable.xjd(-301356317));
        writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(count));
        for (int i = 0; i < count; i++)
        {
            ConnectionParameter parameter = parameters[i];
            writer.WriteSimpleElement(StringTable.xjd(-301125306));
            if (!string.IsNullOrEmpty(parameter.Name))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301357850), parameter.Name);
            }
            if (parameter.SqlType != SqlDataType.SqlUnknown)
            {
                int sqlType = ConnectionFactory.GetSqlDataTypeCode(parameter.SqlType);
                writer.WriteEscapedAttribute(StringTable.xjd(-301123914), EnumStringConverter.adba(sqlType));
            }
            if (!string.IsNullOrEmpty(parameter.Prompt))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301401530), parameter.Prompt);
            }
            // Cell parameters write a type attribute and, when set, the cell reference. Value
            // parameters write a type attribute plus a value whose attribute is chosen by the
            // runtime type of Value. Any other parameter type writes no type attribute.
            ConnectionParameterType type = parameter.Type;
            if (type != ConnectionParameterType.Cell)
            {
                if (type == ConnectionParameterType.Value)
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301123936), StringTable.xjd(-301358120));
                    // A Value of some other runtime type, or null, leaves the type attribute
                    // without any value attribute.
                    if (parameter.Value is bool)
                    {
                        if ((bool)parameter.Value)
                        {
                            writer.WriteEscapedAttribute(StringTable.xjd(-301353481), StringTable.xjd(-301362082));
                        }
                        else
                        {
                            writer.WriteEscapedAttribute(StringTable.xjd(-301353481), StringTable.xjd(-301355666));
                        }
                    }
                    else if (parameter.Value is double)
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-301365089), EnumStringConverter.adaz((double)parameter.Value));
                    }
                    else if (parameter.Value is int)
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-301405353), EnumStringConverter.adba((int)parameter.Value));
                    }
                    else if (parameter.Value is string)
                    {
                        writer.WriteEscapedAttribute(StringTable.xjd(-301353596), (string)parameter.Value);
                    }
                }
            }
            else
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301123936), StringTable.xjd(-301401172));
                if (!string.IsNullOrEmpty(parameter.CellReference))
                {
                    writer.WriteEscapedAttribute(StringTable.xjd(-301401172), parameter.CellReference);
                }
            }
            if (parameter.RefreshOnChange)
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301123948), StringTable.xjd(-301362082));
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the element for cezu and omits defaults: Enabled and Expanded off, Label empty, Index
    /// negative, and Visible, Printable, Selected, Protected and Locked on.
    /// </summary>
    private void WriteOlapProperties(ObjectStyle style, XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301123842));
        if (style.Enabled())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301123863), StringTable.xjd(-301362082));
        }
        if (!string.IsNullOrEmpty(style.Label))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301123867), style.Label);
        }
        if (!style.Visible())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301123889), StringTable.xjd(-301355666));
        }
        if (style.Expanded())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124036), StringTable.xjd(-301362082));
        }
        // Index 0 is written; only negative values are treated as unset.
        if (style.Index >= 0)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124061), EnumStringConverter.adba(style.Index));
        }
        if (!style.Printable())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124073), StringTable.xjd(-301355666));
        }
        if (!style.Selected())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124090), StringTable.xjd(-301355666));
        }
        if (!style.Protected())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301123987), StringTable.xjd(-301355666));
        }
        if (!style.Locked())
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301124004), StringTable.xjd(-301355666));
        }
        writer.WriteFullEndElement();
    }
}
