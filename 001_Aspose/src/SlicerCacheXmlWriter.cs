/*
 * Serializes a slicer cache to an XML part. WriteXml opens the root element and writes its
 * attributes. It then writes the list of items with a sheet index of zero or more, followed by
 * source data for non-OLAP caches. Last comes a trailing block of optional sections when the cache
 * is OLAP, has a source hierarchy or has deleted items. The two flags read in the constructor
 * decide whether each item list is written. Every element opened with WriteSimpleElement is closed
 * by WriteFullEndElement in the same method, and each element's attributes are written before its
 * children.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Slicers;

/// <summary>
/// Writes the slicer cache XML.
/// </summary>
internal sealed class SlicerCacheXmlWriter : PartWriterBase {
	#region Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SlicerCache _cache;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _bSaveListItems;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _bSaveDeleted;

	#endregion

	#region Constructors and Destructors

	internal SlicerCacheXmlWriter(SlicerCache cache) {
		// Both flags are read once here, so later changes to the cache info are not seen by
		// WriteXml.
		this._cache = cache;
		this._bSaveListItems = cache.GetSlicerCacheInfo().OlapListItemsExist();
		this._bSaveDeleted = cache.GetSlicerCacheInfo().OlapListDeletedExist();
	}

	#endregion

	#region Methods

	internal override void WriteXml(XmlStreamWriter ns) {
		// The root attributes from ns_cube must follow the root element at once, before any child
		// is opened.
		ns.WriteStandalone(true);
		ns.WriteSimpleElement(StringTable.GetString(-301159112));
		ns_cube(ns);
		ns_level(ns, true);
		// Source data is written only for non-OLAP caches.
		if (!_cache.IsOlap) {
			ns_srcLevel(ns);
		}
		if (_cache.IsOlap || _cache.SourceOlapHierarchy != null || _bSaveDeleted == true) {
			ns_level(ns);
		}
		ns.WriteFullEndElement();
		ns.WriteNewLineIfIndented();
		ns.Flush();
	}

	private void ns_level(XmlStreamWriter c) {
		c.WriteSimpleElement(StringTable.GetString(-301125070));
		// Each optional section is a wrapper element that carries an identifier attribute and
		// ConstantsHolder.Text5 around its content. The deleted-items section reuses the item
		// writer with b set to false.
		if (_bSaveDeleted == true) {
			c.WriteSimpleElement(StringTable.GetString(-301159132));
			c.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301159152));
			c.WriteEscapedAttribute(StringTable.GetString(-301124615), ConstantsHolder.Text5);
			ns_level(c, false);
			c.WriteFullEndElement();
		}
		// The range section needs both StartItem and EndItem set; -1 in either one leaves it out.
		if (_cache.IsOlap && _cache.StartItem != -1 && _cache.EndItem != -1) {
			c.WriteSimpleElement(StringTable.GetString(-301159132));
			c.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301159069));
			c.WriteEscapedAttribute(StringTable.GetString(-301124615), ConstantsHolder.Text5);
			c.WriteSimpleElement(StringTable.GetString(-301161794));
			c.WriteEscapedAttribute(StringTable.GetString(-301161829), EnumStringConverter.FormatNumber(_cache.StartItem));
			c.WriteEscapedAttribute(StringTable.GetString(-301261820), EnumStringConverter.FormatNumber(_cache.EndItem));
			ns_attrs(c);
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		if (_cache.SourceOlapHierarchy != null) {
			c.WriteSimpleElement(StringTable.GetString(-301159132));
			c.WriteEscapedAttribute(StringTable.GetString(-301081109), StringTable.GetString(-301161835));
			c.WriteEscapedAttribute(StringTable.GetString(-301124615), ConstantsHolder.Text5);
			c.WriteSimpleElement(StringTable.GetString(-301161760));
			// The hierarchy element is written even when empty, but its count attribute and
			// entries appear only when it has entries.
			if (_cache.SourceOlapHierarchy.Count > 0) {
				c.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(_cache.SourceOlapHierarchy.Count));
				foreach (ImageCacheEntry level in _cache.SourceOlapHierarchy) {
					c.WriteSimpleElement(StringTable.GetString(-301161921));
					c.WriteEscapedAttribute(StringTable.GetString(-301108382), level.PivotTableName);
					c.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(level.Offset));
					c.WriteFullEndElement();
				}
			}
			c.WriteFullEndElement();
			c.WriteFullEndElement();
		}
		// Closes the wrapper opened first, so the wrapper is written even when no section inside
		// it is.
		c.WriteFullEndElement();
	}

	/// <summary>
	/// ListItems
	/// </summary>
	private void ns_level(XmlStreamWriter c, bool b) {
		int count = _cache.GetSlicerCacheInfo().Count;
		// An empty info list or a cleared flag writes nothing at all, not even the wrapper.
		if (count == 0) {
			return;
		}
		// With b true, items with a sheet index of zero or more are written; with b false, the
		// negative ones. If no item passes the filter, an empty wrapper is still written.
		if (b) {
			if (_bSaveListItems == false) {
				return;
			}
		} else {
			if (_bSaveDeleted == false) {
				return;
			}
		}
		c.WriteSimpleElement(b ? StringTable.GetString(-301079723) : StringTable.GetString(-301161956));
		for (int i = 0; i < count; i++) {
			PivotTableReference item = _cache.GetSlicerCacheInfo()[i];
			if (b) {
				if (item.SheetIndex < 0) {
					continue;
				}
			} else {
				if (item.SheetIndex >= 0) {
					continue;
				}
			}
			c.WriteSimpleElement(StringTable.GetString(-301161869));
			// A sheet index of -1 is written as a fixed string. Other values, including other
			// negatives, are written as numbers, so -2 becomes "-2".
			if (item.SheetIndex == -1) {
				c.WriteEscapedAttribute(StringTable.GetString(-301161886), StringTable.GetString(-301161890));
			} else {
				c.WriteEscapedAttribute(StringTable.GetString(-301161886), NumberFormatter.FormatInt(item.SheetIndex));
			}
			c.WriteEscapedAttribute(StringTable.GetString(-301357850), ns_strGuaranteen(item.AnyItem));
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}


	private void ns_srcLevel(XmlStreamWriter c) {
		// A non-list cache with no match info or no pivot cache writes nothing. A list cache
		// always writes the outer element.
		if (!_cache.List) {
			if (_cache.MatchItemInfo == null || !_cache.HasPivotCache()) {
				return;
			}
		}
		c.WriteSimpleElement(StringTable.GetString(-301356396));
		if (_cache.List) {
			c.WriteSimpleElement(StringTable.GetString(-301161907));
			c.WriteEscapedAttribute(StringTable.GetString(-301107802), NumberFormatter.FormatInt(_cache.DataField));
			ns_attrs(c);
			SlicerCacheItemCollection items = _cache.SlicerCacheItems;
			int x = items.Count;
			// The count attribute comes before the item elements. The hidden and no-data flags
			// appear only when true.
			if (x > 0) {
				c.WriteSimpleElement(StringTable.GetString(-301119515));
				c.WriteEscapedAttribute(StringTable.GetString(-301096491), EnumStringConverter.FormatNumber(x));
				for (int i = 0; i < x; i++) {
					c.WriteSimpleElement(StringTable.GetString(-301453147));
					c.WriteEscapedAttribute(StringTable.GetString(-301208323), EnumStringConverter.FormatNumber(items[i].Index));
					if (items[i].Hidden == true) {
						c.WriteEscapedAttribute(StringTable.GetString(-301457276), StringTable.GetString(-301362082));
					}
					if (items[i].Nodata == true) {
						c.WriteEscapedAttribute(StringTable.GetString(-301285205), StringTable.GetString(-301362082));
					}
					c.WriteFullEndElement();
				}
				c.WriteFullEndElement();
			}
			// odataValues are written as text after the items, inside the list element.
			if (_cache.odataValues != null) {
				c.WriteText(_cache.odataValues);
			}
			c.WriteFullEndElement();
		}
		// Match data is added inside the same outer element whenever both match info and a pivot
		// cache exist.
		if (_cache.MatchItemInfo != null && _cache.HasPivotCache()) {
			ns_matchItems(c, _cache.MatchItemInfo);
		}
		c.WriteFullEndElement();
	}

	private void ns_matchItems(XmlStreamWriter c, ElementSet info) {
		c.WriteSimpleElement(StringTable.GetString(-301161537));
		c.WriteEscapedAttribute(StringTable.GetString(-301107802), NumberFormatter.FormatInt(_cache.DataField));
		c.WriteSimpleElement(StringTable.GetString(-301161548));
		// Each group writes its count attribute before its children, taken from the same
		// collection it then iterates.
		c.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(info.SourcesData.Count));
		foreach (SlicerCacheOptions item in info.SourcesData) {
			ns_fieldItem(c, item);
		}
		c.WriteFullEndElement();
		c.WriteSimpleElement(StringTable.GetString(-301161561));
		c.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(info.MeasuresData.Count));
		foreach (NameList item in info.MeasuresData) {
			ns_measureItem(c, item);
		}
		c.WriteFullEndElement();
		c.WriteFullEndElement();
	}

	private void ns_fieldItem(XmlStreamWriter c, SlicerCacheOptions p0) {
		c.WriteSimpleElement(StringTable.GetString(-301118779));
		c.WriteEscapedAttribute(StringTable.GetString(-301108382), p0.Label);
		// Description is left out when null or empty, while Label is written as it stands.
		if (!string.IsNullOrEmpty(p0.Description)) {
			c.WriteEscapedAttribute(StringTable.GetString(-301161578), p0.Description);
		}
		c.WriteEscapedAttribute(StringTable.GetString(-301096491), NumberFormatter.FormatInt(p0.Count));
		// Natural sort and a None cross filter write no attribute. Ascending writes one string and
		// any other order the other; likewise ShowItemsWithDataAtTop writes one string and any
		// other non-None cross filter the other.
		if (p0.Sort != SortOrder.Natural) {
			c.WriteEscapedAttribute(StringTable.GetString(-301161478), p0.Sort == SortOrder.Ascending ? StringTable.GetString(-301096931) : StringTable.GetString(-301095755));
		}
		if (p0.CrossFilter != SlicerCacheCrossFilterType.None) {
			c.WriteEscapedAttribute(StringTable.GetString(-301161494), p0.CrossFilter == SlicerCacheCrossFilterType.ShowItemsWithDataAtTop ? StringTable.GetString(-301161530) : StringTable.GetString(-301161512));
		}
		ns_groups(c, p0.Groups);
		c.WriteFullEndElement();
	}

	private void ns_groups(XmlStreamWriter c, List<RecordGroup> groups) {
		// Null or empty groups write no element.
		if (groups == null || groups.Count == 0) {
			return;
		}
		c.WriteSimpleElement(StringTable.GetString(-301161695));
		foreach (RecordGroup group in groups) {
			c.WriteSimpleElement(StringTable.GetString(-301161700));
			c.WriteEscapedAttribute(StringTable.GetString(-301159033), NumberFormatter.FormatInt(group.Index));
			foreach (StringBundle item in group.Entries) {
				ns_stringItem(c, item);
			}
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private void ns_stringItem(XmlStreamWriter c, StringBundle p0) {
		c.WriteSimpleElement(StringTable.GetString(-301453147));
		c.WriteEscapedAttribute(StringTable.GetString(-301110655), p0.Name);
		// Caption is written whenever it is not null, even if empty, and the quoted flag only when
		// true. Each unique name becomes a child element.
		if (p0.Caption != null) {
			c.WriteEscapedAttribute(StringTable.GetString(-301284523), p0.Caption);
		}
		if (p0.IsQuoted == true) {
			c.WriteEscapedAttribute(StringTable.GetString(-301285205), StringTable.GetString(-301362082));
		}
		foreach (string key in p0.UniqueNames) {
			c.WriteSimpleElement(StringTable.GetString(-301225878));
			c.WriteEscapedAttribute(StringTable.GetString(-301110655), key);
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	private void ns_measureItem(XmlStreamWriter c, NameList p0) {
		c.WriteSimpleElement(StringTable.GetString(-301161720));
		c.WriteEscapedAttribute(StringTable.GetString(-301110655), p0.Name);
		foreach (string key in p0.Items) {
			c.WriteSimpleElement(StringTable.GetString(-301225878));
			c.WriteEscapedAttribute(StringTable.GetString(-301110655), key);
			c.WriteFullEndElement();
		}
		c.WriteFullEndElement();
	}

	/// <summary>
	/// SlicerCache Attr
	/// </summary>
	private void ns_attrs(XmlStreamWriter c) {
		// Several attributes are left out. The sort order is omitted when it matches the string
		// written for ascending in ns_fieldItem. The cross-filter attribute appears only when
		// cross filtering is disabled. The cross filter type is omitted when it is Last, and the
		// no-data attribute appears only when such items are hidden.
		string sortorder = SpreadsheetConverter.FormatSortOrder(_cache.SortItems);
		if (!sortorder.Equals(StringTable.GetString(-301096931))) {
			c.WriteEscapedAttribute(StringTable.GetString(-301161478), sortorder);
		}
		if (!_cache.CrossFilterEnabled) {
			c.WriteEscapedAttribute(StringTable.GetString(-301115022), StringTable.GetString(-301355666));
		}
		if (_cache.CrossFilterType != ItemsWithNoDataShowMode.Last) {
			sortorder = SpreadsheetConverter.GetNoDataModeName(_cache.CrossFilterType);
			c.WriteEscapedAttribute(StringTable.GetString(-301161494), sortorder);
		}
		if (!_cache.ShowItemsWithNoData) {
			c.WriteEscapedAttribute(StringTable.GetString(-301115007), StringTable.GetString(-301355666));
		}
	}

	private bool ns_isEmpty(string p0) {
		return string.IsNullOrEmpty(p0);
	}

	/// <summary>
	/// Maps null to an empty string so attribute values are never null; other strings pass through
	/// unchanged.
	/// </summary>
	private string ns_strGuaranteen(string b) {
		if (ns_isEmpty(b)) {
			return string.Empty;
		}
		return b;
	}

	private void ns_cube(XmlStreamWriter c) {
		// Writes the root attributes. Name and SourceName pass through ns_strGuaranteen, so null
		// becomes empty.
		c.WriteEscapedAttribute(StringTable.GetString(-301380479), ConstantsHolder.Text4);
		c.WriteEscapedAttribute(StringTable.GetString(-301081430), StringTable.GetString(-301081445));
		c.WriteEscapedAttribute(StringTable.GetString(-301122392), StringTable.GetString(-301208323));
		c.WriteEscapedAttribute(StringTable.GetString(-301293904), ConstantsHolder.Text2);
		c.WriteEscapedAttribute(StringTable.GetString(-301357850), ns_strGuaranteen(_cache.Name));
		c.WriteEscapedAttribute(StringTable.GetString(-301124815), ns_strGuaranteen(_cache.SourceName));
	}

	#endregion
}
