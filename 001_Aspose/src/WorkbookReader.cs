/// <summary>
/// Parses a workbook XML part from an XmlTokenReader into the workbook held by the shared
/// WorkbookLoadContext. ReadWorkbook checks the root element and gathers its namespace attributes.
/// It then walks the child elements, hands each recognised one to a Read method and skips the rest.
/// Extension lists, data models and alternate content recurse back into the same handlers. Most
/// handlers follow one cursor pattern: scan the attributes, call ResetToRoot, then skip the element
/// or step into its children and consume each one. Sheets, external references and pivot caches are
/// tied to relationship ids through the context's record map and its Sheets, Extensions, Objects
/// and Records lists.
/// </summary>
internal sealed class WorkbookReader {
	/// <summary>
	/// Shared load state. Every handler reads from and writes into context.SourceWorkbook or the
	/// context's lists, so the reader only makes sense for the one load it was built for.
	/// </summary>
	private WorkbookLoadContext context;

	internal WorkbookReader(WorkbookLoadContext loadContext) {
		// Stored as given, with no null check; the first handler that touches the context fails if
		// it is null.
		context = loadContext;
	}

	/// <summary>
	/// isRoot is true only for the top-level call. ReadAlternateContent passes false, so nested
	/// content is read into the same workbook without the root check, the namespace scan or the
	/// final worksheet validation.
	/// </summary>
	internal void ReadWorkbook(XmlTokenReader reader, bool isRoot)
	{
		if (isRoot) {
			CheckRootElement(reader);
			System.Collections.SortedList namespaces = null;
			// Root attributes are scanned by prefix. Two prefixes are ignored and a third sets the
			// OOXML compliance mode from the attribute value. Every other prefix is kept with its
			// value in a sorted list, which is created on the first match so that no list is
			// attached when there are none.
			if (reader.HasAttributes()) {
				while (reader.MoveToNextAttribute()) {
					string prefix = reader.GetPrefix();
					if (!(prefix == StringTable.Get(-301380479)) && !(prefix == StringTable.Get(-301104747))) {
						if (prefix == StringTable.Get(-301163564)) {
							context.SourceWorkbook.Settings.Compliance = reader.ValueEquals(StringTable.Get(-301163718)) ? Aspose.Cells.OoxmlCompliance.Iso29500_2008_Strict : Aspose.Cells.OoxmlCompliance.Ecma376_2006;
						} else {
							if (namespaces == null) {
								namespaces = new System.Collections.SortedList();
								context.SourceWorkbook.Internal.DocumentProperties.ExtraNamespaces = namespaces;
							}
							// A prefix seen twice keeps the later value, because the SortedList
							// indexer overwrites the entry.
							namespaces[reader.GetPrefix()] = reader.ReadValueString();
						}
					}
				}
				// ResetToRoot moves the cursor back from the attributes to the element itself, so
				// the IsEmptyElement and Read calls below act on the element and not on its last
				// attribute.
				reader.ResetToRoot();
			}
		}
		// An empty element has no children to read. For the root call this return also bypasses
		// the worksheet checks at the end of the method.
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		// Read steps inside the element. Each pass of the loop must consume the current child,
		// through a Read handler or SkipElementContent, so that the next pass reaches a new
		// element.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301166489)) {
				ReadBookViews(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301166476)) {
				ReadSheets(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301165382)) {
				ReadExternalReferences(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301130294)) {
				ReadDefinedNames(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301164642)) {
				ReadWorkbookProperties(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301139616)) {
				ReadAlternateContent(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301192764)) {
				ReadSourceUrl(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301166274)) {
				ReadFileVersion(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301163723)) {
				ReadWriteProtection(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301166181)) {
				// Top-level pivot caches get a null extension uri, which sets their ExtensionUri
				// to null, unlike caches found inside an extension.
				ReadPivotCaches(reader, null);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301166237)) {
				ReadWorkbookProtection(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301165742)) {
				ReadCalculationProperties(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301166470)) {
				// OleSize is parsed as a cell area only when the reference attribute is present
				// and non-empty; otherwise the existing value is left unchanged.
				string reference = reader.GetAttributeValue(StringTable.Get(-301281865), null);
				if (!string.IsNullOrEmpty(reference)) {
					context.SourceWorkbook.Worksheets.OleSize = Aspose.Cells.CellArea.ParseArea(reference, true);
				}
				reader.SkipElementContent();
			} else if (reader.GetQualifiedName() == StringTable.Get(-301163157)) {
				ReadCustomViews(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301125070)) {
				ReadExtensionList(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301163709)) {
				ReadSmartTagOptions(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301164384)) {
				ReadSmartTagTypes(reader);
			} else if (reader.GetQualifiedName() == StringTable.Get(-301163590)) {
				ReadFileRecovery(reader);
			} else {
				// Unrecognised children are skipped whole, so unknown markup does not stop the
				// load.
				reader.SkipElementContent();
			}
		}
		// Sheets whose type is not accepted by ReadSheets are never added, so the count can be
		// zero even when sheet entries were present. That case is reported as an IO error.
		if (isRoot) {
			if (context.SourceWorkbook.Worksheets.Count == 0) {
				throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.Get(-301192906));
			}
			// Clamps an out-of-range active index to the last sheet: with 3 sheets and a stored
			// index of 5, ActiveSheetIndex becomes 2.
			if (context.SourceWorkbook.Worksheets.ActiveSheetIndex >= context.SourceWorkbook.Worksheets.Count) {
				context.SourceWorkbook.Worksheets.ActiveSheetIndex = context.SourceWorkbook.Worksheets.Count - 1;
			}
		}
	}

	/// <summary>
	/// Reads an extension list. Namespace attributes whose prefix starts with one given string,
	/// excluding two exact prefixes, are stored in ExtraNamespaces. Each child extension is then
	/// dispatched by its uri attribute.
	/// </summary>
	private void ReadExtensionList(XmlTokenReader reader)
	{
		System.Collections.Hashtable extensionXml = context.SourceWorkbook.Internal.DocumentProperties.ExtensionXml;
		if (reader.HasAttributes()) {
			System.Collections.SortedList namespaces = null;
			while (reader.MoveToNextAttribute()) {
				// The prefix must start with the first string but not equal it or the second
				// excluded prefix, so only derived prefixes are stored.
				if (reader.GetPrefix().StartsWith(StringTable.Get(-301380479)) && !(reader.GetPrefix() == StringTable.Get(-301380479)) && !(reader.GetPrefix() == StringTable.Get(-301104747))) {
					if (namespaces == null) {
						namespaces = new System.Collections.SortedList();
						context.SourceWorkbook.Internal.DocumentProperties.ExtraNamespaces = namespaces;
					}
					namespaces[reader.GetPrefix()] = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			// A child without a uri is read only when it is a pivot-cache list. Eleven known uris
			// are parsed by ReadExtension, two are kept as raw XML text, and all other uris are
			// skipped.
			string uri = reader.GetAttributeValue(StringTable.Get(-301081109), null);
			if (uri == null) {
				if (reader.GetQualifiedName() == StringTable.Get(-301166181)) {
					ReadPivotCaches(reader, null);
				} else {
					reader.SkipElementContent();
				}
			} else if (uri == StringTable.Get(-301100788)
				|| uri == StringTable.Get(-301164333)
				|| uri == StringTable.Get(-301089544)
				|| uri == StringTable.Get(-301164218)
				|| uri == StringTable.Get(-301164453)
				|| uri == StringTable.Get(-301162713)
				|| uri == StringTable.Get(-301090567)
				|| uri == StringTable.Get(-301162920)
				|| uri == StringTable.Get(-301162783)
				|| uri == StringTable.Get(-301164068)
				|| uri == StringTable.Get(-301163490)) {
				ReadExtension(reader, uri);
			} else if (uri == StringTable.Get(-301164159) || uri == StringTable.Get(-301164106)) {
				// The raw XML is stored under its uri for later output. Hashtable.Add throws on a
				// duplicate key, so the same one of these two uris appearing twice makes the load
				// fail.
				extensionXml.Add(uri, reader.ToXmlString());
			} else {
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the children of one extension and passes its uri down, so pivot caches and sheet or
	/// extension references record which extension they came from.
	/// </summary>
	private void ReadExtension(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			string name = reader.GetQualifiedName();
			if (name == StringTable.Get(-301164306)) {
				ReadSheetReferences(reader, uri);
			} else if (name == StringTable.Get(-301192856)) {
				ReadFeatures(reader, uri);
			} else if (name == StringTable.Get(-301164534)) {
				ReadExtensionReferences(reader, uri);
			} else if (name == StringTable.Get(-301166181)) {
				ReadPivotCaches(reader, uri);
			} else if (name == StringTable.Get(-301192867)) {
				ReadDataModel(reader, uri);
			} else if (name == StringTable.Get(-301164642)) {
				ReadExtensionOptions(reader, uri);
			} else if (name == StringTable.Get(-301192883)) {
				ReadExtensionValue(reader, uri);
			} else if (name == StringTable.Get(-301191496)) {
				ReadConnections(reader, uri);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads the connection elements of a data-model extension; other children are skipped.
	/// </summary>
	private void ReadConnections(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301191513)) {
				ReadConnection(reader, uri);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	private void ReadConnection(XmlTokenReader reader, string uri)
	{
		// The connection is added to the data model before its attributes are read, so it is
		// present even when it has no id, name or description.
		DataModelConnection connection = new DataModelConnection();
		context.SourceWorkbook.DataModel.GetConnections().Add(connection);
		string name;
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301163104)) {
					connection.Id = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163120)) {
					connection.Name = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163129)) {
					connection.Description = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// Each matching child becomes a ResourceEntry on the connection. An attribute that is
		// absent leaves that field at the ResourceEntry default.
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301191537)) {
				ResourceEntry entry = new ResourceEntry();
				connection.Entries.Add(entry);
				while (reader.MoveToNextAttribute()) {
					name = reader.GetQualifiedName();
					if (name == StringTable.Get(-301163120)) {
						entry.Name = reader.ReadValueString();
					} else if (name == StringTable.Get(-301163129)) {
						entry.Description = reader.ReadValueString();
					} else if (name == StringTable.Get(-301413340)) {
						entry.DataType = ParseColumnDataType(reader.ReadValueString());
					} else if (name == StringTable.Get(-301163055)) {
						entry.IsRequired = reader.ReadValueBool(false);
					}
				}
				reader.ResetToRoot();
			}
			// Every child is skipped after its attributes are read, whether or not it matched,
			// because entries carry no nested content that is used here.
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Maps a column type string to ColumnDataType by exact, case-sensitive comparison. Null or any
	/// unmatched text, including differences in case, falls through to Default.
	/// </summary>
	private static ColumnDataType ParseColumnDataType(string value)
	{
		if (value == StringTable.Get(-301163072)) {
			return ColumnDataType.Default;
		}
		if (value == StringTable.Get(-301163204)) {
			return ColumnDataType.Integer;
		}
		if (value == StringTable.Get(-301163219)) {
			return ColumnDataType.Decimal;
		}
		if (value == StringTable.Get(-301163245)) {
			return ColumnDataType.Double;
		}
		if (value == StringTable.Get(-301163250)) {
			return ColumnDataType.Boolean;
		}
		if (value == StringTable.Get(-301163138)) {
			return ColumnDataType.Date;
		}
		if (value == StringTable.Get(-301305335)) {
			return ColumnDataType.Time;
		}
		if (value == StringTable.Get(-301305339)) {
			return ColumnDataType.Currency;
		}
		if (value == StringTable.Get(-301305260)) {
			return ColumnDataType.String;
		}
		return ColumnDataType.Default;
	}

	private void ReadExtensionValue(XmlTokenReader reader, string uri)
	{
		// Stores the attribute text, or null when the attribute is absent. The uri parameter is
		// not used.
		context.SourceWorkbook.InternalSettings.ExtensionValue = reader.GetAttributeValue(StringTable.Get(-301164214), null);
		reader.SkipElementContent();
	}

	/// <summary>
	/// Copies up to four workbook-level options from attributes. The value passed to each ReadValue
	/// call (220 for the image DPI, false or 0 elsewhere) is its default, and attributes that are
	/// not present leave the setting unchanged.
	/// </summary>
	private void ReadExtensionOptions(XmlTokenReader reader, string uri)
	{
		Aspose.Cells.WorkbookSettings settings = context.SourceWorkbook.InternalSettings;
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301162969)) {
					settings.DefaultImageDpi = reader.ReadValueInt(220);
				} else if (name == StringTable.Get(-301162999)) {
					settings.DiscardImageEditData = reader.ReadValueBool(false);
				} else if (name == StringTable.Get(-301162890)) {
					settings.AccuracyVersion = reader.ReadValueInt(0);
				} else if (name == StringTable.Get(-301162876)) {
					settings.DateCompatibility = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	private void ReadDataModel(XmlTokenReader reader, string uri)
	{
		// The data model version comes from an attribute and falls back to 5 when it is missing.
		context.SourceWorkbook.DataModel.Version = reader.GetAttributeInt(StringTable.Get(-301162650), null, 5);
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// Children other than the two handled names are skipped.
		while (DocumentHelpers.AdvanceToStart(reader)) {
			string name = reader.GetQualifiedName();
			if (name == StringTable.Get(-301191436) || name == StringTable.Get(-301191462)) {
				ReadDataModelParts(reader);
			} else if (name == StringTable.Get(-301125070)) {
				ReadExtensionList(reader);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads one container of data-model parts, creating tables and relationships; any other child
	/// is skipped.
	/// </summary>
	private void ReadDataModelParts(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			string name = reader.GetQualifiedName();
			if (name == StringTable.Get(-301191487)) {
				ReadModelTable(reader);
			} else if (name == StringTable.Get(-301191632)) {
				ReadRelationship(reader);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRelationship(XmlTokenReader reader)
	{
		// The relationship is added before its attributes are read, so a relationship element
		// without attributes still yields an entry whose key fields are left unset.
		Aspose.Cells.DataModels.DataModelRelationship relationship = new Aspose.Cells.DataModels.DataModelRelationship();
		context.SourceWorkbook.DataModel.Relationships.AddInternal(relationship);
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301163283)) {
					relationship.foreignKeyTable = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163299)) {
					relationship.foreignKeyColumn = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163316)) {
					relationship.primaryKeyTable = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163458)) {
					relationship.primaryKeyColumn = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	private void ReadModelTable(XmlTokenReader reader)
	{
		// Like ReadRelationship, the table is registered first and then gets its id, name and
		// connection from whichever of those attributes are present.
		Aspose.Cells.DataModels.DataModelTable table = new Aspose.Cells.DataModels.DataModelTable();
		context.SourceWorkbook.DataModel.Tables.AddInternal(table);
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301379500)) {
					table.id = reader.ReadValueString();
				} else if (name == StringTable.Get(-301357850)) {
					table.name = reader.ReadValueString();
				} else if (name == StringTable.Get(-301122084)) {
					table.connection = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Links extension parts to the load. Each matching child's id attribute is looked up in the
	/// record map. On a hit the FilePathInfo is tagged with this extension's uri and appended to
	/// context.Extensions, which is created on first use. Ids not found in the map are ignored.
	/// </summary>
	private void ReadExtensionReferences(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301164430)) {
				FilePathInfo info = (FilePathInfo)context.GetRecordMap()[reader.GetAttributeValue(StringTable.Get(-301379500), null)];
				if (info != null) {
					info.fileName = uri;
					if (context.Extensions == null) {
						context.Extensions = new System.Collections.ArrayList();
					}
					context.Extensions.Add(info);
				}
			}
			// Only attributes are needed, so every child is skipped after inspection.
			reader.SkipElementContent();
		}
	}

	private void ReadFeatures(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// Each matching child names a formula feature. Names that are null or empty are ignored,
		// and the rest are passed to FormulaSettings.AddFeature in document order.
		Aspose.Cells.FormulaSettings formulaSettings = context.SourceWorkbook.InternalSettings.FormulaSettingsInternal;
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301191656)) {
				string feature = reader.GetAttributeValue(StringTable.Get(-301357850), null);
				if (!string.IsNullOrEmpty(feature)) {
					formulaSettings.AddFeature(feature);
				}
			}
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Works like ReadExtensionReferences, but found records are tagged with the uri and collected
	/// in context.Sheets instead of context.Extensions.
	/// </summary>
	private void ReadSheetReferences(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301164508)) {
				FilePathInfo info = (FilePathInfo)context.GetRecordMap()[reader.GetAttributeValue(StringTable.Get(-301379500), null)];
				if (info != null) {
					info.fileName = uri;
					if (context.Sheets == null) {
						context.Sheets = new System.Collections.ArrayList();
					}
					context.Sheets.Add(info);
				}
			}
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Copies four file-recovery flags onto the workbook settings. Each falls back to true when its
	/// value cannot be read, and attributes that are absent leave the setting unchanged.
	/// </summary>
	private void ReadFileRecovery(XmlTokenReader reader)
	{
		Aspose.Cells.WorkbookSettings settings = context.SourceWorkbook.Settings;
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301163603)) {
					settings.AutoRecover = reader.ReadValueBool(true);
				} else if (name == StringTable.Get(-301163629)) {
					settings.CrashSave = reader.ReadValueBool(true);
				} else if (name == StringTable.Get(-301163645)) {
					settings.DataExtractLoad = reader.ReadValueBool(true);
				} else if (name == StringTable.Get(-301163531)) {
					settings.RepairLoad = reader.ReadValueBool(true);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	private void ReadCustomViews(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			// A custom view is created only for a matching child that has attributes; a matching
			// child with no attributes is skipped and adds nothing.
			if (reader.GetQualifiedName() == StringTable.Get(-301163183) && reader.HasAttributes()) {
				string name;
				ObjectProperties view = new ObjectProperties();
				context.SourceWorkbook.Worksheets.GetCustomViews().Add(view);
				while (reader.MoveToNextAttribute()) {
					name = reader.GetQualifiedName();
					if (name == StringTable.Get(-301357850)) {
						view.Name = reader.ReadValueString();
					} else if (name == StringTable.Get(-301123371)) {
						view.Guid = reader.ReadValueGuid();
					} else if (name == StringTable.Get(-301165896)) {
						int activeSheetId = reader.ReadValueInt(-1);
						// The view's active sheet id is set only for positive values, so 0 or an
						// unreadable value (read as -1) keeps the view's existing id.
						if (activeSheetId > 0) {
							view.ActiveSheetId = activeSheetId;
						}
					} else if (name == StringTable.Get(-301165908)) {
						int left = reader.ReadValueInt(-1);
						// A negative left position is clamped to zero: -20 becomes 0. The top,
						// width and height are stored as read, with -1 when unreadable.
						if (left < 0) {
							left = 0;
						}
						view.WindowLeft = left;
					} else if (name == StringTable.Get(-301165922)) {
						view.WindowTop = reader.ReadValueInt(-1);
					} else if (name == StringTable.Get(-301165944)) {
						view.WindowWidth = reader.ReadValueInt(-1);
					} else if (name == StringTable.Get(-301165826)) {
						view.WindowHeight = reader.ReadValueInt(-1);
					} else if (name == StringTable.Get(-301165853)) {
						view.MergeInterval = reader.ReadValueInt(-1);
					} else if (name == StringTable.Get(-301165865)) {
						view.SetPersonalView(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165884)) {
						view.SetMaximized(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301166028)) {
						view.SetAutoUpdate(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301166053)) {
						view.SetChangesSavedWin(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301166067)) {
						view.SetIncludeHiddenRowCol(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165973)) {
						view.SetIncludePrintSettings(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301166000)) {
						view.SetMinimized(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301166016)) {
						view.SetOnlySync(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165569)) {
						view.SetShowFormulaBar(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165598)) {
						view.SetShowHorizontalScroll(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165617)) {
						view.SetShowVerticalScroll(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165815)) {
						view.SetShowSheetTabs(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165699)) {
						view.SetShowStatusBar(reader.ReadValueBool(false));
					} else if (name == StringTable.Get(-301165727)) {
						view.TabRatio = reader.ReadValueInt(-1);
					} else if (name == StringTable.Get(-301165647)) {
						// Only two recognised values change the comment display; any other value
						// leaves it as it was. The shape display below follows the same rule.
						if (reader.ValueEquals(StringTable.Get(-301165658))) {
							view.SetCommentDisplay(ImageDisplayMode.Full);
						} else if (reader.ValueEquals(StringTable.Get(-301191566))) {
							view.SetCommentDisplay(ImageDisplayMode.Indicator);
						}
					} else if (name == StringTable.Get(-301191670)) {
						if (reader.ValueEquals(StringTable.Get(-301365065))) {
							view.SetShapeDisplay(Aspose.Cells.ShapeDisplayType.None);
						} else if (reader.ValueEquals(StringTable.Get(-301165788))) {
							view.SetShapeDisplay(Aspose.Cells.ShapeDisplayType.Placeholders);
						}
					}
				}
				reader.ResetToRoot();
			}
			reader.SkipElementContent();
		}
	}

	[BoolFlag(true)]
	private void ReadSmartTagOptions(XmlTokenReader reader)
	{
		if (reader.HasAttributes()) {
			Aspose.Cells.Workbook workbook = context.SourceWorkbook;
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301242147)) {
					workbook.Settings.SmartTagOptions.EmbedSmartTags = reader.ReadValueBool(false);
				} else if (name == StringTable.Get(-301314091)) {
					string value = reader.GetValue();
					if (value == StringTable.Get(-301401191)) {
						workbook.Settings.SmartTagOptions.ShowType = Aspose.Cells.Markup.SmartTagShowType.All;
					} else if (value == StringTable.Get(-301365065)) {
						workbook.Settings.SmartTagOptions.ShowType = Aspose.Cells.Markup.SmartTagShowType.None;
					} else if (value == StringTable.Get(-301164366)) {
						workbook.Settings.SmartTagOptions.ShowType = Aspose.Cells.Markup.SmartTagShowType.NoSmartTagIndicator;
					}
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadSmartTagTypes(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement) {
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element) {
				reader.SkipElementContent();
			} else {
				if (reader.GetQualifiedName() == StringTable.Get(-301164396) && reader.HasAttributes()) {
					string namespaceUri = null;
					string typeName = null;
					string url = null;
					while (reader.MoveToNextAttribute()) {
						string name = reader.GetQualifiedName();
						if (name == StringTable.Get(-301164295)) {
							namespaceUri = reader.ReadValueString();
						} else if (name == StringTable.Get(-301357850)) {
							typeName = reader.ReadValueString();
						} else if (name == StringTable.Get(-301260900)) {
							url = reader.ReadValueString();
						}
					}
					reader.ResetToRoot();
					// A smart tag type is registered only when both the namespace and the name
					// were present; the url may still be null.
					if (namespaceUri != null && typeName != null) {
						context.SourceWorkbook.Worksheets.GetSmartTagTypes().Add(namespaceUri, typeName, url);
					}
				}
				reader.SkipElementContent();
			}
		}
		// SkipNode moves past the end element that stopped the loop, leaving the reader on the
		// container's next sibling for the caller's loop.
		reader.SkipNode();
	}

	[BoolFlag(true)]
	private void ReadCalculationProperties(XmlTokenReader reader)
	{
		Aspose.Cells.FormulaSettings formulaSettings = context.SourceWorkbook.InternalSettings.FormulaSettingsInternal;
		formulaSettings.SetFullCalcOnLoad(false);
		if (reader.HasAttributes()) {
			_ = context.SourceWorkbook.Worksheets;
			// Any exception raised while reading an attribute ends the loop and is discarded.
			// Settings assigned before it are kept, later attributes are not read, and ResetToRoot
			// still runs.
			try {
				while (reader.MoveToNextAttribute()) {
					if (reader.GetQualifiedName() == StringTable.Get(-301166408)) {
						formulaSettings.CalculationMode = EnumStringConverter.ParseCalcMode(reader.GetValue());
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166464)) {
						// Stored inverted: an attribute value of true gives PrecisionAsDisplayed
						// false, and an unreadable value (default false) gives true.
						formulaSettings.PrecisionAsDisplayed = !reader.ReadValueBool(false);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166376)) {
						formulaSettings.CalculateOnSave = reader.ReadValueBool(false);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166423)) {
						formulaSettings.SetFullCalcOnLoad(reader.ReadValueBool(false));
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166436)) {
						formulaSettings.ForceFullCalculation = reader.ReadValueBool(false);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166385)) {
						formulaSettings.EnableIterativeCalculation = reader.ReadValueBool(false);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166535)) {
						// Defaults apply when a value cannot be read: 100 iterations and a maximum
						// change of 0.01.
						formulaSettings.MaxIteration = reader.ReadValueInt(100);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166546)) {
						formulaSettings.MaxChange = reader.ReadValueDouble(0.01);
					} else if (reader.GetQualifiedName() == StringTable.Get(-301166573)) {
						// R1C1 mode is on only when the value equals one specific string; any
						// other value turns it off.
						formulaSettings.SetR1C1Mode(reader.ValueEquals(StringTable.Get(-301166579)));
					} else if (reader.GetQualifiedName() == StringTable.Get(-301165747)) {
						formulaSettings.CalculationId = reader.ReadValueString();
					}
				}
			} catch {
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// Each hash field (password, algorithm, hash, salt, spin count) is matched by either of two
	/// attribute names. Whichever name matched also sets IsRevisionProtection, so the last such
	/// attribute on the element decides it. For example, a salt from the first name followed by a
	/// spin count from the second leaves it true.
	/// </summary>
	private void ReadWorkbookProtection(XmlTokenReader reader)
	{
		if (reader.HasAttributes()) {
			HeaderFooter2 protection = context.SourceWorkbook.Worksheets.GetProtection();
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301166262) || name == StringTable.Get(-301164877)) {
					// The legacy password is set only when IsNil reports true after the value is
					// read.
					int password = reader.ReadValueInt(0, 4);
					if (reader.IsNil()) {
						protection.GetPasswordHash().SetLegacyPassword(password);
					}
					protection.IsRevisionProtection = reader.GetQualifiedName() == StringTable.Get(-301164877);
				} else if (name == StringTable.Get(-301164969)) {
					protection.LockStructure = reader.ReadValueBool(false);
				} else if (name == StringTable.Get(-301164613)) {
					protection.LockWindows = reader.ReadValueBool(false);
				} else if (name == StringTable.Get(-301164901) || name == StringTable.Get(-301164921)) {
					protection.GetPasswordHash().AlgorithmName = reader.ReadValueString();
					protection.IsRevisionProtection = reader.GetQualifiedName() == StringTable.Get(-301164921);
				} else if (name == StringTable.Get(-301164830) || name == StringTable.Get(-301164854)) {
					protection.GetPasswordHash().HashValue = reader.GetValueBytes();
					protection.IsRevisionProtection = reader.GetQualifiedName() == StringTable.Get(-301164854);
				} else if (name == StringTable.Get(-301165007) || name == StringTable.Get(-301165031)) {
					protection.GetPasswordHash().SaltValue = reader.GetValueBytes();
					protection.IsRevisionProtection = reader.GetQualifiedName() == StringTable.Get(-301165031);
				} else if (name == StringTable.Get(-301165056) || name == StringTable.Get(-301191578)) {
					// A spin count that cannot be read falls back to 1000000.
					protection.GetPasswordHash().SpinCount = reader.ReadValueInt(1000000);
					protection.IsRevisionProtection = reader.GetQualifiedName() == StringTable.Get(-301191578);
				} else if (name == StringTable.Get(-301164631)) {
					protection.LockRevision = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	internal void ReadExternalLinks(XmlTokenReader reader)
	{
		CheckRootElement(reader);
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301165382)) {
				ReadExternalReferences(reader);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	[BoolFlag(true)]
	private void ReadWriteProtection(XmlTokenReader reader)
	{
		Aspose.Cells.WriteProtection protection = context.SourceWorkbook.Settings.WriteProtection;
		if (reader.HasAttributes()) {
			while (reader.MoveToNextAttribute()) {
				string name = reader.GetQualifiedName();
				if (name == StringTable.Get(-301163749)) {
					protection.RecommendReadOnly = reader.ReadValueBool(false);
				} else if (name == StringTable.Get(-301163775)) {
					protection.SetPasswordHash((ushort)reader.ReadValueInt(0, 4));
				} else if (name == StringTable.Get(-301117290)) {
					protection.userName = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163665)) {
					protection.GetPasswordHashInfo().AlgorithmName = reader.ReadValueString();
				} else if (name == StringTable.Get(-301163693)) {
					protection.GetPasswordHashInfo().HashValue = reader.GetValueBytes();
				} else if (name == StringTable.Get(-301426967)) {
					protection.GetPasswordHashInfo().SaltValue = reader.GetValueBytes();
				} else if (name == StringTable.Get(-301427195)) {
					protection.GetPasswordHashInfo().SpinCount = reader.ReadValueInt(100000);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadFileVersion(XmlTokenReader reader)
	{
		if (reader.HasAttributes()) {
			StringSet version = new StringSet(false);
			while (reader.MoveToNextAttribute()) {
				if (reader.GetQualifiedName() == StringTable.Get(-301166292)) {
					version.FirstValue = reader.ReadValueString();
				} else if (reader.GetQualifiedName() == StringTable.Get(-301166306)) {
					version.SecondValue = reader.ReadValueString();
				} else if (reader.GetQualifiedName() == StringTable.Get(-301166323)) {
					version.ThirdValue = reader.ReadValueString();
				} else if (reader.GetQualifiedName() == StringTable.Get(-301166222)) {
					version.FourthValue = reader.ReadValueString();
				} else if (reader.GetQualifiedName() == StringTable.Get(-301121688)) {
					version.FifthValue = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
			context.SourceWorkbook.Settings.SetFileVersion(version);
		}
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadExternalReferences(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement() || context.GetRecordMap() == null) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301165407)) {
				ExternalReference reference = new ExternalReference();
				// A reference is kept only when its relationship id is in the record map. Its
				// SourcePath is then taken from the record's resolved path and the reference is
				// appended to context.Objects. Unknown ids add nothing.
				string relationshipId = reader.GetAttributeValue(StringTable.Get(-301379500), null);
				System.Collections.Hashtable recordMap = context.GetRecordMap();
				if (recordMap.ContainsKey(relationshipId)) {
					FilePathInfo info = (FilePathInfo)recordMap[relationshipId];
					reference.SourcePath = info.resolvedPath;
					context.Objects.Add(reference);
				}
				reader.SkipElementContent();
			} else {
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Reads a pivot-cache list. It uses the same node-type loop and closing SkipNode as
	/// ReadSmartTagTypes, so non-element nodes and other elements are skipped and only cache
	/// entries reach ReadPivotCache.
	/// </summary>
	private void ReadPivotCaches(XmlTokenReader reader, string uri)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		Aspose.Cells.Pivot.PivotCacheCollection caches = context.SourceWorkbook.Worksheets.PivotCaches;
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement) {
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element) {
				reader.SkipElementContent();
			} else if (reader.GetQualifiedName() == StringTable.Get(-301079751)) {
				ReadPivotCache(reader, uri, caches);
			} else {
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	private void ReadPivotCache(XmlTokenReader reader, string uri, Aspose.Cells.Pivot.PivotCacheCollection caches)
	{
		// The cache is added to the collection before its id is read. uri records which extension,
		// if any, the entry came from.
		Aspose.Cells.Pivot.PivotCache cache = new PivotCacheData(caches);
		cache.ExtensionUri = uri;
		caches.AddInternal(cache);
		PivotCacheBuilder builder = new PivotCacheBuilder(cache);
		cache.CacheId = reader.GetAttributeInt(StringTable.Get(-301115231), null, 0);
		// MaxCacheId tracks the highest id seen: caches with ids 3, 7 and 5 leave it at 7. A
		// missing id reads as 0.
		if (cache.CacheId > caches.MaxCacheId) {
			caches.MaxCacheId = cache.CacheId;
		}
		string relationshipId = reader.GetAttributeValue(StringTable.Get(-301379500), null);
		// The relationship id is kept on a PivotCacheBuilder queued in context.Records. Nothing in
		// this method resolves the id into cache data.
		builder.RangeName = relationshipId;
		context.Records.Add(builder);
		reader.SkipElementContent();
	}

	private void ReadAlternateContent(XmlTokenReader reader)
	{
		// Steps into the alternate-content wrapper without first checking for an empty element.
		// Only children with the first listed name are read; any other branch is skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301139639)) {
				// Re-enters ReadWorkbook with isRoot false, so the child's elements are dispatched
				// exactly like top-level workbook children.
				ReadWorkbook(reader, false);
			} else {
				reader.SkipElementContent();
			}
		}
	}

	private void ReadSourceUrl(XmlTokenReader reader)
	{
		// Stores the url attribute, or null when it is absent.
		context.SourceWorkbook.Worksheets.SetSourceUrl(reader.GetAttributeValue(StringTable.Get(-301260900), null));
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadWorkbookProperties(XmlTokenReader reader)
	{
		if (reader.HasAttributes()) {
			DocumentProperties2 properties = context.SourceWorkbook.Internal.DocumentProperties;
			while (reader.MoveToNextAttribute()) {
				if (reader.GetQualifiedName() == StringTable.Get(-301121688)) {
					context.SourceWorkbook.Worksheets.SetCodeName(reader.ReadValueString());
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164681)) {
					properties.DefaultThemeVersion = reader.ReadValueString();
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164597)) {
					context.SourceWorkbook.Settings.RemovePersonalInformation = reader.ReadValueBool(false);
				} else if (reader.GetQualifiedName() == StringTable.Get(-301165770)) {
					// Starts from All, so any value other than the two recognised strings selects
					// All.
					Aspose.Cells.ShapeDisplayType displayType = Aspose.Cells.ShapeDisplayType.All;
					if (reader.ValueEquals(StringTable.Get(-301365065))) {
						displayType = Aspose.Cells.ShapeDisplayType.None;
					} else if (reader.ValueEquals(StringTable.Get(-301165788))) {
						displayType = Aspose.Cells.ShapeDisplayType.Placeholders;
					}
					context.SourceWorkbook.Settings.ShapeDisplayType = displayType;
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164737)) {
					context.SourceWorkbook.Settings.HidePivotFieldList = reader.ReadValueBool(true);
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164762)) {
					context.SourceWorkbook.Worksheets.IsRefreshAllConnections = reader.ReadValueBool(true);
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164546)) {
					context.SourceWorkbook.Settings.UpdateLinksType = EnumStringConverter.ParseUpdateLinksType(reader.GetValue());
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164798)) {
					properties.FilterPrivacy = reader.ReadValueBool(false);
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164659)) {
					context.SourceWorkbook.Settings.Date1904 = reader.ReadValueBool(false);
				} else if (reader.GetQualifiedName() == StringTable.Get(-301164707)) {
					context.SourceWorkbook.Settings.AutoCompressPictures = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadBookViews(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		string name;
		WorksheetViewSettings view;
		int index;
		System.Collections.Generic.List<WorksheetViewSettings> views = context.SourceWorkbook.Settings.WindowSettings;
		reader.Read();
		index = -1;
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() == StringTable.Get(-301166505)) {
				index++;
				if (index >= views.Count) {
					view = new WorksheetViewSettings();
					views.Add(view);
				} else {
					view = views[index];
				}
				if (reader.HasAttributes()) {
					while (reader.MoveToNextAttribute()) {
						name = reader.GetQualifiedName();
						if (name == StringTable.Get(-301166165)) {
							int left = reader.ReadValueInt(-1);
							// A left value that is negative or unreadable (read as -1) keeps the
							// entry's current Left.
							if (left > -1) {
								view.Left = left;
							}
						} else if (name == StringTable.Get(-301166000)) {
							view.IsHidden = reader.ReadValueBool(false);
						} else if (name == StringTable.Get(-301166524)) {
							view.Top = reader.ReadValueInt(0);
						} else if (name == StringTable.Get(-301333567)) {
							view.Visibility = EnumStringConverter.ParseVisibility(reader.GetValue());
						} else if (name == StringTable.Get(-301165908)) {
							// Fractional values are truncated toward zero by the int cast: 12.7
							// becomes 12, and -3.9 becomes -3.
							view.Spacing = (int)reader.ReadValueDouble(0d);
						} else if (name == StringTable.Get(-301165922)) {
							view.Padding = (int)reader.ReadValueDouble(0d);
						} else if (name == StringTable.Get(-301165598)) {
							view.ShowHeaders = reader.ReadValueBool(false);
						} else if (name == StringTable.Get(-301165617)) {
							view.ShowFormulas = reader.ReadValueBool(false);
						} else if (name == StringTable.Get(-301165815)) {
							view.ShowGridlines = reader.ReadValueBool(false);
						} else if (name == StringTable.Get(-301165727)) {
							view.ZoomScale = reader.ReadValueInt(100);
						} else if (name == StringTable.Get(-301165826)) {
							view.ColumnWidth = (int)reader.ReadValueDouble(0d);
						} else if (name == StringTable.Get(-301165944)) {
							view.RowHeight = (int)reader.ReadValueDouble(0d);
						}
					}
					reader.ResetToRoot();
				}
			}
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Creates the workbook's worksheets from the sheet list. Each entry is registered with the
	/// context by position, sheet id and relationship id. The highest tab id is kept, and the sheet
	/// index map is sized to the final count.
	/// </summary>
	private void ReadSheets(XmlTokenReader reader)
	{
		Aspose.Cells.Worksheet sheet;
		Aspose.Cells.WorksheetCollection worksheets = context.SourceWorkbook.Worksheets;
		if (reader.IsEmptyElement()) {
			reader.SkipElementContent();
			return;
		}
		System.Collections.Hashtable usedNames = new System.Collections.Hashtable();
		int maxTabId = 0;
		WorkbookInvoker.RunScript(context.SourceWorkbook);
		int index = 0;
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader)) {
			// index counts every matching entry that has attributes, including entries of other
			// types that are not added. The position passed to AddWorksheet therefore matches the
			// entry's place in the document, not the worksheet collection.
			if (reader.GetQualifiedName() == StringTable.Get(-301226494) && reader.HasAttributes()) {
				string sheetName = null;
				string sheetId = null;
				string relationshipId = null;
				string sheetType = null;
				string state = null;
				while (reader.MoveToNextAttribute()) {
					if (reader.GetQualifiedName() == StringTable.Get(-301357850)) {
						sheetName = reader.ReadValueString();
					} else if (reader.GetQualifiedName() == StringTable.Get(-301130338)) {
						sheetId = reader.ReadValueString();
					} else if (reader.GetQualifiedName() == StringTable.Get(-301379500)) {
						relationshipId = reader.ReadValueString();
					} else if (reader.GetQualifiedName() == StringTable.Get(-301357884)) {
						sheetType = reader.GetValue();
					} else if (reader.GetQualifiedName() == StringTable.Get(-301123118)) {
						state = reader.ReadValueString();
					}
				}
				// Only entries with no type, or with one specific type, become worksheets. Other
				// entries still advance index but create nothing.
				if (sheetType == null || sheetType == StringTable.Get(-301122735)) {
					sheet = worksheets[worksheets.Add()];
					// The first occurrence of a name is applied. A later entry with the same name
					// keeps whatever default name Add gave it. The Hashtable comparison is
					// case-sensitive, so names differing only in case are both applied.
					if (!string.IsNullOrEmpty(sheetName) && usedNames[sheetName] == null) {
						sheet.SetNameInternal(sheetName);
						usedNames[sheetName] = sheetName;
					}
					sheet.Extension = new SheetExtension();
					if (!string.IsNullOrEmpty(sheetId)) {
						// TabId is parsed only when a sheet id is present. maxTabId then follows
						// the largest TabId, so ids 1, 4 and 2 give a MaxTabId of 4.
						sheet.TabId = EnumStringConverter.ParseInt(sheetId);
					}
					if (sheet.TabId > maxTabId) {
						maxTabId = sheet.TabId;
					}
					if (state != null) {
						// Two state strings map to two different visibility calls; any other state
						// leaves the new sheet visible as created.
						if (state == StringTable.Get(-301208464)) {
							sheet.SetVisibility(false, false);
						} else if (state == StringTable.Get(-301123101)) {
							sheet.SetVisibility(false, true);
						}
					}
					context.AddWorksheet(sheet, index, sheetId, relationshipId);
				}
				reader.ResetToRoot();
				index++;
			}
			reader.SkipElementContent();
		}
		context.SourceWorkbook.Worksheets.MaxTabId = maxTabId;
		// The index map is resized once after all sheets are added, so it covers exactly the
		// sheets loaded here.
		context.SourceWorkbook.Worksheets.GetIndexMap().Resize(context.SourceWorkbook.Worksheets.GetSheetCount());
		if (context.drawingWriter != null) {
			context.drawingWriter = null;
		}
	}

	private void ReadDefinedNames(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement() || (context.DataFilter & Aspose.Cells.LoadDataFilterOptions.DefinedNames) == 0) {
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// Any pending drawing writer is flushed before names are read, while ReadSheets clears
		// that reference after the sheets are read.
		if (context.drawingWriter != null) {
			context.drawingWriter.Flush();
		}
		string name;
		Aspose.Cells.Name definedName;
		Aspose.Cells.WorksheetCollection worksheets = context.SourceWorkbook.Worksheets;
		while (DocumentHelpers.AdvanceToStart(reader)) {
			if (reader.GetQualifiedName() != StringTable.Get(-301130433)) {
				reader.SkipElementContent();
			} else {
				int sheetIndex = -1;
				int nameIndex;
				string formula;
				System.Text.StringBuilder message;
				bool hidden = false;
				name = null;
				formula = null;
				string description = null;
				string help = null;
				string comment = null;
				if (reader.HasAttributes()) {
					while (reader.MoveToNextAttribute()) {
						if (reader.GetQualifiedName() == StringTable.Get(-301357850)) {
							name = reader.ReadValueString();
						} else if (reader.GetQualifiedName() == StringTable.Get(-301115427)) {
							sheetIndex = reader.ReadValueInt(-1);
						} else if (reader.GetQualifiedName() == StringTable.Get(-301208464)) {
							hidden = reader.ReadValueBool(false);
						} else if (reader.GetQualifiedName() == StringTable.Get(-301165431)) {
							description = reader.ReadValueString();
						} else if (reader.GetQualifiedName() == StringTable.Get(-301165325)) {
							help = reader.ReadValueString();
						} else if (reader.GetQualifiedName() == StringTable.Get(-301122550)) {
							comment = reader.ReadValueString();
						}
					}
					reader.ResetToRoot();
				}
				// The element text is the formula. A defined name without a name attribute or
				// without text makes the load fail with an IO error.
				formula = reader.ReadElementText();
				if (name != null && formula != null) {
					string upperName = name.ToUpper();
					// The built-in prefix test uses the upper-cased name, so it ignores case. When
					// it matches, the first six characters are removed from the original name.
					bool isBuiltIn = upperName.StartsWith(StringTable.Get(-301191602));
					if (isBuiltIn) {
						name = name.Substring(6);
					}
					// Names longer than 255 characters are cut to their first 255.
					if (name.Length > 255) {
						name = name.Substring(0, 255);
					}
					Aspose.Cells.Worksheet sheet;
					if (sheetIndex != -1) {
						// The local sheet index from the file is mapped through the context to the
						// sheet's actual position in the collection.
						sheet = context.GetWorksheet(sheetIndex);
						if (sheet != null) {
							sheetIndex = sheet.Index;
						} else {
							// A sheet-scoped name whose local sheet index does not map to a loaded
							// worksheet is dropped, and the following names are still read.
							continue;
						}
					}
					nameIndex = -1;
					bool updateName;
					// Duplicate detection runs only when a warning callback is set and is not a
					// ThrowingWarningCallback. An existing name with the same text and scope is
					// then reused and a warning with the upper-cased name and formula is sent.
					// Otherwise a new entry is requested from AddName.
					if (worksheets.GetWorkbook().Settings.WarningCallback != null && !(worksheets.GetWorkbook().Settings.WarningCallback is ThrowingWarningCallback)) {
						nameIndex = worksheets.NameCollection.FindName(name, sheetIndex, false);
						if (nameIndex != -1) {
							message = new System.Text.StringBuilder(StringTable.Get(-301381615));
							message.Append(upperName);
							message.Append(StringTable.Get(-301191239)).Append(formula);
							Aspose.Cells.WarningInfo warning = new Aspose.Cells.WarningInfo(Aspose.Cells.ExceptionType.DefinedName, message.ToString());
							worksheets.GetWorkbook().Settings.WarningCallback.Warning(warning);
						}
					}
					if (nameIndex == -1) {
						nameIndex = worksheets.NameCollection.AddName(sheetIndex, name);
					}
					definedName = worksheets.NameCollection[nameIndex];
					definedName.Comment = comment;
					updateName = true;
					// Built-in names are always re-pointed. A non-built-in name whose source
					// format is 0 and which already has a definition keeps that definition, hidden
					// flag, description and help topic; only its comment is replaced.
					if (isBuiltIn) {
						definedName.SetBuiltInName(name);
					} else if (definedName.GetSourceFormat() == 0 && !string.IsNullOrEmpty(definedName.RefersToInternal)) {
						updateName = false;
					}
					if (updateName) {
						// A fixed prefix is prepended to the raw formula text before it is stored
						// as the name's definition.
						definedName.RefersToInternal = StringTable.Get(-301352423) + formula;
						definedName.SetHidden(hidden);
						definedName.Description = description;
						definedName.HelpTopic = help;
					}
				} else {
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.Get(-301153019));
				}
			}
		}
	}

	private void CheckRootElement(XmlTokenReader reader)
	{
		reader.SetTextMode(ReaderFlag.None);
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.Get(-301353559)) {
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.Get(-301153019));
		}
	}
}
