/*
 * Loads and saves the document-level parts of a Visio diagram. Reading goes through a token sheet
 * from GetSheet, and writing goes through an output list from GetList. Execute checks the root
 * element and then runs the base reading, during which OnLoad takes the root attributes and
 * OnFinish walks the child elements. OnFinish looks each element name up in a lazily built
 * 24-entry table and dispatches it to a Read method. Most Read methods create an item keyed from
 * the target collection, fill it with a serializer's Execute and then add it. Validate writes root
 * attributes in WriteHeader and the sections in WriteFooter, each through the matching
 * serializer's Validate. mapperFactory is shared state: it is null until OnLoad or WriteHeader
 * sets it, and the style sheet, master, page and text-field serializers receive it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.Vba;

internal sealed class VisioDocumentLoader : DocumentProcessorBase
{
	/// <summary>
	/// Target of all reads and source of all writes.
	/// </summary>
	private Diagram diagram;
	/// <summary>
	/// Handed to every nested serializer so they share the same reading or writing context.
	/// </summary>
	private DisposableBase2 parameters;
	/// <summary>
	/// Chosen from the diagram version by CreateMapperFactory.
	/// </summary>
	private MapperXMLFactory mapperFactory;
	private LoadOptions loadOptions;

	public VisioDocumentLoader(Diagram diagram, DisposableBase2 parameters, LoadOptions loadOptions)
		: base(diagram.adjz(), parameters)
	{
		// A null argument becomes default options, so the filter checks in OnFinish never
		// dereference a null loadOptions.
		this.loadOptions = (loadOptions == null ? new LoadOptions() : loadOptions);
		this.diagram = diagram;
		this.parameters = parameters;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// The reader is reset to an empty name before the first call to eyo.
		reader.ooh(string.Empty);
		// A filter of exactly DocumentProperties skips this full pass, leaving only the
		// document-properties pass below. Any other filter value dispatches every known element,
		// with VBA and solution XML gated by their own flags.
		if (loadOptions.LoadFilter.LoadDataFilterOptions != Aspose.Diagram.LoadDataFilterOptions.DocumentProperties)
		{
			while (GetSheet().eyo(reader))
			{
				string text = reader.ooh();
				if (text != null)
				{
					// The table is built once and cached in a static field, so later loads reuse
					// it. The keys are compared with the dictionary's default ordinal string
					// comparison.
					if (LookupTables.acam == null)
					{
						Dictionary<string, int> table = new Dictionary<string, int>(24);
						table.Add(StringTable.GetString2(-231436958), 0);
						table.Add(StringTable.GetString2(-231436983), 1);
						table.Add(StringTable.GetString2(-231423624), 2);
						table.Add(StringTable.GetString2(-231436974), 3);
						table.Add(StringTable.GetString2(-231437023), 4);
						table.Add(StringTable.GetString2(-231437005), 5);
						table.Add(StringTable.GetString2(-231437025), 6);
						table.Add(StringTable.GetString2(-231436820), 7);
						table.Add(StringTable.GetString2(-231414784), 8);
						table.Add(StringTable.GetString2(-231434739), 9);
						table.Add(StringTable.GetString2(-231436807), 10);
						table.Add(StringTable.GetString2(-231436849), 11);
						table.Add(StringTable.GetString2(-231436836), 12);
						table.Add(StringTable.GetString2(-231436884), 13);
						table.Add(StringTable.GetString2(-231436868), 14);
						table.Add(StringTable.GetString2(-231436913), 15);
						table.Add(StringTable.GetString2(-231436901), 16);
						table.Add(StringTable.GetString2(-231435902), 17);
						table.Add(StringTable.GetString2(-231434261), 18);
						table.Add(StringTable.GetString2(-231434466), 19);
						table.Add(StringTable.GetString2(-231434559), 20);
						table.Add(StringTable.GetString2(-231436163), 21);
						table.Add(StringTable.GetString2(-231436173), 22);
						table.Add(StringTable.GetString2(-231436180), 23);
						LookupTables.acam = table;
					}
					int index;
					// Element names not in the table are ignored.
					if (LookupTables.acam.TryGetValue(text, out index))
					{
						switch (index)
						{
						case 0:
							ReadDocumentSettings();
							break;
						case 1:
							ReadDocumentProps();
							break;
						case 2:
							ReadColorEntry();
							break;
						case 3:
							ReadFont();
							break;
						case 4:
							ReadStyleSheets();
							break;
						case 5:
							ReadMasters();
							break;
						case 6:
							ReadMaster();
							break;
						case 7:
							ReadMasterShortcut();
							break;
						case 8:
							ReadHeaderFooter();
							break;
						case 9:
						{
							// Each page gets a key from the pages collection, is filled by
							// PageWriter3 using the current mapperFactory, and is added only after
							// it has been fully read.
							Aspose.Diagram.Page item = new Aspose.Diagram.Page(diagram.Pages.aeoy());
							new PageWriter3(diagram, item, GetSheet(), mapperFactory).Execute();
							diagram.Pages.Add(item);
							break;
						}
						case 10:
							ReadWindowSize();
							break;
						case 11:
							ReadWindow();
							break;
						case 12:
							ReadSolutionXmlPlaceholder();
							break;
						case 13:
							ReadEventItem();
							break;
						case 14:
							ReadDataConnectionNextId();
							break;
						case 15:
							// The VBA part is skipped unless the VBA flag is set in the filter.
							// Solution XML works the same way with its own flag.
							if ((loadOptions.LoadFilter.LoadDataFilterOptions & Aspose.Diagram.LoadDataFilterOptions.VBA) == 0)
							{
								break;
							}
							ReadVbaProject();
							break;
						case 16:
							ReadEmailRouting();
							break;
						case 17:
							if ((loadOptions.LoadFilter.LoadDataFilterOptions & Aspose.Diagram.LoadDataFilterOptions.SolutionXML) == 0)
							{
								break;
							}
							ReadSolutionXml();
							break;
						case 18:
							ReadDataConnections();
							break;
						case 19:
							ReadDataConnection();
							break;
						case 20:
							ReadDataRecordSet();
							break;
						case 21:
							ReadRibbonX();
							break;
						case 22:
							ReadUserCustomUI();
							break;
						case 23:
							ReadValidation();
							break;
						}
					}
				}
			}
		}
		// Only elements with the document-properties name are handled in this pass. When the
		// filter is exactly DocumentProperties, this is the only pass, so nothing else in the
		// document is loaded.
		if ((loadOptions.LoadFilter.LoadDataFilterOptions & Aspose.Diagram.LoadDataFilterOptions.DocumentProperties) != 0)
		{
			while (GetSheet().eyo(reader))
			{
				string a;
				if ((a = reader.ooh()) != null && a == StringTable.GetString2(-231436983))
				{
					ReadDocumentProps();
				}
			}
		}
	}

	public override void Execute()
	{
		try
		{
			TokenReader reader = new TokenReader();
			reader.ooh(string.Empty);
			// Fails if the sheet has no first element or if that element's name is not the
			// expected root name. The error message is formatted with the expected name.
			if (!GetSheet().eyo(reader) || reader.ooh() != StringTable.GetString2(-231421833))
			{
				DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231437214), new string[]
				{
					StringTable.GetString2(-231421833)
				}));
			}
			base.Execute();
		}
		finally
		{
			// The sheet is disposed whether the root check or the base reading succeeds or throws.
			GetSheet().Dispose();
		}
	}

	protected override void WriteFooter()
	{
		// Sections are written in this fixed order. WriteDocumentSettings writes the document
		// properties and WriteStyleDefaults writes the document settings, matching the read table,
		// where the same element names map to ReadDocumentProps and ReadDocumentSettings.
		WriteDocumentSettings(StringTable.GetString2(-231436983));
		WriteStyleDefaults(StringTable.GetString2(-231436958));
		WriteColors(StringTable.GetString2(-231423671));
		WriteFonts(StringTable.GetString2(-231437198));
		WriteStyleSheets(StringTable.GetString2(-231437023));
		WriteCaches(StringTable.GetString2(-231437005));
		WriteMasters(StringTable.GetString2(-231437246));
		WriteTextFields(StringTable.GetString2(-231414784));
		WriteWindows(StringTable.GetString2(-231436807));
		WriteEventItems(StringTable.GetString2(-231436836));
		WriteHeaderFooter(StringTable.GetString2(-231436868));
		WriteVbaProject(StringTable.GetString2(-231436913));
		WriteEmailRouting(StringTable.GetString2(-231436901));
		WriteSolutionXmls(StringTable.GetString2(-231435902));
		WriteDataConnections(StringTable.GetString2(-231434261));
		WriteDataRecordSets(StringTable.GetString2(-231434611));
		WriteRibbonX(StringTable.GetString2(-231436163));
		WriteUserCustomUI(StringTable.GetString2(-231436173));
		WriteValidation(StringTable.GetString2(-231436180));
	}

	public override void Validate()
	{
		try
		{
			// Opens the output, then a root element named from the context. When the context flag
			// is set, only the empty root is written.
			GetList().snv();
			GetList().snv(GetContext().wom());
			if (!GetContext().__na9ad7503c5e09269c9b033da())
			{
				WriteHeader();
				WriteFooter();
			}
			GetList().snw();
		}
		finally
		{
			// The output list is disposed even when writing throws.
			GetList().Dispose();
		}
	}

	protected override void OnLoad()
	{
		// Each attribute is read with the current value as its default, so a missing attribute
		// leaves the diagram's value unchanged.
		diagram.Start = GetSheet().eyo(StringTable.GetString2(-231437232), diagram.Start);
		diagram.Key = GetSheet().eyo(StringTable.GetString2(-231437276), diagram.Key);
		diagram.Metric = GetSheet().eyo(StringTable.GetString2(-231437250), diagram.Metric);
		diagram.Buildnum = GetSheet().eyo(StringTable.GetString2(-231437261), diagram.Buildnum);
		diagram.adjn(GetSheet().eyo(StringTable.GetString2(-231420461), diagram.adju()));
		diagram.Version = GetSheet().eyo(StringTable.GetString2(-231437310), diagram.Version);
		// The factory is chosen right after Version is read, so it is set before any child element
		// that needs it.
		mapperFactory = CreateMapperFactory(diagram.Version);
		diagram.DocLangID = GetSheet().eyo(StringTable.GetString2(-231437296), diagram.DocLangID);
		// The language ID is narrowed to short before the culture lookup.
		diagram.DocumentProps.Language = LocaleMap.CultureNameFromLcid((short)diagram.DocLangID);
	}

	protected override void OnInitialize()
	{
		// Registers, for each element name, one or two MethodInvoker entries that name methods of
		// this loader by string.
		GetProperties().Register(StringTable.GetString2(-231436983), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437088)),
			new MethodInvoker(this, StringTable.GetString2(-231437115))
		});
		GetProperties().Register(StringTable.GetString2(-231436958), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437142)),
			new MethodInvoker(this, StringTable.GetString2(-231437171))
		});
		GetProperties().Register(StringTable.GetString2(-231423671), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437168)),
			new MethodInvoker(this, StringTable.GetString2(-231437471))
		});
		GetProperties().Register(StringTable.GetString2(-231423624), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437454))
		});
		GetProperties().Register(StringTable.GetString2(-231437198), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437473)),
			new MethodInvoker(this, StringTable.GetString2(-231437525))
		});
		GetProperties().Register(StringTable.GetString2(-231436974), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437513))
		});
		GetProperties().Register(StringTable.GetString2(-231437023), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437566)),
			new MethodInvoker(this, StringTable.GetString2(-231437336))
		});
		GetProperties().Register(StringTable.GetString2(-231437005), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437322)),
			new MethodInvoker(this, StringTable.GetString2(-231437346))
		});
		GetProperties().Register(StringTable.GetString2(-231437246), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437402)),
			new MethodInvoker(this, StringTable.GetString2(-231437392))
		});
		GetProperties().Register(StringTable.GetString2(-231437025), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437438))
		});
		GetProperties().Register(StringTable.GetString2(-231436820), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437421))
		});
		GetProperties().Register(StringTable.GetString2(-231414784), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437708)),
			new MethodInvoker(this, StringTable.GetString2(-231437756))
		});
		GetProperties().Register(StringTable.GetString2(-231436807), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437740)),
			new MethodInvoker(this, StringTable.GetString2(-231437786))
		});
		GetProperties().Register(StringTable.GetString2(-231436849), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437776))
		});
		GetProperties().Register(StringTable.GetString2(-231436836), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437823)),
			new MethodInvoker(this, StringTable.GetString2(-231437587))
		});
		GetProperties().Register(StringTable.GetString2(-231436884), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437575))
		});
		GetProperties().Register(StringTable.GetString2(-231436868), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437627)),
			new MethodInvoker(this, StringTable.GetString2(-231437652))
		});
		GetProperties().Register(StringTable.GetString2(-231436913), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437637)),
			new MethodInvoker(this, StringTable.GetString2(-231437693))
		});
		GetProperties().Register(StringTable.GetString2(-231436901), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437973)),
			new MethodInvoker(this, StringTable.GetString2(-231438002))
		});
		GetProperties().Register(StringTable.GetString2(-231435902), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437999)),
			new MethodInvoker(this, StringTable.GetString2(-231438017))
		});
		GetProperties().Register(StringTable.GetString2(-231434261), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231434673)),
			new MethodInvoker(this, StringTable.GetString2(-231438075))
		});
		GetProperties().Register(StringTable.GetString2(-231434466), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231434351))
		});
		GetProperties().Register(StringTable.GetString2(-231434611), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231435332)),
			new MethodInvoker(this, StringTable.GetString2(-231437841))
		});
		GetProperties().Register(StringTable.GetString2(-231434559), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231435316))
		});
		GetProperties().Register(StringTable.GetString2(-231436163), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437840)),
			new MethodInvoker(this, StringTable.GetString2(-231437886))
		});
		GetProperties().Register(StringTable.GetString2(-231436173), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437908)),
			new MethodInvoker(this, StringTable.GetString2(-231437893))
		});
		GetProperties().Register(StringTable.GetString2(-231436180), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231437950)),
			new MethodInvoker(this, StringTable.GetString2(-231438225))
		});
	}

	protected override void WriteHeader()
	{
		GetList().snw(StringTable.GetString2(-231437232), diagram.Start);
		GetList().snw(StringTable.GetString2(-231437250), diagram.Metric);
		GetList().snw(StringTable.GetString2(-231437261), diagram.Buildnum);
		GetList().snw(StringTable.GetString2(-231437310), diagram.Version);
		// Besides the diagram's own values, the header writes three attributes whose values are
		// fixed strings.
		GetList().snw(StringTable.GetString2(-231438220), StringTable.GetString2(-231438268));
		// Recomputes the factory from the current Version, so saving does not depend on a previous
		// load.
		mapperFactory = CreateMapperFactory(diagram.Version);
		// A language set on the document properties overrides DocLangID unless it is null or equal
		// to one fixed string. The result is then written at 595.
		if (diagram.DocumentProps.Language != null && diagram.DocumentProps.Language != StringTable.GetString2(-231438245))
		{
			diagram.DocLangID = LocaleMap.LcidFromCultureName(diagram.DocumentProps.Language);
		}
		GetList().snw(StringTable.GetString2(-231437296), diagram.DocLangID);
		GetList().snw(StringTable.GetString2(-231420461), diagram.adju());
		GetList().snw(StringTable.GetString2(-231438289), StringTable.GetString2(-231438274));
		GetList().snw(StringTable.GetString2(-231438106), StringTable.GetString2(-231438090));
	}

	private MapperXMLFactory CreateMapperFactory(string A_0)
	{
		// A missing or empty version defaults to the XML mapper factory.
		if (A_0 == null || A_0.Length == 0)
		{
			return new XmlMapperFactory();
		}
		int num = 0;
		MapperXMLFactory result = null;
		try
		{
			// The version number comes from the first two characters, or from the only character.
			// For example, "14.0" becomes "14" and then 14, while "9.0" becomes "9.", which
			// int.Parse rejects. A version like that ends in the error at 641.
			num = ((A_0.Length == 1) ? int.Parse(A_0) : int.Parse(A_0.Substring(0, 2)));
			// Versions below 11 are rejected except 5 and 6, which fall to the default case. In
			// practice this means the strings "5" and "6", since "6.0" fails to parse.
			if (num < 11 && num != 6 && num != 5)
			{
				DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231421548)));
			}
			switch (num)
			{
			case 11:
				// Version 11 picks its factory from diagram.adke().
				if (diagram.adke())
				{
					result = new XmlMapperFactory();
				}
				else
				{
					result = new MapperXMLFactory();
				}
				break;
			case 12:
				result = new DefaultMapperXMLFactory();
				break;
			case 14:
				result = new XmlMapperFactory();
				break;
			default:
				result = new XmlMapperFactory();
				break;
			}
		}
		catch (Exception)
		{
			// Every exception from the try block is replaced by this error, including the
			// unsupported-version error thrown at 614, so callers only ever see this one message.
			DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231421850)));
		}
		return result;
	}

	public void ReadDocumentProps()
	{
		new DocumentPropertiesReader(diagram.DocumentProps, parameters).Execute();
	}

	public void ReadDocumentSettings()
	{
		new DocumentSettingsSerializer(diagram.DocumentSettings, parameters).Execute();
	}

	public void ReadStyleDefaults()
	{
	}

	public void ReadColorEntry()
	{
		// The entry's key comes from the colors collection, the serializer fills it, and only then
		// is it added.
		ColorEntry colorEntry = new ColorEntry(diagram.Colors.acyt());
		new ColorEntryNode(colorEntry, parameters).Execute();
		diagram.Colors.Add(colorEntry);
	}

	public void ReadFonts()
	{
	}

	public void ReadFont()
	{
		Aspose.Diagram.Font font = new Aspose.Diagram.Font(diagram.Fonts.adth());
		new FontSerializer(font, parameters).Execute();
		diagram.Fonts.Add(font);
	}

	public void ReadStyleSheets()
	{
		new StyleSheetReader2(diagram.StyleSheets, diagram, parameters, mapperFactory).Execute();
		// afww runs on the style sheets collection only after all sheets have been read.
		diagram.StyleSheets.afww();
	}

	public void ReadMasters()
	{
		new DiagramDocumentReader(diagram, parameters).Execute();
	}

	public void ReadTextFields()
	{
	}

	public void ReadMaster()
	{
		// adjp is called before the master is read. Writing calls it after each master instead.
		diagram.adjp();
		Master master = new Master(diagram.Masters.aeiv());
		new MasterSerializer2(diagram, master, parameters, mapperFactory).Execute();
		diagram.Masters.Add(master);
	}

	public void ReadMasterShortcut()
	{
		// The shortcut takes its key from the masters collection but is stored in MasterShortcuts.
		MasterShortcut masterShortcut = new MasterShortcut(diagram.Masters.aeiv());
		new MasterShortcutSerializer(masterShortcut, parameters).Execute();
		diagram.Masters.MasterShortcuts.Add(masterShortcut);
	}

	public void ReadHeaderFooter()
	{
		diagram.adjp();
		new PageExportTask(diagram, parameters, mapperFactory).Execute();
	}

	public void ReadWindowSize()
	{
		diagram.adjp();
		// Client width and height are attributes of this element. The current values are the
		// defaults when an attribute is missing.
		diagram.Windows.ClientWidth = GetSheet().eyo(StringTable.GetString2(-231438155), diagram.Windows.ClientWidth);
		diagram.Windows.ClientHeight = GetSheet().eyo(StringTable.GetString2(-231438201), diagram.Windows.ClientHeight);
	}

	public void ReadWindow()
	{
		Aspose.Diagram.Window window = new Aspose.Diagram.Window(diagram.Windows.agio());
		new WindowSettingsSerializer(diagram, window, parameters).Execute();
		diagram.Windows.Add(window);
	}

	public void ReadSolutionXmlPlaceholder()
	{
	}

	public void ReadEventItem()
	{
		EventItem eventItem = new EventItem(diagram.EventItems.adrg());
		new EventItemBinder(eventItem, parameters).Execute();
		diagram.EventItems.Add(eventItem);
	}

	public void ReadDataConnectionNextId()
	{
		new cix(diagram.HeaderFooter, parameters).Execute();
	}

	public void ReadVbaProject()
	{
		// The raw VBA bytes are kept in VbProjectData and also parsed as a compound document into
		// a VbaProject, so bytes that cannot be parsed make this method throw.
		diagram.VbProjectData = GetSheet().eyy();
		Stream stm = new MemoryStream(diagram.VbProjectData);
		CompoundDocument document = new CompoundDocument(stm);
		diagram.adjj = new VbaProject(diagram, document.GetRootStorage(), (string)null);
	}

	public void ReadEmailRouting()
	{
		diagram.EmailRoutingData = GetSheet().eyy();
	}

	public void ReadSolutionXml()
	{
		// A missing name attribute gives an empty name.
		string xmlname = GetSheet().eyo(StringTable.GetString2(-231419173), string.Empty);
		string solutionXMLValue = GetSheet().eyq(StringTable.GetString2(-231435902));
		SolutionXML item = new SolutionXML(xmlname, solutionXMLValue);
		diagram.SolutionXMLs.Add(item);
	}

	public void ReadDataConnections()
	{
		// Only NextID is read here. The connections themselves arrive as separate elements through
		// ReadDataConnection.
		diagram.DataConnections.NextID = GetSheet().eyo(StringTable.GetString2(-231434630), diagram.DataConnections.NextID);
	}

	public void ReadDataConnection()
	{
		DataConnection dataConnection = new DataConnection(diagram.DataConnections.adgl());
		new DataConnectionSettings(dataConnection, parameters).Execute();
		diagram.DataConnections.Add(dataConnection);
	}

	public void ReadDataRecordSets()
	{
		diagram.DataRecordSets.NextId = GetSheet().eyo(StringTable.GetString2(-231434630), diagram.DataRecordSets.NextId);
		diagram.DataRecordSets.ActiveRecordsetId = GetSheet().eyo(StringTable.GetString2(-231435308), diagram.DataRecordSets.ActiveRecordsetId);
	}

	public void ReadDataRecordSet()
	{
		// The record set is created from the collection's Node rather than from a generated key.
		DataRecordSet dataRecordSet = new DataRecordSet(diagram.DataRecordSets.Node);
		new DataRecordSetInitializer(dataRecordSet, parameters).Execute();
		diagram.DataRecordSets.Add(dataRecordSet);
	}

	public void ReadRibbonX()
	{
		// The content of the named element is stored directly on the diagram. ReadUserCustomUI
		// works the same way.
		diagram.RibbonX = GetSheet().eyt(StringTable.GetString2(-231436163));
	}

	public void ReadUserCustomUI()
	{
		diagram.UserCustomUI = GetSheet().eyt(StringTable.GetString2(-231436173));
	}

	public void ReadValidation()
	{
		new ValidationSerializer(diagram.Validation, parameters).Execute();
	}

	public void WriteDocumentSettings(string A_0)
	{
		new DocumentPropertiesReader(diagram.DocumentProps, parameters).Validate();
	}

	public void WriteStyleDefaults(string A_0)
	{
		new DocumentSettingsSerializer(diagram.DocumentSettings, parameters).Validate();
	}

	public void WriteColors(string A_0)
	{
		// Collections still in their default state produce no element at all. The same test guards
		// fonts, style sheets, masters, windows, event items, data connections and record sets.
		if (!diagram.Colors.IsDefault)
		{
			GetList().snv(A_0);
			WriteColorEntries();
			GetList().snw();
		}
	}

	public void WriteColorEntries()
	{
		foreach (ColorEntry current in diagram.Colors)
		{
			new ColorEntryNode(current, parameters).Validate();
		}
	}

	public void WriteFonts(string A_0)
	{
		if (!diagram.Fonts.IsDefault)
		{
			// Uses a fixed element name instead of A_0. WriteFooter passes the same name, so the
			// output is identical.
			GetList().snv(StringTable.GetString2(-231437198));
			WriteFontEntries();
			GetList().snw();
		}
	}

	public void WriteFontEntries()
	{
		foreach (Aspose.Diagram.Font current in diagram.Fonts)
		{
			new FontSerializer(current, parameters).Validate();
		}
	}

	public void WriteStyleSheets(string A_0)
	{
		if (!diagram.StyleSheets.IsDefault)
		{
			GetList().snv(A_0);
			WriteStyleSheetEntries();
			GetList().snw();
		}
	}

	public void WriteStyleSheetEntries()
	{
		foreach (StyleSheet current in diagram.StyleSheets)
		{
			new StyleSheetMapper(current, diagram, parameters, mapperFactory).Validate();
		}
	}

	public void WriteCaches(string A_0)
	{
		new DiagramDocumentReader(diagram, parameters).Validate();
	}

	public void WriteMasters(string A_0)
	{
		// The shared element is written if either masters or shortcuts are not in their default
		// state. Masters are written before shortcuts.
		if (!diagram.Masters.IsDefault || !diagram.Masters.MasterShortcuts.IsDefault)
		{
			GetList().snv(A_0);
			WriteMasterEntries();
			WriteMasterShortcuts();
			GetList().snw();
		}
	}

	public void WriteMasterEntries()
	{
		foreach (Master current in diagram.Masters)
		{
			new MasterSerializer2(diagram, current, parameters, mapperFactory).Validate();
			diagram.adjp();
		}
	}

	public void WriteMasterShortcuts()
	{
		foreach (MasterShortcut current in diagram.Masters.MasterShortcuts)
		{
			new MasterShortcutSerializer(current, parameters).Validate();
		}
	}

	public void WriteTextFields(string A_0)
	{
		new PageExportTask(diagram, parameters, mapperFactory).Validate();
	}

	public void WriteWindows(string A_0)
	{
		if (!diagram.Windows.IsDefault)
		{
			GetList().snv(A_0);
			// The client size is written as attributes of the container before the individual
			// windows.
			GetList().snw(StringTable.GetString2(-231438155), diagram.Windows.ClientWidth);
			GetList().snw(StringTable.GetString2(-231438201), diagram.Windows.ClientHeight);
			WriteWindowEntries();
			GetList().snw();
		}
	}

	public void WriteWindowEntries()
	{
		foreach (Aspose.Diagram.Window window in diagram.Windows)
		{
			// adjp runs before each window is written.
			diagram.adjp();
			new WindowSettingsSerializer(diagram, window, parameters).Validate();
		}
	}

	public void WriteEventItems(string A_0)
	{
		if (!diagram.EventItems.IsDefault)
		{
			GetList().snv(A_0);
			WriteEventItemEntries();
			GetList().snw();
		}
	}

	public void WriteEventItemEntries()
	{
		foreach (EventItem current in diagram.EventItems)
		{
			new EventItemBinder(current, parameters).Validate();
		}
	}

	public void WriteHeaderFooter(string A_0)
	{
		new cix(diagram.HeaderFooter, parameters).Validate();
	}

	public void WriteVbaProject(string A_0)
	{
		VbaProject vbaProject = diagram.adjj;
		// No element is written when there is no project or when it exports no stream.
		if (vbaProject == null)
		{
			return;
		}
		Stream stream = vbaProject.ExportProjectStream(null);
		if (stream == null)
		{
			return;
		}
		byte[] array = DataConversionHelper.ReadAllBytes(stream);
		// The exported bytes are written as the element's binary content.
		GetList().snv(A_0, array);
	}

	public void WriteEmailRouting(string A_0)
	{
		byte[] emailRoutingData = diagram.EmailRoutingData;
		if (emailRoutingData != null)
		{
			GetList().snv(A_0);
			// The byte count is written as an attribute ahead of the raw data.
			GetList().snw(StringTable.GetString2(-231422334), emailRoutingData.Length);
			GetList().snv(emailRoutingData);
			GetList().snw();
		}
	}

	public void WriteSolutionXmls(string A_0)
	{
		// One element per solution XML, with no container. An empty collection writes nothing.
		foreach (SolutionXML current in diagram.SolutionXMLs)
		{
			GetList().snv(A_0);
			GetList().snw(StringTable.GetString2(-231419173), current.Name);
			GetList().snx(current.XmlValue);
			GetList().snw();
		}
	}

	public void WriteDataConnections(string A_0)
	{
		if (!diagram.DataConnections.IsDefault)
		{
			// WriteMode.Always is passed for the container, which WriteDataRecordSets does as
			// well.
			GetList().snv(A_0, WriteMode.Always);
			GetList().snw(StringTable.GetString2(-231434630), diagram.DataConnections.NextID);
			WriteDataConnectionEntries();
			GetList().snw();
		}
	}

	public void WriteDataConnectionEntries()
	{
		foreach (DataConnection current in diagram.DataConnections)
		{
			new DataConnectionSettings(current, parameters).Validate();
		}
	}

	public void WriteDataRecordSets(string A_0)
	{
		if (!diagram.DataRecordSets.IsDefault)
		{
			GetList().snv(A_0, WriteMode.Always);
			// Record sets and data connections share the same attribute name for their next ID.
			GetList().snw(StringTable.GetString2(-231434630), diagram.DataRecordSets.NextId);
			GetList().snw(StringTable.GetString2(-231435308), diagram.DataRecordSets.ActiveRecordsetId);
			WriteDataRecordSetEntries();
			GetList().snw();
		}
	}

	public void WriteDataRecordSetEntries()
	{
		foreach (DataRecordSet current in diagram.DataRecordSets)
		{
			new DataRecordSetInitializer(current, parameters).Validate();
		}
	}

	public void WriteRibbonX(string A_0)
	{
		// RibbonX is always passed with WriteMode.Always, as is UserCustomUI.
		GetList().snw(A_0, diagram.RibbonX, WriteMode.Always);
	}

	public void WriteUserCustomUI(string A_0)
	{
		GetList().snw(A_0, diagram.UserCustomUI, WriteMode.Always);
	}

	public void WriteValidation(string A_0)
	{
		new ValidationSerializer(diagram.Validation, parameters).Validate();
	}
}
