/*
 * Fills a Diagram from a package of named parts. A constructor first seeds default colors and the
 * version string. Execute then opens parts by name through OpenStream or OpenIndexedStream and
 * hands each non-empty one to a reader, in a fixed order into the same diagram. The LoadOptions
 * filter decides how much runs: document properties only, fonts only, or the full set with
 * optional VBA and solution XML. The second constructor keeps an output stream and a format for
 * Validate instead of a package reader.
 */
using System;

using System.Collections;
using System.IO;
using Aspose.Diagram;

internal sealed class DiagramLoader4 : Operation
{
	private Diagram diagram;
	private PackageReader packageReader;
	private Stream outputStream;
	private SaveFileFormat fileFormat;
	private LoadOptions loadOptions;

	/// <summary>
	/// Null options become defaults, so Execute can read the filter without checks; colors are
	/// seeded only when the diagram has none, so an existing palette is kept.
	/// </summary>
	public DiagramLoader4(Diagram drawingElement, PackageReader visioData, LoadOptions loadOptions)
	{
		if (loadOptions == null)
		{
			this.loadOptions = new LoadOptions();
		}
		else
		{
			this.loadOptions = loadOptions;
		}
		this.diagram = drawingElement;
		
		if (diagram.Colors.Count == 0)
		{
			DiagramTemplate.AddColorEntries(diagram.Colors);
		}
		diagram.Version = StringTable.GetString2(-231436194);
		this.packageReader = visioData;
		// The thumbnail is read here, so the preview picture is set whatever the filter later
		// allows.
		diagram.DocumentProps.PreviewPicture = packageReader.GetThumbnailBytes();

	}

	/// <summary>
	/// This constructor sets no package reader; it only prepares the stream and format that
	/// Validate uses.
	/// </summary>
	public DiagramLoader4(
		Diagram drawingElement,
		Stream visioStream,
		SaveFileFormat fileFormat)
	{
		this.loadOptions = new LoadOptions();

		this.diagram = drawingElement;
		this.fileFormat = fileFormat;
		this.outputStream = visioStream;
		
		if (diagram.Colors.Count == 0)
		{
			DiagramTemplate.AddColorEntries(diagram.Colors);
		}
		diagram.Version = StringTable.GetString2(-231436194);
	}

