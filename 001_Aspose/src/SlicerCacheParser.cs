/*
 * Parses one slicer cache XML part into a new SlicerCache, which is added to the workbook's slicer
 * cache list before parsing starts. Load checks the root element, reads its attributes, then
 * passes each child to a reader method. Every reader method follows one pattern: an empty element
 * is skipped; otherwise Read steps into its children, and a loop runs while
 * DocumentHelpers.AdvanceToStart returns true, handling recognised names and skipping the rest
 * with SkipElementContent. Attribute loops walk MoveToNextAttribute and end with ResetToRoot, so
 * the reader is back on the element before its emptiness is tested.
 */
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Slicers;

internal sealed class SlicerCacheParser
{
	private string partName;

	private WorkbookLoadContext context;

	/// <summary>
	/// The slicer cache list taken from the workbook's worksheets; the parsed cache is added to it.
	/// </summary>
	private SlicerCacheList sheet;

	private SlicerCache cache;

	/// <summary>
	/// Given to the cache before any XML is read, so the name is set even when the part is empty.
	/// </summary>
	private string sCacheName;

	internal SlicerCacheParser(WorkbookLoadContext context, string partName, string sName)
	{
		sCacheName = sName;
		this.context = context;
		this.partName = partName;
		sheet = context.SourceWorkbook.Worksheets.cjfw();
	}

