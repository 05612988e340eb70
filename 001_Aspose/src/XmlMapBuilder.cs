/*
 * Builds a lookup table from an XML map's schema elements. The keys are position strings made by
 * joining element references with a separator string, and the values are XmlNodeDef nodes linked
 * into a tree with their attribute entries. BuildLookup first has ParseNode walk the elements and
 * record where references must be filled in. ExpandReferences then copies referenced definitions
 * into those places, and BindCellAreas last attaches worksheet cell areas, so positions of copied
 * nodes already exist when they are looked up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

/// <summary>
/// 解析模式映射文件的所有XMLMap元素。
/// </summary>
internal sealed class XmlMapBuilder
{
	private NamedValueNode mapsNode;
	private Aspose.Cells.XmlMap xmlMap;
	
	private string schemaPrefix;
	internal XmlMapBuilder(NamedValueNode mapsNode, Aspose.Cells.XmlMap xmlMap)
	{
		this.mapsNode = mapsNode;
		this.xmlMap = xmlMap;
		this.schemaPrefix = xmlMap.cjix();
	}
	/// <summary>
	/// idSchemaAttrToMapInfos maps a reference key to the positions that need the children of that
	/// key's top-level definition. ExpandReferences empties it.
	/// </summary>
	internal Hashtable BuildLookup()
	{
		Hashtable mapInfos = new Hashtable();
		Hashtable idSchemaAttrToMapInfos = new Hashtable();

		// 第 1 阶段：Traverse XML tree, build candidate data structure
		this.ParseNode(mapsNode, string.Empty, mapInfos, idSchemaAttrToMapInfos);

		this.ExpandReferences(mapInfos, idSchemaAttrToMapInfos);
		// 为查找表设置单元格区域
		if (this.xmlMap != null)
			this.BindCellAreas(mapInfos);
		return mapInfos;
	}

	/// <summary>
	/// Each pass removes at least one key, so the loop ends: a key that is no pending position's
	/// first segment is handled, and if there is none, all keys are handled.
	/// </summary>
	private void ExpandReferences(Hashtable mapInfos, Hashtable idSchemaAttrToMapInfos)
	{
		// 第 2 阶段：把被引用的元素复制到引用它的位置
		while (idSchemaAttrToMapInfos.Count > 0)
		{
			// A key waits while some pending position lies inside its own top-level definition,
			// because that definition may still receive copies that copying it now would miss.
			Hashtable hashtable = CountPrefixes(idSchemaAttrToMapInfos);
			ArrayList arrayList = new ArrayList();
			// When every remaining key is still a first segment of a pending position (a recursive
			// element), no key can wait any longer, so all of them are copied in this pass.
			bool stalled = true;
			foreach (string key in idSchemaAttrToMapInfos.Keys)
			{
				if (hashtable[key] == null)
					stalled = false;
			}
			foreach (string text in idSchemaAttrToMapInfos.Keys)
			{
				if (!stalled && hashtable[text] != null)
					continue;
				string idSchemaAttrCountPrefix = StringTable.xjd(-301357307) + text;
				// The referenced definition is the top-level node stored at the separator plus the
				// key. If there is none, the key is simply dropped.
				XmlNodeDef parentMapInfo = (XmlNodeDef)mapInfos[idSchemaAttrCountPrefix];
				if (parentMapInfo != null)
				{
					ArrayList posList = (ArrayList)idSchemaAttrToMapInfos[text];
					foreach (string pos in posList)
					{
						XmlNodeDef posMapInfo = (XmlNodeDef)mapInfos[pos];
						foreach (XmlNodeDef mapInfo in parentMapInfo.arhz)
						{
							// Every child of the definition is deep-copied under each recorded
							// position, so each place gets its own nodes and positions.
							posMapInfo.arhz.Add(this.CloneMapInfo(mapInfos, mapInfo, posMapInfo, pos));
						}
					}
				}
				arrayList.Add(text);
			}
			foreach (string key in arrayList)
			{
				idSchemaAttrToMapInfos.Remove(key);
			}
		}
	}

	// Count the first path segment of every position in the idSchemaAttr->positions map
	private Hashtable CountPrefixes(Hashtable pos)
	{
		// For example, the position "/a/b/c" loses its first character to become "a/b/c" and adds
		// 1 to the count of "a". A position with no further slash counts in full.
		Hashtable countMap = new Hashtable();
		foreach (string index in pos.Keys)
		{
			foreach (string ecc in (ArrayList)pos[index])
			{
				// Remove the leading '/' of idSchemaAttr
				string key = ecc.Substring(1);

				string countPrefix;
				int lastSlashIndex = key.IndexOf('/');
				if (lastSlashIndex > -1)
					countPrefix = key.Substring(0, lastSlashIndex);
				else 
					countPrefix = key;
				object value = countMap[countPrefix];
				if (value == null)
				{
					countMap[countPrefix] = 1;
				}
				else
				{
					countMap[countPrefix] = (int)value + 1;
				}
			}
		}
		return countMap;
	}
	
	private TextOutputState CloneAttribute(TextOutputState srcAttr, XmlNodeDef parent)
	{
		// Copies Content, Caption and IsRoot but not Marker, so a copy starts with no cell area.
		return new TextOutputState()
		{
			Content = srcAttr.Content,
			Caption = srcAttr.Caption,
			IsRoot = srcAttr.IsRoot,
			Parent = parent
		};
	}
	private XmlNodeDef CloneMapInfo(Hashtable mapInfos, XmlNodeDef srcMapInfo, XmlNodeDef
		 parent, string parentPos)
	{
		// The copy is registered under the parent's position extended by its arib, and its
		// children recurse from that position.
		string pos = parentPos + StringTable.xjd(-301357307) + srcMapInfo.arib;
		XmlNodeDef mapInfo = new XmlNodeDef();
		mapInfo.arib = srcMapInfo.arib;
		mapInfo.aric = srcMapInfo.aric;
		mapInfo.arid = srcMapInfo.arid;
		mapInfo.arie = srcMapInfo.arie;
		mapInfo.arhy = parent;
		foreach (TextOutputState attr in srcMapInfo.aria)
		{
			mapInfo.aria.Add(this.CloneAttribute(attr,mapInfo));
		}
		mapInfos[pos] = mapInfo;
		foreach (XmlNodeDef child in srcMapInfo.arhz)
		{
			mapInfo.arhz.Add(this.CloneMapInfo(mapInfos, child, mapInfo, pos));
		}
		return mapInfo;
	}
	private void BindCellAreas(Hashtable mapInfos)
	{
		//检索所有ws单元格
		foreach (Worksheet sheet in this.xmlMap.cjip())
		{
			foreach (RangeReference cell in sheet.cjac())
			{
				// Only cells whose criteria entry number matches this map's cjis() are bound. Each
				// one gets a one-cell area at the cell named by AreaText().
				if (cell.Criteria() != null)
				{
					NameEntry2 match_ = cell.Criteria().axsj();
					if (match_ != null && match_.GetNumber() == this.xmlMap.cjis())
					{
						//int 类型行索引 列索引
						int row, col;
						Aspose.Cells.CellsHelper.CellNameToIndex(cell.AreaText(), out row, out col);
						CellAreaReader cellArea = new CellAreaReader(sheet, row, col, row, col);
						this.SetArea(mapInfos, match_.GetText(), cellArea);
					}
				}
			}
			// 表的列区域
			if (sheet.cjaa())
			{
				foreach (Aspose.Cells.Tables.ListObject tb in sheet.ciya)
				{
					for (int colIndex = 0; colIndex < tb.ListColumns.Count; colIndex++)
					{
						Aspose.Cells.Tables.ListColumn col = tb.ListColumns[colIndex];
						NameEntry2 bind=col.cibb();
						if (bind != null && bind.GetNumber() == this.xmlMap.cjis())
						{
							// A bound table column covers the table's rows in one column; for
							// example, StartColumn 2 and colIndex 1 give column 3 from StartRow to
							// EndRow.
							CellAreaReader listColArea = new CellAreaReader(sheet, tb.StartRow, tb.StartColumn + colIndex,
								 tb.EndRow, tb.StartColumn + colIndex);

							this.SetArea(mapInfos, bind.GetText(), listColArea);
						}
					}
				}
			}
		}
	}
	
	private void SetArea(Hashtable mapInfos, string pos, CellAreaReader area)
	{
		// A position containing the separator string names an attribute. The element position
		// comes before the match, and the attribute name starts two characters after its start.
		int dotIndex = pos.LastIndexOf(StringTable.xjd(-301243930));
		if (dotIndex < 0)
		{
			XmlNodeDef mapInfo = (XmlNodeDef)mapInfos[pos];
			// Only a leaf node, with no attributes and no children, takes the area itself. An
			// attribute found by arij() also takes it.
			if (mapInfo.aria.Count == 0 && mapInfo.arhz.Count == 0)
			{
				mapInfo.arif = area;
			}
			//检索属性
			TextOutputState attr = mapInfo.arij();
			if (attr != null)
			{
				attr.Marker = area;
				return;
			}
		}
		else
		{
			string idSchemaPos = pos.Substring(0, dotIndex);
			string attrName = pos.Substring(dotIndex + 2);
			XmlNodeDef mapInfo = (XmlNodeDef)mapInfos[idSchemaPos];
			TextOutputState attr = mapInfo.arih(attrName);
			attr.Marker = area;
		}
	}
	private void ParseNode(NamedValueNode node, string pos, Hashtable mapInfos, Hashtable
		 idSchemaAttrToMapInfos)
	{
		// This branch adds an attribute entry to the node at the current position and returns, so
		// this element's children are not visited.
		if (node.bcpg == StringTable.xjd(-301382476))
		{
			TextOutputState attr = new TextOutputState();
			string a = node.GetAttributeValue(StringTable.xjd(-301357850));
			attr.Content = a;
			attr.Caption = node.GetAttributeValue(StringTable.xjd(-301357884));
			XmlNodeDef parent = (XmlNodeDef)mapInfos[pos];
			attr.Parent = parent;
			parent.aria.Add(attr);
			return;
		}
		else 
			if (node.bcpg == StringTable.xjd(-301282206))
			{
				TextOutputState attr = new TextOutputState();
				// This branch adds a root attribute with rootKey as its content and sets the
				// parent's arie; this element's children are still visited.
				attr.IsRoot = true;
				attr.Content = ScriptBuilder.rootKey;
				attr.Caption = StringTable.xjd(-301282218);
				XmlNodeDef parent = (XmlNodeDef)mapInfos[pos];
				attr.Parent = parent;
				parent.aria.Add(attr);
				parent.arie = true;
			}
			else 
				if (node.bcpg == StringTable.xjd(-301282235))
				{
					string ref_ = node.GetAttributeValue(StringTable.xjd(-301357850));
					// Without the first attribute, the key comes from another attribute plus the
					// schema prefix, and the new position is recorded under that same key. With
					// it, the position is recorded under a further attribute's prefixed value, but
					// only when that value has no colon.
					if (ref_ == null)
					{
						// 如果没有ref 属性，默认生成一个ref idSchemaPos
						ref_ = this.schemaPrefix + node.GetAttributeValue(StringTable.xjd(-301281865));
						AddPosition(idSchemaAttrToMapInfos, ref_, pos + StringTable.xjd(-301357307)
							 + ref_);
					}
					else
					{
						ref_ = this.schemaPrefix + ref_;
						string value=node.GetAttributeValue(StringTable.xjd(-301357884));
						if (value != null && value.IndexOf(':') == -1)
						{
							value = this.schemaPrefix + value;
							AddPosition(idSchemaAttrToMapInfos, value, pos + StringTable.xjd(-301357307) + ref_);
						}

					}
					XmlNodeDef mapInfo = new XmlNodeDef();
					mapInfo.arib = ref_;
					string type = node.GetAttributeValue(StringTable.xjd(-301281875));
					if (type != null && type.Equals(StringTable.xjd(-301281891)))
					{
						mapInfo.aric = true;
					}
					string repceated = node.GetAttributeValue(StringTable.xjd(-301281907));
					if (repceated != null && repceated.Equals(StringTable.xjd(-301355666)))
					{
						mapInfo.arid = true;
					}
					// A node at the top position, or the first one stored, gets no parent. Any
					// other node becomes a child of the node at the current position, which must
					// already exist.
					if (mapInfos.Count > 0 && pos != string.Empty)
					{
						XmlNodeDef parent = (XmlNodeDef)mapInfos[pos];
						mapInfo.arhy = parent;
						parent.arhz.Add(mapInfo);
					}
					// Children see the extended position: a parent at S+a with ref b gives
					// S+a+S+b, where S is the separator string.
					pos = pos + StringTable.xjd(-301357307) + ref_;
					mapInfos[pos] = mapInfo;
				}
				else 
					if (pos == string.Empty && node.bcpg == StringTable.xjd(-301281795
						))
					{
						// 获取属性为schema的值
						string a = node.GetAttributeValue(StringTable.xjd(-301357850));
						// Only at the top, where the position is empty, does this element create
						// the root node, keyed by the separator plus its prefixed value. With no
						// value, nothing is created and the children keep the empty position.
						if (a != null)
						{
							a = this.schemaPrefix + a;
							XmlNodeDef mapInfo = new XmlNodeDef();
							mapInfo.arib = a;
							pos = pos + StringTable.xjd(-301357307) + a;
							mapInfos[pos] = mapInfo;
						}
					}
		//递归处理子元素
		for (Node node_ = node.bcpq(); node_ != null; node_ = node_.bcps())
		{
			if (node_.bcpe == NodeKind2.Element)
			{
				this.ParseNode((NamedValueNode)node_, pos, mapInfos, idSchemaAttrToMapInfos);
			}
		}
	}
	//加入地址
	private static void AddPosition(Hashtable posInfo, string addr, string addPos)
	{
		// Keeps one list per key, created on first use; a repeated position is added again.
		ArrayList posList = (ArrayList)posInfo[addr];
		if (posList == null)
		{
			posList = new ArrayList();
			posInfo[addr] = posList;
		}
		posList.Add(addPos);
	}
}