	public override void Execute()
	{
		// Each of the three property parts is optional: OpenStream returns null for a missing or
		// empty part, and that part is skipped.
		if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.DocumentProperties) != 0)
		{
			TokenStreamReader summaryInfo = OpenStream(StringTable.GetString2(-231436046));
			if (summaryInfo != null)
			{
				new DocumentPropertiesSync(diagram.DocumentProps, summaryInfo).Run();
			}
			TokenStreamReader visioDocumentInfo = OpenStream(StringTable.GetString2(-231436069));
			if (visioDocumentInfo != null)
			{
				new DocumentPropertiesSync(diagram.DocumentProps, visioDocumentInfo).Run();
			}
			TokenStreamReader userDefinedCellsInfo = OpenStream(StringTable.GetString2(-231436125));
			if (userDefinedCellsInfo != null)
			{
				DocumentPropsLoader propsLoader = new DocumentPropsLoader(diagram, userDefinedCellsInfo);
				propsLoader.Run();
			}
		}

		// Anything beyond document properties alone reads the fonts part first; if that part is
		// missing or empty, Execute returns and nothing after it runs.
		if (loadOptions.LoadFilter.LoadDataFilterOptions != LoadDataFilterOptions.DocumentProperties)
		{
			// Example: Font combined with other flags, but not equal to All, loads only fonts;
			// All, or any mix without Font, takes the full branch below.
			if (loadOptions.LoadFilter.LoadDataFilterOptions != LoadDataFilterOptions.All && (loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.Font) != 0)
			{
				TokenStreamReader fontsInfo = OpenStream(StringTable.GetString2(-231436154));
				if (fontsInfo == null)
				{
					return;
				}
				new DiagramContentReader(diagram, fontsInfo).Run();
			}
			else
			{
				TokenStreamReader fontsInfo = OpenStream(StringTable.GetString2(-231436154));

				if (fontsInfo == null)
				{
					return;
				}
				new DiagramContentReader(diagram, fontsInfo).Run();

				// String dictionaries, masters and pages load in this order into the same diagram;
				// VBA and solution XML load only when their filter flags are set.
				LoadStringData();              // Dictionary Data
				LoadMasters();               // Masters
				LoadPages(loadOptions);               // Pages Data
																		
				if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.VBA) != 0)
				{
					LoadVbaData();    // VBA data
				}
				LoadValidation();          // ValidatedData
				LoadRibbonX();          // RibbonXData

				LoadStylesPart();

				LoadDataRecordSets();       // DataRecordSets
				if ((loadOptions.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.SolutionXML) != 0)
				{
					LoadSolutionXmls();    // Solution XML
				}

				// Window and font-face parts are read last and, like the others, are skipped when
				// absent or empty.
				TokenStreamReader windowInfo = OpenStream(StringTable.GetString2(-231436440));

				if (windowInfo != null)
				{
					new DiagramConverter2(diagram, windowInfo).Run();
				}
				TokenStreamReader fontFaceInfo = OpenStream(StringTable.GetString2(-231436430));

				if (fontFaceInfo != null)
				{
					new aha(diagram, fontFaceInfo).Run();
				}
			}
		}
	}

	/// <summary>
	/// The VBA steps are independent: a named value gives the project file name, and the signature
	/// and project-data parts are each read whenever present.
	/// </summary>
	private void LoadVbaData()
	{
		string cfilename = packageReader.GetNamedValue(StringTable.GetString2(-231436154), StringTable.GetString2(-231436453));
		if (cfilename != null)
		{
			Aspose.Diagram.Vba.VbaProject project = new Aspose.Diagram.Vba.VbaProject(diagram, (PackageFolder)null, cfilename);
			diagram.adjj = project;
			Stream cstream = packageReader.GetPartStream(StringTable.GetString2(-231436525));
			if (cstream != null)
			{
				diagram.VbProjectData = DataConversionHelper.ReadAllBytes(cstream);
			}
		}

		Stream dataStream = packageReader.GetPartStream(StringTable.GetString2(-231436297));
		if (dataStream != null)
		{
			diagram.VbaProject.SetSignature(DataConversionHelper.ReadAllBytes(dataStream));
		}

		Stream dataStream2 = packageReader.GetPartStream(StringTable.GetString2(-231436372));
		if (dataStream2 != null)
		{
			diagram.VbaProject.ProjectData = DataConversionHelper.ReadAllBytes(dataStream2);
		}
	}

	public void LoadDataPart()
	{
		OpenStream(StringTable.GetString2(-231436410));
	}

	public void LoadStylesPart()
	{
		TokenStreamReader updatesInfo = OpenStream(StringTable.GetString2(-231436697));

		if (updatesInfo != null)
		{
			new DataConnectionsHandler(diagram, updatesInfo).Run();
		}
	}

	/// <summary>
	/// DataRecordSets
	/// </summary>
	public void LoadDataRecordSets()
	{
		// The main part is read first; afterwards each record set's own indexed part, if present,
		// supplies its ADOData as text.
		TokenStreamReader dataRecordSetInfo = OpenStream(StringTable.GetString2(-231436410));

		if (dataRecordSetInfo != null)
		{
			DataRecordSets dataRecordSets = diagram.DataRecordSets;
			new DataRecordSetProcessor(diagram, dataRecordSets, dataRecordSetInfo).Run();

			// load ADOData
			TokenStreamReader adoDataInfo;
			foreach (DataRecordSet dataRecordSet in dataRecordSets)
			{
				adoDataInfo = OpenIndexedStream(StringTable.GetString2(-231436410), dataRecordSet.adhm(), false);
				if (adoDataInfo != null)
				{
					dataRecordSet.ADOData = adoDataInfo.ReadAllText(StringTable.GetString2(-231414481));
				}
			}// end for
		}// end if
	}

	public void LoadSolutionXmls()
	{
		// The list part is read first, then each SolutionXML's indexed part, when present, is
		// passed with it to a further reader.
		TokenStreamReader solutionXMLsInfo = OpenStream(StringTable.GetString2(-231436735));
		if (solutionXMLsInfo != null)
		{
			new mm(diagram, solutionXMLsInfo).Run();

			TokenStreamReader xmlInfo;
			foreach (SolutionXML solutionXML in diagram.SolutionXMLs)
			{
				xmlInfo = OpenIndexedStream(StringTable.GetString2(-231436735), solutionXML.afsh(), false);
				if (xmlInfo != null)
				{
					new cej(diagram, solutionXML, xmlInfo).Run();
				}
			}
		}
	}

	/// <summary>
	/// Loads the validation data
	/// </summary>
	private void LoadValidation()
	{
		// Validation comes from a raw part stream through RecordReader, and the root check with
		// eyo must pass before ValidationSerializer runs.
		Stream xmlInputStream = packageReader.GetPartStream(StringTable.GetString2(-231436738));

		if (xmlInputStream != null)
		{
			// The flag on adjh is set as soon as the part exists, whatever the root check below
			// returns.
			diagram.adjh.acdg = true;

			RecordReader document = new RecordReader(xmlInputStream);

			if (document.eyo(StringTable.GetString2(-231436180)))
			{
				new ValidationSerializer(diagram.Validation, document).Execute();
			}
		}
	}

	/// <summary>
	/// load RibbonXData
	/// </summary>
	private void LoadRibbonX()
	{
		TokenStreamReader customUIInfo = OpenStream(StringTable.GetString2(-231436798));

		if (customUIInfo != null)
		{
			diagram.RibbonX = customUIInfo.ReadAllText(StringTable.GetString2(-231414481));
		}
	}

	/// <summary>
	/// load Pages and Page content
	/// </summary>
	/// <param name="options"> </param>
	private void LoadPages(LoadOptions options)
	{
		diagram.adjp();

		ArrayList pageIDs = new ArrayList();
		int i;

		// if load pages from input option
		bool containsLoadedPage = true;

		// An empty page list means every page that has a content part is loaded.
		if (options != null)
		{
			pageIDs = options.Pages;
		}

		TokenStreamReader pages = OpenStream(StringTable.GetString2(-231436546));
		new PageReader(diagram, pages).Run();

		// containsLoadedPage starts true and keeps its last value from page to page; the inner
		// loop stops at the first matching int. Example: with Pages = {2}, a page whose aeos() is
		// 1 sets the flag false and is skipped, and one returning 2 sets it true and loads.
		foreach (Page page in diagram.Pages)
		{
			// if user only wants specific pages
			if (pageIDs.Count > 0)
			{
				for (i = 0; i < pageIDs.Count; i++)
				{
					if (pageIDs[i] is int)
					{
						int tempPageNum = ((int)pageIDs[i]);

						if (page.aeos() != tempPageNum)
						{
							containsLoadedPage = false;
						}
						else
						{
							containsLoadedPage = true;
							break;
						}
					}
				}
			}// end if

			// Every page's indexed part is opened, but its content is read only when the flag
			// allows; a page without a part keeps only what PageReader gave it.
			TokenStreamReader currPage = OpenIndexedStream(StringTable.GetString2(-231436546), page.aeop(), true);

			if (currPage != null)
			{
				if (containsLoadedPage == true)
				{
					new PageContentReader(diagram, page, currPage).Run();
				}
			}// end if
		}// end for

		// Runs after the content loop and links each page to the page found for its aeom() value.
		SetBackgroundPages();
	}

	/// <summary>
	/// set Background page 
	/// </summary>
	private void SetBackgroundPages()
	{
		foreach (Page page in diagram.Pages)
		{
			// When a back page is found, it is stored as BackPage and marked Background; a lookup
			// that finds nothing leaves BackPage null.
			page.BackPage = diagram.Pages.GetPage(page.aeom());

			if (page.BackPage != null)
			{
				Page bgPage = diagram.Pages.GetPage(page.BackPage.ID);
				if (bgPage != null)
				{
					bgPage.Background = BOOL.True;
				}
			}
		}
		diagram.Pages.aepe();

	}

	//----------------------------------------------------------------
	// Masters
	//----------------------------------------------------------------
	/// <summary>
	/// Loads the Masters and Master content
	/// </summary>
	private void LoadMasters()
	{
		// The master list is read first, then each master's indexed part is read into its Shapes
		// collection, with null passed as the first argument.
		diagram.adjp();
		TokenStreamReader mastersInfo = OpenStream(StringTable.GetString2(-231436605));

		if (mastersInfo != null)
		{
			new MasterLoader(diagram, mastersInfo).Run();

			TokenStreamReader masterInfo;
			foreach (Master aMaster in diagram.Masters)
			{
				masterInfo = OpenIndexedStream(StringTable.GetString2(-231436605), aMaster.aeio(), true);

				if (masterInfo != null)
				{
					new ShapeImporter(null, diagram, aMaster.Shapes, masterInfo).Run();
				}
			}// end for
		}// end if
	}

	// Load DictionaryData
	private void LoadStringData()
	{
		// Resource dictionary 0 is always added first; each non-empty dictionary part then gets
		// its own ThemeModel, named after the part path minus its first character.
		CreateSheet(0);

		foreach (ImagePart aDictionaryStream in packageReader.GetPartsByType(StringTable.GetString2(-231436612)))
		{
			if (aDictionaryStream.hpu().Length > 0)
			{
				ThemeModel aStringData = new ThemeModel(diagram.adkd().gmu());
				aStringData.acji(diagram.adjh.acdf.yff);

				aStringData.exportName = aDictionaryStream.hpr().Substring(1);

				new SectionReader(aStringData, new TokenStreamReader(aDictionaryStream.hpu(), false)).ReadElements();

				diagram.adkd().gmu(aStringData);
			}
		}

		// if no string data stream was loaded
		if (diagram.adkd().Count == 1)
		{
			// A count still at 1 means no part was added after resource 0, so the resource with ID
			// 34 is loaded as well.
			this.CreateSheet(34);
		}
	}

	/// <summary>
	/// Loads the dictionary with the given ID from an embedded resource.
	/// </summary>
	/// <param name="iD"> </param>
	/// <returns> Dictionary data restored </returns>
	internal ThemeModel CreateSheet(int iD)
	{
		// Builds the embedded resource name from the ID, reads it into a new ThemeModel, and
		// registers that model on the diagram before returning it.
		string streamName = ThemeModel.FormatThemeName(iD);

		ThemeModel aDictionaryStream = new ThemeModel(diagram.adkd().gmu());
		SectionReader reader = new SectionReader(aDictionaryStream, new TokenStreamReader(PlatformUtil.OpenEmbeddedResource(streamName), false));
		reader.ReadElements();
		diagram.adkd().gmu(aDictionaryStream);

		return aDictionaryStream;
	}

	// Loads a stream with the given name
	private TokenStreamReader OpenStream(string name)
	{
		Stream stream = packageReader.GetPartStream(name);
		// Zero-length parts are treated like missing ones, so callers only need to test for null.
		if (stream != null && stream.Length > 0)
		{
			return new TokenStreamReader(stream, false);
		}
		return null;
	}

	private TokenStreamReader OpenIndexedStream(string streamName, string indexHibasestName, bool ignoreNotExisted)
	{
		Stream cstream = null;
		// The part path is looked up by base name and index key; the foreign-data table is
		// collected even when the part is missing.
		string name = packageReader.FindPartPath(streamName, indexHibasestName);
		if (name != null)
		{
			cstream = packageReader.GetPartStream(name);
		}
		// get Hashtable info
		System.Collections.Hashtable hashtable = packageReader.CollectForeignData(streamName, indexHibasestName);

		// return null when the stream does not exist
		if (cstream != null && cstream.Length != 0)
		{
			return new TokenStreamReader(cstream, hashtable, ignoreNotExisted);
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Writes through asz.mop, using the stream and format stored by the second constructor.
	/// </summary>
	public override void Validate()
	{
		asz.mop(diagram, outputStream, fileFormat);
	}
}