	internal void Load(XmlTokenReader reader)
	{
		// The cache is created and registered before CheckRoot, so it stays in the list even when
		// the root check throws.
		cache = new SlicerCache(sheet);
		cache.chvu = sCacheName;
		sheet.atze(cache);
		CheckRoot(reader);
		// An empty root leaves the cache with only its name.
		if (reader.IsEmptyElement())
		{
			return;
		}
		if (reader.GetQualifiedName() == StringTable.xjd(-301159112) && reader.GetNodeType() == NodeKind2.Element)
		{
			ReadRootAttributes(reader);
		}
		// Steps from the root start tag into its children; the reader is still on the root here
		// because ReadRootAttributes ends with ResetToRoot.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301079723))
			{
				ReadPivotTables(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301356396))
			{
				ReadData(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
			{
				ReadExtensionList(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Each recognised extension goes to ReadExtension; other children are skipped whole.
	/// </summary>
	private void ReadExtensionList(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
			{
				ReadExtension(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadExtension(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301149382))
			{
				// This extension marks the cache through chvz and switches its source kind to
				// Tabular before its attributes are read.
				cache.chvz = true;
				cache.chwc = fwh.Tabular;
				ReadTableSlicerCache(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301149405))
			{
				ReadTableEntries(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301149434))
			{
				ReadPivotTables(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadTableEntries(XmlTokenReader reader)
	{
		// The list is replaced even when the element is empty, so entries from an earlier such
		// element are dropped.
		cache.chvy = new List<ImageCacheEntry>();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301149343))
			{
				ImageCacheEntry item = new ImageCacheEntry();
				// Missing attributes give an Offset of 0 and a null byfl.
				item.Offset = reader.GetAttributeInt(StringTable.xjd(-301096491), null, 0);
				item.byfl = reader.GetAttributeValue(StringTable.xjd(-301108382), (string)null);
				cache.chvy.Add(item);
			}
			// Runs for every child, matched or not, to move past it.
			reader.SkipElementContent();
		}
	}

	private void ReadTableSlicerCache(XmlTokenReader reader)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301261820))
				{
					cache.chwb = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301161829))
				{
					cache.chwa = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301161478))
				{
					string value = reader.GetValue();
					// The value compared here leaves chwe unchanged; the descending value gives
					// Descending and any other value gives Ascending.
					if (value != StringTable.xjd(-301149374))
					{
						cache.chwe = value == StringTable.xjd(-301095755) ? SortOrder.Descending : SortOrder.Ascending;
					}
				}
				else if (text == StringTable.xjd(-301115022))
				{
					// ReadValueBool is given true as its default for both cache-level flags, while
					// the item-level flags in ReadItem use false.
					cache.chwf = reader.ReadValueBool(true);
				}
				else if (text == StringTable.xjd(-301161494))
				{
					// Two recognised values map to None and Natural; any other value gives Last.
					if (reader.ValueEquals(StringTable.xjd(-301365065)))
					{
						cache.chwg = ItemsWithNoDataShowMode.None;
					}
					else if (reader.ValueEquals(StringTable.xjd(-301161512)))
					{
						cache.chwg = ItemsWithNoDataShowMode.Natural;
					}
					else
					{
						cache.chwg = ItemsWithNoDataShowMode.Last;
					}
				}
				else if (text == StringTable.xjd(-301115007))
				{
					cache.chwh = reader.ReadValueBool(true);
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Child content is not parsed; SkipNode moves past the whole element.
		reader.SkipNode();
	}

	private void ReadData(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			// MoveToContent runs before the name check; if both data kinds appear, the later one
			// decides chwc.
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.xjd(-301161907))
			{
				cache.chwc = fwh.Tabular;
				ReadTabularData(reader, cache);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301161537))
			{
				cache.chwc = fwh.Olap;
				ReadOlapData(reader, cache);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadOlapData(XmlTokenReader reader, SlicerCache sc)
	{
		// chwd falls back to 0 without the attribute, and a fresh ElementSet replaces any earlier
		// one even when the element is empty.
		sc.chwd = reader.GetAttributeInt(StringTable.xjd(-301107802), null, 0);
		ElementSet set = new ElementSet();
		sc.chwk = set;
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			if (text == StringTable.xjd(-301161548))
			{
				ReadLevels(reader, set);
			}
			else if (text == StringTable.xjd(-301161561))
			{
				ReadSelections(reader, set);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadLevels(XmlTokenReader reader, ElementSet set)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301118779))
			{
				ReadLevel(reader, set);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Unrecognised or missing values fall back to Natural, as does the natural value itself.
	/// </summary>
	private static SortOrder ParseSortOrder(string value)
	{
		if (value == StringTable.xjd(-301149374))
		{
			return SortOrder.Natural;
		}
		if (value == StringTable.xjd(-301096931))
		{
			return SortOrder.Ascending;
		}
		if (value == StringTable.xjd(-301095755))
		{
			return SortOrder.Descending;
		}
		return SortOrder.Natural;
	}

	/// <summary>
	/// Unrecognised values fall back to None.
	/// </summary>
	private static SlicerCacheCrossFilterType ParseCrossFilter(string value)
	{
		if (value == StringTable.xjd(-301365065))
		{
			return SlicerCacheCrossFilterType.None;
		}
		if (value == StringTable.xjd(-301161530))
		{
			return SlicerCacheCrossFilterType.ShowItemsWithDataAtTop;
		}
		if (value == StringTable.xjd(-301161512))
		{
			return SlicerCacheCrossFilterType.ShowItemsWithNoData;
		}
		return SlicerCacheCrossFilterType.None;
	}

	private void ReadLevel(XmlTokenReader reader, ElementSet set)
	{
		SlicerCacheOptions level = new SlicerCacheOptions();
		// The level is added before its attributes are read, so levels keep document order in
		// blot.
		set.blot.Add(level);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301108382))
				{
					level.Label = reader.GetValue();
				}
				else if (text == StringTable.xjd(-301161578))
				{
					level.Description = reader.GetValue();
				}
				else if (text == StringTable.xjd(-301096491))
				{
					level.aain = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301161478))
				{
					level.aaio = ParseSortOrder(reader.GetValue());
				}
				else if (text == StringTable.xjd(-301161494))
				{
					level.CrossFilter = ParseCrossFilter(reader.GetValue());
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Only the ranges container is read from a level's children; anything else is skipped.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301161695))
			{
				ReadRanges(reader, level);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRanges(XmlTokenReader reader, SlicerCacheOptions level)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301161700))
			{
				ReadRange(reader, level);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRange(XmlTokenReader reader, SlicerCacheOptions level)
	{
		RecordGroup group = new RecordGroup();
		// The group is attached first, then filled by ReadRangeItem.
		level.aais.Add(group);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301453147))
			{
				ReadRangeItem(reader, group);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRangeItem(XmlTokenReader reader, RecordGroup group)
	{
		StringBundle item = new StringBundle();
		group.Entries.Add(item);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301110655))
				{
					item.bupd = reader.GetValue();
				}
				else if (text == StringTable.xjd(-301284523))
				{
					item.bupe = reader.GetValue();
				}
				else if (text == StringTable.xjd(-301285205))
				{
					item.IsQuoted = reader.ReadValueBool(false);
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
			if (reader.GetQualifiedName() == StringTable.xjd(-301225878))
			{
				// A child without the attribute adds a null to bupc.
				item.bupc.Add(reader.GetAttributeValue(StringTable.xjd(-301110655), (string)null));
			}
			reader.SkipElementContent();
		}
	}

