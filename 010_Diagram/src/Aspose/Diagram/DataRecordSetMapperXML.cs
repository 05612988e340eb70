/*
 * Reads and writes one DataRecordSet through the bzj base. FillKeyFunc registers seven keys with
 * bbh entries bound to this mapper. ReadAttributes and SaveAttributes move the record set's own
 * attributes, while the public Load* and Save* methods handle its children: ADO data, the
 * auto-link comparison, data columns, primary keys, refresh conflicts and row maps. Refresh
 * conflicts and row maps share LoadRow and SaveRow, so both lists hold Row objects written under
 * the same three keys. Save wraps the attributes and children in one element, and writes nothing
 * when usd().dne() is true.
 */
using System.Data;

namespace Aspose.Diagram
{
	internal class DataRecordSetMapperXML : bzj
	{
		private DataRecordSet m_DataRecordSet;

		public DataRecordSetMapperXML(DataRecordSet dataRecordSet, asw xmlHelper)
			: base(dataRecordSet.wen(), xmlHelper)
		{
			this.m_DataRecordSet = dataRecordSet;
		}

		protected override void FillKeyFunc()
		{
			// Two keys get a single bbh entry and the rest get two. The first key is also the one
			// LoadADOData reads with sgg. The pjn(197536794) key is the element name
			// SaveDataColumns passes to SaveDataColumn.
			this.usc().lro(bcd.pjn(197535849), new bbh[] { new bbh(this, bcd.pjn(197535867)), new bbh(this, bcd.pjn(197547913)) });
			this.usc().lro(bcd.pjn(197526650), new bbh[] { new bbh(this, bcd.pjn(197536279)) });
			this.usc().lro(bcd.pjn(197536811), new bbh[] { new bbh(this, bcd.pjn(197536296)), new bbh(this, bcd.pjn(197547943)) });
			this.usc().lro(bcd.pjn(197536794), new bbh[] { new bbh(this, bcd.pjn(197536322)) });
			this.usc().lro(bcd.pjn(197536459), new bbh[] { new bbh(this, bcd.pjn(197536351)), new bbh(this, bcd.pjn(197547953)) });
			this.usc().lro(bcd.pjn(197536472), new bbh[] { new bbh(this, bcd.pjn(197536360)), new bbh(this, bcd.pjn(197547978)) });
			this.usc().lro(bcd.pjn(197536498), new bbh[] { new bbh(this, bcd.pjn(197536142)), new bbh(this, bcd.pjn(197548000)) });
		}

		protected override void ReadAttributes()
		{
			// Each property is replaced by sgb's result for its key, with its present value passed
			// in. Options is cast to int for the call and back to OptionsValue, and that cast
			// accepts any int, even one with no named member.
			this.m_DataRecordSet.ID = this.usa().sgb(bcd.pjn(197532375), this.m_DataRecordSet.ID);
			this.m_DataRecordSet.ConnectionID = this.usa().sgb(bcd.pjn(197536159), this.m_DataRecordSet.ConnectionID);
			this.m_DataRecordSet.Command = this.usa().sgb(bcd.pjn(197536662), this.m_DataRecordSet.Command);
			this.m_DataRecordSet.Options=(OptionsValue)this.usa().sgb(bcd.pjn(197536170), (int)this.m_DataRecordSet.Options);
			this.m_DataRecordSet.TimeRefreshed = this.usa().sgb(bcd.pjn(197536188), this.m_DataRecordSet.TimeRefreshed);
			this.m_DataRecordSet.NextRowID = this.usa().sgb(bcd.pjn(197536200), this.m_DataRecordSet.NextRowID);
			this.m_DataRecordSet.Name = this.usa().sgb(bcd.pjn(197532348), this.m_DataRecordSet.Name);
			this.m_DataRecordSet.RowOrder = this.usa().sgb(bcd.pjn(197536216), this.m_DataRecordSet.RowOrder);
			this.m_DataRecordSet.RefreshOverwriteAll = this.usa().sgb(bcd.pjn(197536235), this.m_DataRecordSet.RefreshOverwriteAll);
			this.m_DataRecordSet.RefreshNoReconciliationUI = this.usa().sgb(bcd.pjn(197536001), this.m_DataRecordSet.RefreshNoReconciliationUI);
			this.m_DataRecordSet.RefreshInterval = this.usa().sgb(bcd.pjn(197536033), this.m_DataRecordSet.RefreshInterval);
			this.m_DataRecordSet.ReplaceLinks = this.usa().sgb(bcd.pjn(197536059), this.m_DataRecordSet.ReplaceLinks);
			this.m_DataRecordSet.Checksum = this.usa().sgb(bcd.pjn(197536086), this.m_DataRecordSet.Checksum);
		}

