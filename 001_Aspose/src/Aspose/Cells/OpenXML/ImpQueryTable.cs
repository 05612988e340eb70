/*
 * Builds a QueryTable from a query table XML part and attaches it to the worksheet being imported.
 * Read creates the object, registers it with the sheet and, when the owner is a ListObject, makes
 * it that list's source. It then hands the queryTable element to ReadTable, which fills the
 * table's settings from attributes and descends into queryTableRefresh and extLst. The refresh
 * part's field lists go through ReadQueryTableFields and ReadQueryTableField, and extLst is walked
 * recursively by ReadNodes. All methods share the single queryTable instance, so Read must run
 * first.
 */
using System;
using Aspose.Cells.Xml;
using Aspose.Cells.Tables;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Represents query table import
	/// </summary>
	internal class ImpQueryTable
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private DataImpWorksheet _impSheet = null;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Worksheet _sheet = null;

		/// <summary>
		/// Owner handed to the QueryTable constructor; when it is a ListObject it also receives the
		/// new table as its source.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Object Parent = null;

		/// <summary>
		/// Part path, copied into the query table's _path in Read.
		/// </summary>
		private String _fn = null;

		/// <summary>
		/// XmlDocument
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private XmlDocument _doc = null;

		/// <summary>
		/// Created in Read and filled in place by every other method here; stays null if Read meets
		/// an empty element.
		/// </summary>
		private QueryTable queryTable = null;

		#region ImpQueryTable
		/// <summary>
		/// Constructor
		/// </summary>
		internal ImpQueryTable(DataImpWorksheet sheetInfo, Object parent, String fn)
		{
			this.Parent = parent;
			this._impSheet = sheetInfo;
			this._sheet = sheetInfo.Worksheet;
			this._fn = fn;
		}
		#endregion

		#region Read
		/// <summary>
		/// Read the xml file from stream
		/// </summary>
		internal void Read(XmlTextReader rdr)
		{
			// An empty element has nothing to read, so it is skipped and no QueryTable is created
			// or registered.
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			// The table is registered on the sheet before any attribute is parsed, so it is
			// already in the sheet's collection if parsing stops partway.
			queryTable = new QueryTable(this.Parent);
			queryTable._path = _fn;
			if (Parent is ListObject)
			{
				((ListObject)Parent).m_Source = queryTable;
			}

			this._sheet.InitQueryTables().Add(queryTable);
			rdr.MoveToContent();

			// Only queryTable children are parsed; any other element is skipped whole so the loop
			// stays on sibling elements.
			while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
			{
				switch (rdr.LocalName)
				{
					case "queryTable":
						{
							ReadTable(rdr);
							break;
						}
					default:
						{
							rdr.Skip();
							break;
						}
				}
			}
		}

		#endregion

		#region ReadTable
		/// <summary>
		/// Reads "queryTable" 
		/// </summary>
		private void ReadTable(XmlTextReader rdr)
		{
			#region queryTable.attribute

			// Attributes not matched below leave whatever values the QueryTable already holds.
			if (rdr.HasAttributes)
			{
				while (rdr.MoveToNextAttribute())
				{
					switch (rdr.LocalName)
					{
						case "preserveFormatting":
							{
								// preserveFormatting, adjustColumnWidth and backgroundRefresh pass
								// true to GetBooleanValue, where the other flags pass false.
								this.queryTable.PreserveFormatting = rdr.GetBooleanValue(true);
								break;
							}
						case "adjustColumnWidth":
							{
								this.queryTable.AdjustColumnWidth = rdr.GetBooleanValue(true);
								break;
							}
						case "applyAlignmentFormats":
							{
								this.queryTable.ApplyAlignmentFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "applyBorderFormats":
							{
								this.queryTable.ApplyBorderFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "applyFontFormats":
							{
								this.queryTable.ApplyFontFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "applyNumberFormats":
							{
								this.queryTable.ApplyNumberFormats = rdr.GetBooleanValue(false);

								break;
							}
						case "applyPatternFormats":
							{
								this.queryTable.ApplyPatternFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "applyProtectionFormats":
							{
								this.queryTable.ApplyProtectionFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "applyWidthHeightFormats":
							{
								this.queryTable.ApplyWidthHeightFormats = rdr.GetBooleanValue(false);
								break;
							}
						case "autoFormatId":
							{
								this.queryTable._AutoFormatId = rdr.GetIntValue(0);
								break;
							}
						case "disableRefresh":
							{
								this.queryTable.DisableRefresh = rdr.GetBooleanValue(false);
								break;
							}
						case "disableEdit":
							{
								this.queryTable.DisableEdit = rdr.GetBooleanValue(false);
								break;
							}
						case "fillFormulas":
							{
								this.queryTable.FillAdjacentFormulas = rdr.GetBooleanValue(false);
								break;
							}
						// Only the three listed strings change GrowShrinkType; any other value
						// leaves the current setting in place.
						case "growShrinkType":
							{
								String val = rdr.Value0;
								switch (val)
								{
									case "insertClear":
										{
											this.queryTable.GrowShrinkType = GrowShrinkType.InsertClear;
											break;
										}
									case "insertDelete":
										{
											this.queryTable.GrowShrinkType = GrowShrinkType.InsertDelete;
											break;
										}
									case "overwriteClear":
										{
											this.queryTable.GrowShrinkType = GrowShrinkType.OverwriteClear;
											break;
										}
								}

								break;
							}
						case "headers":
							{
								this.queryTable.HasHeaders = rdr.GetBooleanValue(false);
								break;
							}
						case "name":
							{
								this.queryTable._Name = rdr.GetStringValue();
								break;
							}
						case "refreshOnLoad":
							{
								this.queryTable.RefreshedOnLoad = rdr.GetBooleanValue(false);
								break;
							}
						// The attribute has the opposite sense, so removeDataOnSave="1" gives
						// SaveData false and "0" gives SaveData true.
						case "removeDataOnSave":
							{
								this.queryTable.SaveData = !rdr.GetBooleanValue(false);
								break;
							}
						case "rowNumbers":
							{
								this.queryTable.HasRowNumbers = rdr.GetBooleanValue(false);
								break;
							}
						case "backgroundRefresh":
							{
								this.queryTable.IsAsync = rdr.GetBooleanValue(true);
								break;
							}
						case "firstBackgroundRefresh":
							{
								this.queryTable.IsNewAsync = rdr.GetBooleanValue(false);
								break;
							}
						case "intermediate":
							{
								this.queryTable.DummyList = rdr.GetBooleanValue(false);
								break;
							}
						case "connectionId":
							{
								this.queryTable._ConnectionId = rdr.GetIntValue(0);
								break;
							}
					}
				}
				// The reader must return from the last attribute to the element before
				// IsEmptyElement and Read below, which act on the element node.
				rdr.MoveToElement();
			}
			#endregion

			// Runs after all attributes are read, so the name is already set; on a sheet named
			// Sheet1 with Name giving Query1, DConnId becomes "Sheet1!Query1". With no connection
			// this step is skipped.
			ExternalConnection connection = this.queryTable.ExternalConnection;

			if (connection != null)
			{
				connection.DConnId = this._sheet.Name + "!" + this.queryTable.Name;
			}

			#region another nodes

			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			// Steps into the children so MoveToNextElement visits them rather than the queryTable
			// element itself.
			rdr.Read();
			while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
			{
				switch (rdr.LocalName)
				{
					case "queryTableRefresh":
						{
							this.ReadQueryTableRefresh(rdr);
							break;
						}
					case "extLst":
						{
							this.ReadNodes(rdr);
							break;
						}
					default:
						{
							rdr.Skip();
							break;
						}

				}
			}
			#endregion
		}
		#endregion

		#region ReadNodes
		/// <summary>
		/// Walks an extLst by recursing into each ext child; the only value taken is sourceDataName
		/// from a nested queryTable element, so if several carry it the last one read wins.
		/// </summary>
		private void ReadNodes(XmlTextReader rdr)
		{
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.Read();
			while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
			{
				if (rdr.LocalName == "ext")
				{
					this.ReadNodes(rdr);
				}
				else if (rdr.LocalName == "queryTable")
				{
					queryTable.sourceDataName = rdr.GetAttribute("sourceDataName", null);
					rdr.Skip();
				}
				else
				{
					rdr.Skip();
				}
			}
		}
		#endregion

		#region ReadQueryTableRefresh
		/// <summary>
		/// Reads the refresh settings first from attributes, then the field lists and sort state
		/// from child elements.
		/// </summary>
		private void ReadQueryTableRefresh(XmlTextReader rdr)
		{
			#region queryTableRefresh.attribute
			if (rdr.HasAttributes)
			{
				while (rdr.MoveToNextAttribute())
				{
					switch (rdr.LocalName)
					{
						case "nextId":
							{
								// These counts pass 1 to GetIntValue, unlike the integer
								// attributes of the table itself, which pass 0.
								this.queryTable._NextId = rdr.GetIntValue(1);
								break;
							}
						case "unboundColumnsRight":
							{
								this.queryTable._CcolExtraRight = rdr.GetIntValue(1);
								break;
							}
						case "unboundColumnsLeft":
							{
								this.queryTable._CcolExtraLeft = rdr.GetIntValue(1);
								break;
							}
					}
				}
				rdr.MoveToElement();
			}
			#endregion

			#region queryTableRefresh.nodes
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.Read();
			while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
			{
				switch (rdr.LocalName)
				{
					// Both field lists are parsed by the same method; only the target collection
					// differs.
					case "queryTableFields":
						{
							this.ReadQueryTableFields(rdr, this.queryTable.QueryTableFields);
							break;
						}
					case "queryTableDeletedFields":
						{
							this.ReadQueryTableFields(rdr, this.queryTable.QueryTableDeletedFields);
							break;
						}
					case "sortState":
						{
							// Sort state goes into the table's Sorter through the shared worksheet
							// sortState reader.
							ImpWorksheet.ReadSortState(rdr, this.queryTable.Sorter);
							break;
						}
					default:
						{
							rdr.Skip();
							break;
						}
				}
			}
			#endregion
		}
		#endregion

		#region ReadQueryTableFields
		private void ReadQueryTableFields(XmlTextReader rdr, QueryTableFieldCollection fields)
		{


			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.Read();
			while (Aspose.Cells.Xml.PalXmlUtil.MoveToNextElement(rdr))
			{
				// queryTableField and deletedField are accepted in either list, so each such child
				// becomes one field of the collection passed in.
				switch (rdr.LocalName)
				{
					case "queryTableField":
					case "deletedField":
						{
							this.ReadQueryTableField(rdr, fields);
							break;
						}
					default:
						{
							rdr.Skip();
							break;
						}
				}
			}
		}
		#endregion

		#region ReadQueryTableField
		private QueryTableField ReadQueryTableField(XmlTextReader rdr, QueryTableFieldCollection fields)
		{
			// Added before the attributes are parsed, so an element with no attributes still
			// yields a field in the collection.
			QueryTableField field = new QueryTableField();
			fields.Add(field);

			#region queryTableField.attribute
			if (rdr.HasAttributes)
			{
				while (rdr.MoveToNextAttribute())
				{
					switch (rdr.LocalName)
					{
						case "id":
							{
								field._Id = rdr.GetIntValue(1);
								break;
							}
						case "name":
							{
								field._Name = rdr.GetStringValue();
								break;
							}
						case "tableColumnId":
							{
								field._TableColumnId = rdr.GetIntValue(1);
								break;
							}
						case "clipped":
							{
								field.IsClipped = rdr.GetBooleanValue(false);
								break;
							}
						case "dataBound":
							{
								// dataBound is stored inverted: dataBound="0" marks the field as
								// user-defined, "1" does not.
								field.IsUserdefined = !rdr.GetBooleanValue(true);
								break;
							}
						case "rowNumbers":
							{
								field.RowNumbers = rdr.GetBooleanValue(false);
								break;
							}
						case "fillFormulas":
							{
								field.FillFormulas = rdr.GetBooleanValue(false);
								break;
							}
					}
				}
				rdr.MoveToElement();
			}
			#endregion
			// Moves past the field element together with any children, which are not read.
			rdr.Skip();

			// The callers in this class ignore the return value; the field is already in the
			// collection.
			return field;
		}
		#endregion
	}
}
