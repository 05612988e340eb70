/*
 * Builds a package's relationship and content-type lists from a DocumentSession. The constructor
 * stores its settings and runs Initialize. Initialize numbers the worksheet items, gives each a
 * resource id, appends fixed and option-dependent resources, and then fills fileEntries with
 * default entries keyed by extension and override entries keyed by part name. Resource ids are
 * numbered by position in resourceEntries, so the order of AddResource calls fixes every id.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class ManifestBuilder
{
	internal DocumentSession model;

	internal PrefixCodeTable modelHelper;

	internal ArrayList entries;

	internal WorkbookTableBuilder resolver;

	internal ArrayList resourceEntries;

	internal Hashtable extraMap;

	/// <summary>
	/// Starts as an empty table, while extraMap can stay null. AddExtensionDefaults checks both for
	/// null before reading their values, which must be strings.
	/// </summary>
	internal Hashtable aliasMap = new Hashtable();

	internal int imageCount;

	internal bool isCompact = true;

	internal ClientSettings target;

	private DataType dataType;

	internal ArrayList extensionList = new ArrayList();

	internal ArrayList fileEntries = new ArrayList();

	internal string fileSuffix = StringTable2.fmp(1901567735);

	private bool addOverrides = true;

	/// <summary>
	/// The fields must be assigned before Initialize, which reads model, isCompact and dataType
	/// while building the lists.
	/// </summary>
	internal ManifestBuilder(DocumentSession session, ClientSettings settings, bool compact, DataType type)
	{
		model = session;
		target = settings;
		isCompact = compact;
		dataType = type;
		Initialize();
	}

	/// <summary>
	/// Only items whose Visibility is Worksheet get a ColumnBuilder and a resource, and both
	/// counters advance only for those. For items ordered worksheet, chart, worksheet, the two
	/// sheets become numbers 1 and 2.
	/// </summary>
	private void AddWorksheets()
	{
		int sheetIndex = 1;
		int sheetNumber = 1;
		for (int i = 0; i < model.GetItems().Count; i++)
		{
			Worksheet2 sheet = model.GetItems()[i];
			if (sheet.Visibility() == EntryKind.Worksheet)
			{
				ColumnBuilder builder = new ColumnBuilder(this, sheet, sheetIndex, sheetNumber);
				entries.Add(builder);
				string str = string.Concat(StringTable2.fmp(1901556871), NumberFormatter.eex(sheetNumber), fileSuffix);
				builder.prefix = AddResource(StringTable2.fmp(1901556924), str);
				sheetIndex++;
				sheetNumber++;
			}
		}
	}

	/// <summary>
	/// Order matters: resourceEntries must exist before AddWorksheets because AddResource numbers
	/// from its Count. The worksheet resources take the first ids. AddOptionResources inspects the
	/// resources already added, and AddOverrides walks entries built by AddWorksheets.
	/// </summary>
	private void Initialize()
	{
		modelHelper = new PrefixCodeTable(model);
		resolver = WorkbookTableBuilder.Build(this);
		model.GetItems().ngo();
		entries = new ArrayList();
		resourceEntries = new ArrayList();
		AddWorksheets();
		AddResource(StringTable2.fmp(1901556752), StringTable2.fmp(1901556675) + fileSuffix);
		AddResource(StringTable2.fmp(1901556686), StringTable2.fmp(1901556646) + fileSuffix);
		AddResource(StringTable2.fmp(1901556570), StringTable2.fmp(1901556490));
		AddOptionResources();
		if (addOverrides)
		{
			AddOverrides();
		}
		model.GetDataSource();
	}

	/// <summary>
	/// Deduplicates on the exact extension string with case-sensitive ==. The first content type
	/// registered for an extension wins, and later calls are ignored.
	/// </summary>
	private void AddDefaultEntry(string extension, string contentType)
	{
		if (HasDefaultEntry(extension))
		{
			return;
		}
		ParseOptions options = new ParseOptions();
		options.isEnabled = true;
		options.label = extension;
		options.pattern = contentType;
		fileEntries.Add(options);
	}

	private bool HasDefaultEntry(string extension)
	{
		for (int i = 0; i < fileEntries.Count; i++)
		{
			ParseOptions options = (ParseOptions)fileEntries[i];
			if (options.label == extension)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Override entries are not deduplicated and are marked with isEnabled false and a part name in
	/// format. Default entries use isEnabled true and an extension in label.
	/// </summary>
	internal void AddEntry(string partName, string contentType)
	{
		ParseOptions options = new ParseOptions();
		options.isEnabled = false;
		options.format = partName;
		options.pattern = contentType;
		fileEntries.Add(options);
	}

	/// <summary>
	/// Returns early only when all three sources are empty. Otherwise it merges extensionList with
	/// the values of both maps and registers a default entry for each path's extension.
	/// </summary>
	private void AddExtensionDefaults()
	{
		if (aliasMap == null || aliasMap.Count == 0)
		{
			if (extraMap == null || extraMap.Count == 0)
			{
				if (extensionList.Count == 0)
				{
					return;
				}
			}
		}
		ArrayList arrayList = new ArrayList();
		arrayList.AddRange(extensionList);
		if (aliasMap != null)
		{
			arrayList.AddRange(aliasMap.Values);
		}
		if (extraMap != null)
		{
			arrayList.AddRange(extraMap.Values);
		}
		for (int i = 0; i < arrayList.Count; i++)
		{
			string item = (string)arrayList[i];
			AddExtensionEntries(item);
		}
	}

	/// <summary>
	/// Path.GetExtension includes the dot, so a length below 2 means there is no usable extension;
	/// the dot is then stripped. Only five exact, case-sensitive extensions produce an entry, and
	/// three of them form the content type as a shared prefix plus the extension.
	/// </summary>
	internal void AddExtensionEntries(string path)
	{
		string extension = Path.GetExtension(path);
		if (extension.Length < 2)
		{
			return;
		}
		extension = extension.Substring(1);
		string str = null;
		if (extension == StringTable2.fmp(1901556515))
		{
			str = StringTable2.fmp(1901556524) + extension;
		}
		else if (extension == StringTable2.fmp(1901556443))
		{
			str = StringTable2.fmp(1901556524) + extension;
		}
		else if (extension == StringTable2.fmp(1901556421))
		{
			str = StringTable2.fmp(1901556431);
		}
		else if (extension == StringTable2.fmp(1901556449))
		{
			str = StringTable2.fmp(1901556459);
		}
		else if (extension == StringTable2.fmp(1901556381))
		{
			str = StringTable2.fmp(1901556524) + extension;
		}
		if (str != null)
		{
			AddDefaultEntry(extension, str);
		}
	}

	/// <summary>
	/// Default entries come first, then the fixed overrides. The main part's content type is picked
	/// from four by isCompact and dataType. In compact mode only MacroTemplate is singled out, and
	/// otherwise only Template is.
	/// </summary>
	private void AddOverrides()
	{
		AddDefaultEntry(StringTable2.fmp(1901556359), StringTable2.fmp(1901556400));
		AddDefaultEntry(StringTable2.fmp(1901549168), StringTable2.fmp(1901556337));
		AddExtensionDefaults();
		AddEntry(StringTable2.fmp(1901556327), StringTable2.fmp(1901556224));
		AddEntry(StringTable2.fmp(1901556190), StringTable2.fmp(1901556213));
		if (isCompact)
		{
			if (dataType == DataType.MacroTemplate)
			{
				AddEntry(StringTable2.fmp(1901556128), StringTable2.fmp(1901556057));
			}
			else
			{
				AddEntry(StringTable2.fmp(1901556128), StringTable2.fmp(1901555991));
			}
		}
		else if (dataType == DataType.Template)
		{
			AddEntry(StringTable2.fmp(1901556128), StringTable2.fmp(1901555920));
		}
		else
		{
			AddEntry(StringTable2.fmp(1901556128), StringTable2.fmp(1901555844));
		}
		AddEntry(StringTable2.fmp(1901555831), StringTable2.fmp(1901555823));
		ColumnBuilder builder;
		int index;
		// Each builder adds a part named from its length number, with the worksheet or chart
		// content type, and a further part when it has a non-empty caption.
		for (index = 0; index < entries.Count; index++)
		{
			builder = (ColumnBuilder)entries[index];
			if (builder.table.Visibility() == EntryKind.Worksheet)
			{
				string str = StringTable2.fmp(1901559771) + NumberFormatter.eex(builder.length) + StringTable2.fmp(1901567735);
				AddEntry(str, StringTable2.fmp(1901559796));
			}
			else if (builder.table.Visibility() == EntryKind.Chart)
			{
				string str1 = StringTable2.fmp(1901559716) + NumberFormatter.eex(builder.length) + StringTable2.fmp(1901567735);
				AddEntry(str1, StringTable2.fmp(1901559616));
			}
			if (builder.caption != null && builder.caption.Length > 0)
			{
				AddEntry(StringTable2.fmp(1901559603) + builder.caption, StringTable2.fmp(1901559612));
			}
		}
		// Image parts are numbered 1 through imageCount inclusive, so an imageCount of 0 adds
		// none.
		for (index = 1; index <= imageCount; index++)
		{
			string str2 = StringTable2.fmp(1901559533) + NumberFormatter.eex(index) + StringTable2.fmp(1901567735);
			AddEntry(str2, StringTable2.fmp(1901559426));
		}
		AddEntry(StringTable2.fmp(1901559370), StringTable2.fmp(1901559398));
		AddEntry(StringTable2.fmp(1901559258), StringTable2.fmp(1901559285));
		if (HasDataEntries())
		{
			AddEntry(StringTable2.fmp(1901559220), StringTable2.fmp(1901559121));
		}
		AddOptionOverrides();
	}

	/// <summary>
	/// Adds three resources of the same type when the session has options or when a resource whose
	/// Version equals that type string already exists. They take the next consecutive ids.
	/// </summary>
	private void AddOptionResources()
	{
		bool flag = HasAlias(resourceEntries, StringTable2.fmp(1901559067));
		if ((model.GetOptions() != null && model.GetOptions().Count > 0) || flag)
		{
			AddResource(StringTable2.fmp(1901559067), StringTable2.fmp(1901558991));
			AddResource(StringTable2.fmp(1901559067), StringTable2.fmp(1901559018));
			AddResource(StringTable2.fmp(1901559067), StringTable2.fmp(1901558921));
		}
	}

	/// <summary>
	/// Uses the same condition as AddOptionResources, which runs earlier. If that method added
	/// resources, this one adds the three matching overrides.
	/// </summary>
	private void AddOptionOverrides()
	{
		bool flag = HasAlias(resourceEntries, StringTable2.fmp(1901559067));
		if ((model.GetOptions() != null && model.GetOptions().Count > 0) || flag)
		{
			AddEntry(StringTable2.fmp(1901558948), StringTable2.fmp(1901558852));
			AddEntry(StringTable2.fmp(1901558832), StringTable2.fmp(1901558852));
			AddEntry(StringTable2.fmp(1901558736), StringTable2.fmp(1901558852));
		}
	}

	internal bool HasDataEntries()
	{
		if (model.GetItems().ngv().GetCount() <= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Every item in list must be a ResourcePath, since the cast throws otherwise. An empty or null
	/// list returns false without iterating.
	/// </summary>
	internal bool HasAlias(ArrayList list, string version)
	{
		if (list == null || list.Count == 0)
		{
			return false;
		}
		IEnumerator enumerator = list.GetEnumerator();
		while (enumerator.MoveNext())
		{
			ResourcePath current = (ResourcePath)enumerator.Current;
			if (current.Version.Equals(version))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ids are a fixed prefix plus Count + 1, so they are 1-based and follow insertion order. With
	/// three worksheets, the sheets get 1 to 3 and the next resource gets 4. The id is returned so
	/// callers can reference the entry.
	/// </summary>
	private string AddResource(string type, string targetPath)
	{
		string str = string.Concat(StringTable2.fmp(1901558768), resourceEntries.Count + 1);
		ResourcePath resourcePath = new ResourcePath(str, type, targetPath, null);
		resourceEntries.Add(resourcePath);
		return str;
	}
}