		protected override void SaveAttributes()
		{
			// Attributes go out under the same keys ReadAttributes uses, in the same order. ID,
			// ConnectionID, NextRowID, RefreshInterval and Checksum go through uug, and the rest
			// go through uuh.
			this.usb().uug(bcd.pjn(197532375), this.m_DataRecordSet.ID);
			this.usb().uug(bcd.pjn(197536159), this.m_DataRecordSet.ConnectionID);
			this.usb().uuh(bcd.pjn(197536662), this.m_DataRecordSet.Command);
			this.usb().uuh(bcd.pjn(197536170), (int)this.m_DataRecordSet.Options);
			this.usb().uuh(bcd.pjn(197536188), this.m_DataRecordSet.TimeRefreshed);
			this.usb().uug(bcd.pjn(197536200), this.m_DataRecordSet.NextRowID);
			this.usb().uuh(bcd.pjn(197532348), this.m_DataRecordSet.Name);
			this.usb().uuh(bcd.pjn(197536216), this.m_DataRecordSet.RowOrder);
			this.usb().uuh(bcd.pjn(197536235), this.m_DataRecordSet.RefreshOverwriteAll);
			this.usb().uuh(bcd.pjn(197536001), this.m_DataRecordSet.RefreshNoReconciliationUI);
			this.usb().uug(bcd.pjn(197536033), this.m_DataRecordSet.RefreshInterval);
			this.usb().uuh(bcd.pjn(197536059), this.m_DataRecordSet.ReplaceLinks);
			this.usb().uug(bcd.pjn(197536086), this.m_DataRecordSet.Checksum);
		}

		public override void Save()
		{
			// When usd().dne() is true, nothing is written at all, not even an empty element.
			if (!this.usd().dne())
			{
				// The uug call starts the element named by usd().edp(), and the argument-free
				// uuh() at the end pairs with it. Attributes are written before SaveChildElements,
				// the same order the child Save* methods keep.
				this.usb().uug(this.usd().edp(), (boc)1);
				this.SaveAttributes();
				this.SaveChildElements();
				this.usb().uuh();
			}
		}

		public void LoadADOData()
		{
			// ADOData is read with sgg under the first key registered in FillKeyFunc, not through
			// sgb like the attributes.
			this.m_DataRecordSet.ADOData = this.usa().sgg(bcd.pjn(197535849));
		}

		public void LoadAutoLinkComparison()
		{
			AutoLinkComparison autoLinkComparison=this.m_DataRecordSet.AutoLinkComparison;
			// The three fields use the same keys SaveAutoLinkComparison writes, each passed with
			// its present value.
			autoLinkComparison.ColumnName = this.usa().sgb(bcd.pjn(197536108), autoLinkComparison.ColumnName);
			autoLinkComparison.ContextType=(ContextTypeValue)this.usa().sgb(bcd.pjn(197536125), (int)autoLinkComparison.ContextType);
			autoLinkComparison.ContextTypeLabel = this.usa().sgb(bcd.pjn(197535883), autoLinkComparison.ContextTypeLabel);
		}

		public void LoadDataColumns()
		{
			DataColumnCollection dataColumns=this.m_DataRecordSet.DataColumns;
			// Only the two sort settings are read here; each column is read separately by
			// LoadDataColumn.
			dataColumns.SortColumn = this.usa().sgb(bcd.pjn(197535906), dataColumns.SortColumn);
			dataColumns.SortAsc = this.usa().sgb(bcd.pjn(197535923), dataColumns.SortAsc);
		}