	private void ReadSelections(XmlTokenReader reader, ElementSet set)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301161720))
			{
				set.blou.Add(ReadSelection(reader));
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private NameList ReadSelection(XmlTokenReader reader)
	{
		NameList selection = new NameList();
		// Name is null when the attribute is absent; each recognised child appends its attribute
		// value, or null, to Items.
		selection.Name = reader.GetAttributeValue(StringTable.xjd(-301110655), (string)null);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return selection;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301225878))
			{
				string item = reader.GetAttributeValue(StringTable.xjd(-301110655), (string)null);
				selection.Items.Add(item);
			}
			reader.SkipElementContent();
		}
		return selection;
	}

	private void ReadTabularData(XmlTokenReader reader, SlicerCache sc)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301107802))
				{
					sc.chwd = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301161478))
				{
					// Unlike ReadTableSlicerCache, any value other than the descending one sets
					// Ascending here, including the value that method leaves unchanged.
					sc.chwe = reader.ValueEquals(StringTable.xjd(-301095755)) ? SortOrder.Descending : SortOrder.Ascending;
				}
				else if (text == StringTable.xjd(-301115022))
				{
					sc.chwf = reader.ReadValueBool(true);
				}
				else if (text == StringTable.xjd(-301161494))
				{
					if (reader.ValueEquals(StringTable.xjd(-301365065)))
					{
						sc.chwg = ItemsWithNoDataShowMode.None;
					}
					else if (reader.ValueEquals(StringTable.xjd(-301161512)))
					{
						sc.chwg = ItemsWithNoDataShowMode.Natural;
					}
					else
					{
						sc.chwg = ItemsWithNoDataShowMode.Last;
					}
				}
				else if (text == StringTable.xjd(-301115007))
				{
					sc.chwh = reader.ReadValueBool(true);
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
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.xjd(-301119515))
			{
				ReadItems(reader, sc);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
			{
				// Only a non-empty extension list is kept as raw XML; an empty one is skipped.
				if (!reader.IsEmptyElement())
				{
					sc.chwj = reader.ToXmlString();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadItems(XmlTokenReader reader, SlicerCache sc)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.xjd(-301453147))
			{
				ReadItem(reader, sc);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadItem(XmlTokenReader reader, SlicerCache sc)
	{
		// The item is built against the collection and added through chxg before its attributes
		// are read.
		SlicerCacheItem slicerCacheItem = new SlicerCacheItem(sc.SlicerCacheItems);
		sc.SlicerCacheItems.chxg(slicerCacheItem);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301208323))
				{
					slicerCacheItem.chwx = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301457276))
				{
					slicerCacheItem.chwz = reader.ReadValueBool(false);
				}
				else if (text == StringTable.xjd(-301285205))
				{
					slicerCacheItem.chxa = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		// Any children of an item are skipped unread.
		reader.SkipElementContent();
	}

	private void ReadPivotTables(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.xjd(-301161869))
			{
				ReadPivotTable(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadPivotTable(XmlTokenReader reader)
	{
		PivotTableReference reference = new PivotTableReference();
		// References from the top level and from extensions land in the same collection returned
		// by chwu.
		cache.chwu().ajph(reference);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301161886))
				{
					// SheetIndex falls back to 0, and bcuy takes the attribute text as a string.
					reference.SheetIndex = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301357850))
				{
					reference.bcuy = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	private void ReadRootAttributes(XmlTokenReader reader)
	{
		// Load returns before calling this on an empty root, so this branch does not run from
		// Load.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301357850))
				{
					cache.chvw = reader.ReadValueString();
				}
				else if (text == StringTable.xjd(-301124815))
				{
					cache.chvx = reader.ReadValueString();
				}
			}
			// No skip follows, which leaves the reader on the root so that Load's Read enters its
			// children.
			reader.ResetToRoot();
		}
	}

	private void CheckRoot(XmlTokenReader reader)
	{
		reader.MoveToContent();
		// The root must be an element with the expected name; anything else is rejected as
		// InvalidData.
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301159112))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301150020));
		}
	}
}
