/*
 * Reads a workbook's connections XML and turns each connection element into an ExternalConnection
 * that is added to the workbook's DataConnections. ReadConnections stores the token reader in a
 * field, and every reading method then walks forward through that same reader. The list reader
 * hands each connection element to ReadConnection, which collects the element's attributes into a
 * Hashtable and lets its child elements choose and fill a typed connection object. The stored
 * attributes are applied only after that. Nested readers fill extension data, details, settings,
 * style, text-import fields, web query tables and parameters. In several places, children that no
 * branch recognises are kept as XML strings rather than dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;

/// <summary>
/// One instance reads one connections part. Every private reading method works through the shared
/// reader field, so each must be called while the reader sits on the element it expects.
/// </summary>
internal sealed class ConnectionsReader
{
	[FieldFlag]
	private WorkbookLoadContext loadContext;

	/// <summary>
	/// Taken from the load context in the constructor. Every connection built here is created
	/// against this workbook's DataConnections and added to it.
	/// </summary>
	[FieldFlag]
	private Workbook workbook;

	/// <summary>
	/// Set by ReadConnections and used by the private methods. ReadTextSettings and
	/// ReadOlapSettings receive the same reader as a parameter instead.
	/// </summary>
	[FieldFlag]
	private XmlTokenReader reader;

	internal ConnectionsReader(WorkbookLoadContext context)
	{
		loadContext = context;
		workbook = context.SourceWorkbook;
	}

	/// <summary>
	/// A null source leaves the workbook untouched. The field is assigned before MoveToContent so
	/// that ReadConnectionList and every method below it read from the same reader.
	/// </summary>
	internal void ReadConnections(XmlTokenReader source)
	{
		if (source != null)
		{
			reader = source;
			source.MoveToContent();
			ReadConnectionList();
		}
	}

	/// <summary>
	/// Walks the children of the root element. Only children whose name matches the connection
	/// element name go to ReadConnection; any other child, or an empty root, is skipped whole.
	/// </summary>
	private void ReadConnectionList()
	{
		if (!reader.IsEmptyElement())
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301122084))
				{
					ReadConnection();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		else
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Builds one connection in three stages: attributes are stored as raw strings, child elements
	/// choose and fill the connection object, and only then are the stored attributes applied and
	/// the connection added. Applying the attributes last lets them land on whatever concrete type
	/// the children settled on.
	/// </summary>
	private void ReadConnection()
	{
		// Keys are attribute names and values are raw strings; Hashtable.Add throws if the same
		// name is added twice.
		Hashtable hashtable = new Hashtable();
		List<string> unknownElements = new List<string>();
		ExternalConnection connection = null;
		// Numeric connection type, 0 unless its attribute is present. It is used only to pick a
		// class through ConnectionFactory when no child decides the type.
		int num = 0;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				// The type attribute is kept in num and still added to the table on the next line,
				// so ApplyAttributes later stores it as TypeValue too.
				if (reader.GetQualifiedName() == StringTable.GetString(-301357884))
				{
					num = reader.ReadValueInt(0);
				}
				hashtable.Add((object)reader.GetQualifiedName(), (object)reader.ReadValueString());
			}
			// Called once the attribute walk ends, before IsEmptyElement and Read look at the
			// element itself.
			reader.ResetToRoot();
		}
		if (!reader.IsEmptyElement())
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string text = reader.GetQualifiedName();
				// Each of the three type-specific branches always builds a fresh object of its own
				// type and assigns it to connection.
				if (text == StringTable.GetString(-301125168))
				{
					connection = new WebQueryConnection(workbook.DataConnections);
					ReadWebQuery((WebQueryConnection)(object)connection);
				}
				else if (text == StringTable.GetString(-301125378))
				{
					connection = new ConnectionDefinition(workbook.DataConnections);
					ReadDefinition((ConnectionDefinition)(object)connection);
				}
				else if (text == StringTable.GetString(-301124759))
				{
					connection = new DBConnection(workbook.DataConnections);
					ReadDbConnection((DBConnection)(object)connection);
				}
				else if (text == StringTable.GetString(-301123842))
				{
					// A style child met before any type-specific child gets a DBConnection to hold
					// it.
					if (connection == null)
					{
						connection = new DBConnection(workbook.DataConnections);
					}
					ReadObjectStyle(connection);
				}
				else if (text == StringTable.GetString(-301356317))
				{
					// A parameters child met before any type-specific child gets a
					// WebQueryConnection to hold it.
					if (connection == null)
					{
						connection = new WebQueryConnection(workbook.DataConnections);
					}
					ReadParameters(connection);
				}
				else if (text == StringTable.GetString(-301125070))
				{
					// An extension list met first gets a class chosen from num, the same way as at
					// the end of this method.
					if (connection == null)
					{
						connection = ConnectionFactory.CreateConnection(num, workbook.DataConnections);
					}
					// Starts with a null uri; the extension elements nested inside supply the uri
					// for their own children.
					ReadExtensionList(connection, (string)null);
				}
				else
				{
					// Unrecognised children are kept as XML strings and attached to the connection
					// after it has been added.
					unknownElements.Add(reader.ToXmlString());
				}
			}
		}
		else
		{
			reader.SkipElementContent();
		}
		// No child chose a type, for example because the connection element is empty. The factory
		// then picks one from num, which is 0 when the type attribute is absent.
		if (connection == null)
		{
			connection = ConnectionFactory.CreateConnection(num, workbook.DataConnections);
		}
		ExternalConnectionCollection dataConnections = workbook.DataConnections;
		ApplyAttributes(connection, hashtable);
		connection.ParentCollection = dataConnections;
		dataConnections.AddConnection(connection);
		// UnknownElements is left unset when every child was recognised.
		if (unknownElements.Count > 0)
		{
			connection.UnknownElements = unknownElements;
		}
	}

	/// <summary>
	/// Recurses into each extension element with that element's uri attribute as the new uri. The
	/// uri then decides what a matching child becomes: one value gives ConnectionSettings, another
	/// gives ConnectionDetails, and any other value skips the child. Because the uri is a
	/// parameter, each extension's value holds only within its own recursion.
	/// </summary>
	private void ReadExtensionList(ExternalConnection connection, string uri)
	{
		if (!reader.IsEmptyElement())
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301125075))
				{
					// The attribute value, or null when it is absent, becomes the uri for this
					// extension's children.
					uri = reader.GetAttributeValue(StringTable.GetString(-301081109), (string)null);
					ReadExtensionList(connection, uri);
				}
				else if (text == StringTable.GetString(-301122084))
				{
					// The continue statements bypass the skip below, because the called reader
					// deals with the element itself.
					if (StringHelper.Matches(uri, StringTable.GetString(-301125093)))
					{
						ReadConnectionSettings(connection);
						continue;
					}
					if (StringHelper.Matches(uri, StringTable.GetString(-301124690)))
					{
						ReadConnectionDetails(connection);
						continue;
					}
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		else
		{
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Creates the details object and attaches it before any reading, so it is set even when the
	/// element has no attributes or children. Attributes fill the identifier and two flags.
	/// Children give either OLAP or text settings, and any other child is kept as XML.
	/// </summary>
	private void ReadConnectionDetails(ExternalConnection connection)
	{
		ConnectionDetails dbPr = new ConnectionDetails();
		connection.Details = dbPr;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301379500))
				{
					string text2 = reader.ReadValueString();
					// An empty identifier is stored as null, so "" and a missing value look the
					// same, while "abc" stays "abc".
					dbPr.Identifier = ((text2 != null) ? ((text2.Length != 0) ? text2 : null) : null);
				}
				else if (text == StringTable.GetString(-301237597))
				{
					dbPr.SetPrimaryFlag(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301124644))
				{
					dbPr.SetSecondaryFlag(reader.ReadValueBool(true));
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text3 = reader.GetQualifiedName();
			if (text3 == StringTable.GetString(-301119459))
			{
				// Both settings readers assign details.Settings, so when both children appear the
				// later one wins.
				ReadOlapSettings(reader, dbPr);
				continue;
			}
			if (text3 == StringTable.GetString(-301151254))
			{
				ReadTextSettings(reader, dbPr);
				continue;
			}
			// The list is created only on the first unknown child, so it stays null when every
			// child is recognised.
			if (dbPr.UnknownElements == null)
			{
				dbPr.UnknownElements = new List<string>();
			}
			dbPr.UnknownElements.Add(reader.ToXmlString());
		}
	}

	/// <summary>
	/// Fills a ConnectionTextSettings from two attributes and from a nested container. Each item
	/// child of that container adds one attribute value to Items, in document order; other children
	/// are skipped.
	/// </summary>
	private void ReadTextSettings(XmlTokenReader xml, ConnectionDetails details)
	{
		ConnectionTextSettings dbPr = new ConnectionTextSettings();
		details.Settings = dbPr;
		if (xml.HasAttributes())
		{
			while (xml.MoveToNextAttribute())
			{
				if (xml.GetQualifiedName() == StringTable.GetString(-301122084))
				{
					dbPr.Name = xml.ReadValueString();
				}
				else if (xml.GetQualifiedName() == StringTable.GetString(-301241455))
				{
					dbPr.CommandText = xml.ReadValueString();
				}
			}
			xml.ResetToRoot();
		}
		if (xml.IsEmptyElement())
		{
			xml.SkipElementContent();
			return;
		}
		xml.Read();
		while (DocumentHelpers.AdvanceToStart(xml))
		{
			if (xml.GetQualifiedName() == StringTable.GetString(-301151260))
			{
				if (xml.IsEmptyElement())
				{
					xml.SkipElementContent();
					continue;
				}
				xml.Read();
				while (DocumentHelpers.AdvanceToStart(xml))
				{
					if (xml.GetQualifiedName() == StringTable.GetString(-301151275))
					{
						// An item without the attribute adds null to Items rather than being
						// dropped.
						string text = xml.GetAttributeValue(StringTable.GetString(-301357850), (string)null);
						if (dbPr.Items == null)
						{
							dbPr.Items = new List<string>();
						}
						dbPr.Items.Add(text);
					}
					// Runs for every child of the container, matching or not, so each child is
					// consumed before the next is looked at.
					xml.SkipElementContent();
				}
			}
			else
			{
				xml.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Keeps a single attribute as Value and skips everything inside the element.
	/// </summary>
	private void ReadOlapSettings(XmlTokenReader xml, ConnectionDetails details)
	{
		OlapSettings sqlPr = new OlapSettings();
		details.Settings = sqlPr;
		if (xml.HasAttributes())
		{
			while (xml.MoveToNextAttribute())
			{
				if (xml.GetQualifiedName() == StringTable.GetString(-301124815))
				{
					sqlPr.Value = xml.ReadValueString();
				}
			}
			xml.ResetToRoot();
		}
		xml.SkipElementContent();
	}

	/// <summary>
	/// Attaches a new ConnectionSettings to the connection and reads the connection string and
	/// provider attributes. One named child is stored whole in ExtensionXml, and all other children
	/// are collected as unknown XML.
	/// </summary>
	private void ReadConnectionSettings(ExternalConnection connection)
	{
		ConnectionSettings oledbPr = new ConnectionSettings();
		connection.Settings = oledbPr;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301125047))
				{
					string text2 = reader.ReadValueString();
					// An empty string becomes null, the same rule as the details identifier.
					oledbPr.ConnectionString = ((text2 != null) ? ((text2.Length != 0) ? text2 : null) : null);
				}
				else if (text == StringTable.GetString(-301124677))
				{
					oledbPr.Provider = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301107628))
			{
				// A second child of this name overwrites the first, since ExtensionXml holds a
				// single string.
				oledbPr.ExtensionXml = reader.ToXmlString();
				continue;
			}
			if (oledbPr.UnknownElements == null)
			{
				oledbPr.UnknownElements = new List<string>();
			}
			oledbPr.UnknownElements.Add(reader.ToXmlString());
		}
	}

	/// <summary>
	/// Reads only attributes into a new ObjectStyle, assigns it to the connection and skips the
	/// element's content. Unlisted attributes are ignored, and the new style replaces any style set
	/// before.
	/// </summary>
	private void ReadObjectStyle(ExternalConnection connection)
	{
		ObjectStyle textPr = new ObjectStyle();
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == null)
				{
					continue;
				}
				if (text == StringTable.GetString(-301123863))
				{
					textPr.Enabled(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301123867))
				{
					textPr.Label = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301124004))
				{
					textPr.Locked(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301124036))
				{
					textPr.Expanded(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301124073))
				{
					textPr.Printable(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301123987))
				{
					textPr.Protected(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301123889))
				{
					textPr.Visible(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301124061))
				{
					textPr.Index = reader.ReadValueInt(1);
				}
				else if (text == StringTable.GetString(-301124090))
				{
					textPr.Selected(reader.ReadValueBool(true));
				}
			}
			reader.ResetToRoot();
		}
		connection.Style = textPr;
		reader.SkipElementContent();
	}

	/// <summary>
	/// Sets the command kind, command text, connection info and a second command on the
	/// DBConnection from attributes. The element's children are not read.
	/// </summary>
	private void ReadDbConnection(DBConnection connection)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301124762))
				{
					// The numeric attribute goes through ConnectionFactory.ToCommandType rather
					// than straight into the enum.
					connection.CommandKind = ConnectionFactory.ToCommandType(reader.ReadValueInt(0));
				}
				else if (text == StringTable.GetString(-301241455))
				{
					connection.CommandTextValue = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301122084))
				{
					connection.ConnectionInfoValue = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301124780))
				{
					connection.SecondCommandValue = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Null or unrecognised text falls back to Windows, which is also what the Windows string
	/// gives, so only the Mac and Dos strings change the result.
	/// </summary>
	private HeaderMode ParseHeaderMode(string value)
	{
		if (value == StringTable.GetString(-301125448))
		{
			return HeaderMode.Mac;
		}
		if (value == StringTable.GetString(-301125450))
		{
			return HeaderMode.Windows;
		}
		if (value == StringTable.GetString(-301125460))
		{
			return HeaderMode.Dos;
		}
		return HeaderMode.Windows;
	}

	/// <summary>
	/// Null or unknown text falls back to DoubleQuote; only the None and SingleQuote strings give
	/// anything else.
	/// </summary>
	private static FieldMode ParseFieldMode(string value)
	{
		if (value == StringTable.GetString(-301125478))
		{
			return FieldMode.DoubleQuote;
		}
		if (value == StringTable.GetString(-301365065))
		{
			return FieldMode.None;
		}
		if (value == StringTable.GetString(-301125496))
		{
			return FieldMode.SingleQuote;
		}
		return FieldMode.DoubleQuote;
	}

	/// <summary>
	/// Fills a text-import definition. Attributes set header mode, code page, first row, delimiter
	/// options, separators and source file, and a fields container adds one entry per field child.
	/// Unlisted attributes are ignored and unknown children are skipped.
	/// </summary>
	private void ReadDefinition(ConnectionDefinition definition)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == null)
				{
					continue;
				}
				if (text == StringTable.GetString(-301125399))
				{
					// GetValue passes the raw text on, so ParseHeaderMode can apply its fallback
					// to unknown values.
					definition.SetHeaderMode(ParseHeaderMode(reader.GetValue()));
				}
				else if (text == StringTable.GetString(-301125414))
				{
					definition.CodePage = reader.ReadValueInt(1);
				}
				else if (text == StringTable.GetString(-301125429))
				{
					definition.FirstRow = reader.ReadValueInt(1);
				}
				else if (text == StringTable.GetString(-301125436))
				{
					definition.SetDelimited(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301125550))
				{
					definition.SetDelimiter(reader.ReadValueChar(','));
				}
				else if (text == StringTable.GetString(-301125534))
				{
					definition.SetFieldMode(ParseFieldMode(reader.GetValue()));
				}
				else if (text == StringTable.GetString(-301125620))
				{
					definition.SetSemicolon(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301125580))
				{
					definition.ThousandsSeparator = reader.ReadValueChar(',');
				}
				else if (text == StringTable.GetString(-301125596))
				{
					definition.SetSpace(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301125616))
				{
					definition.SetComma(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301401530))
				{
					definition.SetPrompt(reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301122109))
				{
					definition.SourceFileValue = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301354354))
				{
					definition.DecimalSeparator = reader.ReadValueChar('.');
				}
				else if (text == StringTable.GetString(-301317353))
				{
					definition.SetTab(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301125508))
				{
					definition.SetConsecutive(reader.ReadValueBool(false));
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301125566))
			{
				// An empty fields container is skipped as a whole, and reading goes on with the
				// next sibling.
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
					continue;
				}
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					// Each field gives an integer from one attribute, 0 when it is absent, and a
					// type string that ParseDataFieldType maps. For example, a field with the
					// integer 3 and no type attribute adds (3, General).
					if (reader.GetQualifiedName() == StringTable.GetString(-301125199))
					{
						int num = 0;
						string text2 = null;
						if (reader.HasAttributes())
						{
							while (reader.MoveToNextAttribute())
							{
								if (reader.GetQualifiedName() == StringTable.GetString(-301261223))
								{
									num = reader.ReadValueInt(0);
									continue;
								}
								if (reader.GetQualifiedName() == StringTable.GetString(-301357884))
								{
									text2 = reader.GetValue();
								}
							}
							reader.ResetToRoot();
						}
						// Entries go to GetFields in document order.
						definition.GetFields().Add(num, ParseDataFieldType(text2));
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Maps a field type string to DataFieldType. Null and any unmatched text give General, the
	/// same result as the explicit General string.
	/// </summary>
	private static DataFieldType ParseDataFieldType(string value)
	{
		if (value != null)
		{
			if (value == StringTable.GetString(-301125215))
			{
				return DataFieldType.Dmy;
			}
			if (value == StringTable.GetString(-301125217))
			{
				return DataFieldType.Dym;
			}
			if (value == StringTable.GetString(-301125227))
			{
				return DataFieldType.Emd;
			}
			if (value == StringTable.GetString(-301125245))
			{
				return DataFieldType.Mdy;
			}
			if (value == StringTable.GetString(-301125127))
			{
				return DataFieldType.Myd;
			}
			if (value == StringTable.GetString(-301125140))
			{
				return DataFieldType.Ydm;
			}
			if (value == StringTable.GetString(-301125158))
			{
				return DataFieldType.Ymd;
			}
			if (value == StringTable.GetString(-301253118))
			{
				return DataFieldType.General;
			}
			if (value == StringTable.GetString(-301125129))
			{
				return DataFieldType.Skip;
			}
		}
		return DataFieldType.General;
	}

	/// <summary>
	/// Fills a web query from its attributes and from a tables container. The container's children
	/// become ParameterValue entries in GetTables, in document order.
	/// </summary>
	private void ReadWebQuery(WebQueryConnection connection)
	{
		// Preset so that a web query without the format attribute gets All. ApplyAttributes leaves
		// web queries alone, so the value set here or read from the attribute is kept.
		connection.HtmlFormatValue = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.All;
		string text;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				text = reader.GetQualifiedName();
				if (text == null)
				{
					continue;
				}
				if (text == StringTable.GetString(-301125172))
				{
					connection.EditWebPage = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301125429))
				{
					connection.IsSameSettings = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125357))
				{
					connection.IsParsePre = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125315))
				{
					connection.HtmlFormatValue = ConnectionFactory.ParseHtmlFormat(reader.GetValue());
				}
				else if (text == StringTable.GetString(-301125332))
				{
					connection.IsHtmlTables = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125364))
				{
					connection.IsXmlSourceData = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301300165))
				{
					connection.Post = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301125282))
				{
					connection.IsXl97 = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301260900))
				{
					connection.Url = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301381404))
				{
					connection.IsXml = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125508))
				{
					connection.IsConsecutive = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125261))
				{
					connection.IsTextDates = reader.ReadValueBool(false);
				}
				else if (text == StringTable.GetString(-301125277))
				{
					connection.IsXl2000 = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301125301))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
					continue;
				}
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					text = reader.GetQualifiedName();
					if (text == StringTable.GetString(-301457268))
					{
						// This child adds an entry with IsMissing true and no value, so the table
						// keeps its slot in the list.
						ParameterValue missingTable = new ParameterValue();
						missingTable.IsMissing = true;
						missingTable.Value = null;
						connection.GetTables().Add(missingTable);
					}
					else if (text == StringTable.GetString(-301457276))
					{
						ParameterValue namedTable = new ParameterValue();
						namedTable.IsMissing = false;
						// Stores the attribute string, or null when the attribute is absent.
						namedTable.Value = reader.GetAttributeValue(StringTable.GetString(-301452720), (string)null);
						connection.GetTables().Add(namedTable);
					}
					else if (text == StringTable.GetString(-301208323))
					{
						ParameterValue indexedTable = new ParameterValue();
						indexedTable.IsMissing = false;
						// Reads the same attribute through GetAttributeInt, so Value holds an int
						// here but a string in the named case.
						indexedTable.Value = reader.GetAttributeInt(StringTable.GetString(-301452720), (string)null, 0);
						connection.GetTables().Add(indexedTable);
					}
					// Every child of the container is skipped after it is handled, whether it
					// matched or not.
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Adds one ConnectionParameter per parameter child and registers it before reading its
	/// attributes, so a parameter without attributes is still added. Several attributes write
	/// RawValue, so when more than one is present the last in attribute order wins.
	/// </summary>
	private void ReadParameters(ExternalConnection connection)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		ConnectionParameterCollection parameters = connection.Parameters;
		ConnectionParameter connectionParameter = null;
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301125306))
			{
				connectionParameter = new ConnectionParameter(connection);
				parameters.AddParameter(connectionParameter);
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						string text3 = reader.GetQualifiedName();
						if (text3 == null)
						{
							continue;
						}
						if (text3 == StringTable.GetString(-301353481))
						{
							// Booleans use the shared boxed true and false objects.
							connectionParameter.RawValue = (reader.ReadValueBool(false) ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
						}
						else if (text3 == StringTable.GetString(-301405353))
						{
							connectionParameter.RawValue = reader.ReadValueInt(0);
						}
						else if (text3 == StringTable.GetString(-301123914))
						{
							// The raw text is parsed as an int and then mapped to the SQL data
							// type.
							connectionParameter.RawSqlType = ConnectionFactory.ToSqlDataType(EnumStringConverter.ParseInt(reader.GetValue()));
						}
						else if (text3 == StringTable.GetString(-301401172))
						{
							connectionParameter.CellReference = reader.ReadValueString();
						}
						else if (text3 == StringTable.GetString(-301357850))
						{
							connectionParameter.RawName = reader.ReadValueString();
						}
						else if (text3 == StringTable.GetString(-301365089))
						{
							connectionParameter.RawValue = reader.ReadValueDouble(0.0);
						}
						else if (text3 == StringTable.GetString(-301401530))
						{
							connectionParameter.RawValue = reader.ReadValueString();
						}
						else if (text3 == StringTable.GetString(-301353596))
						{
							connectionParameter.RawValue = reader.ReadValueString();
						}
						else if (text3 == StringTable.GetString(-301123936))
						{
							connectionParameter.RawType = ConnectionFactory.ParseParameterType(reader.GetValue());
						}
						else if (text3 == StringTable.GetString(-301123948))
						{
							connectionParameter.RawRefreshOnChange = reader.ReadValueBool(false);
						}
					}
					reader.ResetToRoot();
				}
			}
			// Runs for every child, parameter or not, after any attributes have been read.
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Copies the stored attributes onto the connection, parsing flags, integers and enum values
	/// through EnumStringConverter and ConnectionFactory. Keys arrive in Hashtable order, not
	/// document order. Each key sets its own property, except that one key writes both
	/// RefreshedVersion and CreatedVersion. Unknown keys are ignored.
	/// </summary>
	private void ApplyAttributes(ExternalConnection connection, Hashtable attributes)
	{
		foreach (string item in (IEnumerable)attributes.Keys)
		{
			string text2 = (string)attributes[(object)item];
			if (item == null)
			{
				continue;
			}
			if (item == StringTable.GetString(-301256151))
			{
				connection.BackgroundRefresh = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301122109))
			{
				connection.SourceFileValue = text2;
			}
			else if (item == StringTable.GetString(-301124903))
			{
				connection.CredentialsMethod = ConnectionFactory.ParseCredentialsMethod(text2);
			}
			else if (item == StringTable.GetString(-301424802))
			{
				connection.DescriptionValue = text2;
			}
			else if (item == StringTable.GetString(-301124946))
			{
				connection.IsDeleted = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301122254))
			{
				connection.OdcFileValue = text2;
			}
			else if (item == StringTable.GetString(-301122276))
			{
				connection.RefreshIntervalValue = EnumStringConverter.ParseInt(text2);
			}
			else if (item == StringTable.GetString(-301124888))
			{
				connection.SaveData = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301122211))
			{
				// The parsed int is cast to byte.
				connection.MinRefreshableVersion = (byte)EnumStringConverter.ParseInt(text2);
			}
			else if (item == StringTable.GetString(-301124968))
			{
				connection.OnlyUseConnectionFile = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301357850))
			{
				connection.NameValue = text2;
			}
			else if (item == StringTable.GetString(-301357884))
			{
				connection.TypeValue = EnumStringConverter.ParseInt(text2);
			}
			else if (item == StringTable.GetString(-301379500))
			{
				connection.IdValue = EnumStringConverter.ParseInt(text2);
			}
			else if (item == StringTable.GetString(-301122260))
			{
				connection.KeepAlive = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301309267))
			{
				connection.IsNew = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301122291))
			{
				connection.ReconnectionMethod = ConnectionFactory.ToReconnectionMethod(EnumStringConverter.ParseInt(text2));
			}
			else if (item == StringTable.GetString(-301122188))
			{
				connection.RefreshedVersion = (byte)EnumStringConverter.ParseInt(text2);
				// CreatedVersion copies RefreshedVersion, so a value of 3 sets both to 3.
				connection.CreatedVersion = connection.RefreshedVersion;
			}
			else if (item == StringTable.GetString(-301124988))
			{
				connection.RefreshOnLoad = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301124935))
			{
				connection.SavePasswordValue = EnumStringConverter.ParseBoolFlag(text2, false);
			}
			else if (item == StringTable.GetString(-301124913))
			{
				connection.SingleSignOnId = text2;
			}
		}
		// Runs after every attribute and sets the HTML format to All for connections other than
		// web queries, which keep the value read for them.
		if (!(connection is WebQueryConnection))
		{
			connection.HtmlFormatValue = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.All;
		}
	}
}