		public void LoadDataColumn()
		{
			// A new DataColumn is built over the DataColumns collection's wcz() node. It is filled
			// attribute by attribute, each starting from the column's own value, and added to the
			// collection only after all fourteen reads.
			DataColumn dataColumn=new DataColumn(this.m_DataRecordSet.DataColumns.wcz());
			dataColumn.ColumnNameID = this.usa().sgb(bcd.pjn(197535941), dataColumn.ColumnNameID);
			dataColumn.Name = this.usa().sgb(bcd.pjn(197532348), dataColumn.Name);
			dataColumn.Label = this.usa().sgb(bcd.pjn(197541739), dataColumn.Label);
			dataColumn.OrigLabel = this.usa().sgb(bcd.pjn(197535952), dataColumn.OrigLabel);
			dataColumn.LangID = this.usa().sgb(bcd.pjn(197527134), dataColumn.LangID);
			dataColumn.Calendar = this.usa().sgb(bcd.pjn(197541793), dataColumn.Calendar);
			dataColumn.DataType = this.usa().sgb(bcd.pjn(197535968), dataColumn.DataType);
			dataColumn.UnitType = this.usa().sgb(bcd.pjn(197535987), dataColumn.UnitType);
			dataColumn.Currency = this.usa().sgb(bcd.pjn(197535746), dataColumn.Currency);
			dataColumn.Degree = this.usa().sgb(bcd.pjn(197535765), dataColumn.Degree);
			dataColumn.DisplayWidth = this.usa().sgb(bcd.pjn(197535782), dataColumn.DisplayWidth);
			dataColumn.DisplayOrder = this.usa().sgb(bcd.pjn(197535797), dataColumn.DisplayOrder);
			dataColumn.Mapped = this.usa().sgb(bcd.pjn(197535808), dataColumn.Mapped);
			dataColumn.Hyperlink = this.usa().sgb(bcd.pjn(197535829), dataColumn.Hyperlink);
			this.m_DataRecordSet.DataColumns.Add(dataColumn);
		}

		public void LoadPrimaryKey()
		{
			// The text is added only when dq.dix returns false for it; otherwise PrimaryKeys is
			// left unchanged.
			string text=this.usa().sgf();
			if (!dq.dix(text))
			{
				this.m_DataRecordSet.PrimaryKeys.Add(text);
			}
		}

		public void LoadRefreshConflict()
		{
			// Refresh conflicts and row maps share LoadRow and differ only in which list receives
			// the row.
			this.m_DataRecordSet.RefreshConflicts.Add(this.LoadRow());
		}

		public void LoadRowMap()
		{
			this.m_DataRecordSet.RowMaps.Add(this.LoadRow());
		}

		public Row LoadRow()
		{
			// The Row is built over the record set's wen() node, the same node this mapper was
			// constructed on.
			Row row=new Row(this.m_DataRecordSet.wen());
			row.RowID = this.usa().sgb(bcd.pjn(197535845), row.RowID);
			row.ShapeID = this.usa().sgb(bcd.pjn(197539635), row.ShapeID);
			row.PageID = this.usa().sgb(bcd.pjn(197539836), row.PageID);
			return row;
		}

		public void SaveADOData(string element)
		{
			// ADOData goes out through the three-argument uuh form with (boc)1, and LoadADOData
			// reads it back with sgg.
			this.usb().uuh(element, this.m_DataRecordSet.ADOData, (boc)1);
		}

		public void SaveAutoLinkComparison(string element)
		{
			AutoLinkComparison autoLinkComparison=this.m_DataRecordSet.AutoLinkComparison;
			// An empty ColumnName skips the whole element. A null ColumnName is not equal to
			// string.Empty, so it is still written.
			if (autoLinkComparison.ColumnName != string.Empty)
			{
				this.usb().uug(element, (boc)1);
				this.usb().uuh(bcd.pjn(197536108), autoLinkComparison.ColumnName);
				this.usb().uuh(bcd.pjn(197536125), (int)autoLinkComparison.ContextType);
				this.usb().uuh(bcd.pjn(197535883), autoLinkComparison.ContextTypeLabel);
				this.usb().uuh();
			}
		}

		public void SaveDataColumns(string element)
		{
			// When DataColumns.IsDefault is true, neither the sort settings nor any column is
			// written.
			if (!this.m_DataRecordSet.DataColumns.IsDefault)
			{
				this.usb().uug(element, (boc)1);
				DataColumnCollection dataColumns=this.m_DataRecordSet.DataColumns;
				this.usb().uuh(bcd.pjn(197535906), dataColumns.SortColumn);
				this.usb().uuh(bcd.pjn(197535923), dataColumns.SortAsc);
				// Every column is written inside the element started above, under the
				// pjn(197536794) key that FillKeyFunc also registers.
				this.SaveDataColumn(bcd.pjn(197536794));
				this.usb().uuh();
			}
		}

		public void SaveDataColumn(string element)
		{
			// Each column gets one element, in collection order, with the same keys LoadDataColumn
			// reads. Calendar, DataType and Currency use uug, and the rest use uuh.
			foreach (DataColumn dataColumn in this.m_DataRecordSet.DataColumns)
			{
				this.usb().uug(element, (boc)1);
				this.usb().uuh(bcd.pjn(197535941), dataColumn.ColumnNameID);
				this.usb().uuh(bcd.pjn(197532348), dataColumn.Name);
				this.usb().uuh(bcd.pjn(197541739), dataColumn.Label);
				this.usb().uuh(bcd.pjn(197535952), dataColumn.OrigLabel);
				this.usb().uuh(bcd.pjn(197527134), dataColumn.LangID);
				this.usb().uug(bcd.pjn(197541793), dataColumn.Calendar);
				this.usb().uug(bcd.pjn(197535968), dataColumn.DataType);
				this.usb().uuh(bcd.pjn(197535987), dataColumn.UnitType);
				this.usb().uug(bcd.pjn(197535746), dataColumn.Currency);
				this.usb().uuh(bcd.pjn(197535765), dataColumn.Degree);
				this.usb().uuh(bcd.pjn(197535782), dataColumn.DisplayWidth);
				this.usb().uuh(bcd.pjn(197535797), dataColumn.DisplayOrder);
				this.usb().uuh(bcd.pjn(197535808), dataColumn.Mapped);
				this.usb().uuh(bcd.pjn(197535829), dataColumn.Hyperlink);
				this.usb().uuh();
			}
		}

		public void SavePrimaryKey(string element)
		{
			// Each key is written by one three-argument uug call that carries the key text itself.
			// An empty PrimaryKeys list writes nothing.
			foreach (string item in this.m_DataRecordSet.PrimaryKeys)
			{
				this.usb().uug(element, item, (boc)1);
			}
		}

		public void SaveRefreshConflict(string element)
		{
			// Each row gets its own element, filled by SaveRow and ended by the argument-free
			// uuh(). An empty list writes nothing, and the same holds in SaveRowMap.
			foreach (Row row in this.m_DataRecordSet.RefreshConflicts)
			{
				this.usb().uug(element, (boc)1);
				this.SaveRow(row);
				this.usb().uuh();
			}
		}

		public void SaveRowMap(string element)
		{
			foreach (Row row in this.m_DataRecordSet.RowMaps)
			{
				this.usb().uug(element, (boc)1);
				this.SaveRow(row);
				this.usb().uuh();
			}
		}

		public void SaveRow(Row row)
		{
			// The write order differs from LoadRow, but each value goes under the same key LoadRow
			// reads it from, so the pairing holds.
			this.usb().uuh(bcd.pjn(197535845), row.RowID);
			this.usb().uuh(bcd.pjn(197539836), row.PageID);
			this.usb().uuh(bcd.pjn(197539635), row.ShapeID);
		}
	}
}
