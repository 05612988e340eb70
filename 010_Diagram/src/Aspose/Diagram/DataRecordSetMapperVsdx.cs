/*
 * Fills one DataRecordSet from its element. ReadAttributes copies the set's attributes, and
 * separate handlers cover each child: the relationship id, auto-link settings, column sort
 * settings, individual columns, primary keys, refresh conflicts and row maps. Most reads pass the
 * current value as the fallback. Columns and rows are created fresh for each element and appended,
 * while AutoLinkComparison and the column collection are updated in place.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class DataRecordSetMapperVsdx : MapperTreeNodeVsdx
    {
        private Diagram m_diagram;
        private DataRecordSet m_set;

        public DataRecordSetMapperVsdx(Diagram diagram, DataRecordSet set, XmlHelper xmlHelper) :
            base(set.GetMother(), xmlHelper)
        {
            m_diagram = diagram;
            m_set = set;

            // The handlers must be registered in the constructor, before Load is called by the
            // parent mapper.
            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            // "DataColumn" is registered as its own key next to "DataColumns", so individual
            // columns are handled apart from the sort attributes.
            m_KeyFunc.Add("Relationship", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadRelId))
                .Add("AutoLinkComparison", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadAutoLinkComparison))
                .Add("DataColumns", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataColumns))
                .Add("DataColumn", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataColumn))
                .Add("PrimaryKey", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadPrimaryKey))
                .Add("RefreshConflict", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadRefreshConflict))
                .Add("RowMap", new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadRowMap));
        }

        protected override void ReadAttributes()
        {
            m_set.ID = XmlHelperVsdx.GetAttributeStr("ID", m_set.ID);
            m_set.ConnectionID = XmlHelperVsdx.GetAttributeStr("ConnectionID", m_set.ConnectionID);
            m_set.Command = XmlHelperVsdx.GetAttributeStr("Command", m_set.Command);
            // Options is read as an integer and cast to the enum; the fallback is the current
            // Options value cast to Int32.
            m_set.Options = (OptionsValue)XmlHelperVsdx.GetAttributeInt("Options", (Int32)m_set.Options);
            m_set.TimeRefreshed = XmlHelperVsdx.GetAttributeStr("TimeRefreshed", m_set.TimeRefreshed);
            m_set.NextRowID = XmlHelperVsdx.GetAttributeStr("NextRowID", m_set.NextRowID);
            m_set.Name = XmlHelperVsdx.GetAttributeStr("Name", m_set.Name);
            m_set.RowOrder = XmlHelperVsdx.GetAttributeStr("RowOrder", m_set.RowOrder);
            m_set.RefreshOverwriteAll = XmlHelperVsdx.GetAttributeStr("RefreshOverwriteAll", m_set.RefreshOverwriteAll);
            m_set.RefreshNoReconciliationUI = XmlHelperVsdx.GetAttributeStr("RefreshNoReconciliationUI", m_set.RefreshNoReconciliationUI);
            m_set.RefreshInterval = XmlHelperVsdx.GetAttributeStr("RefreshInterval", m_set.RefreshInterval);
            m_set.ReplaceLinks = XmlHelperVsdx.GetAttributeStr("ReplaceLinks", m_set.ReplaceLinks);
            m_set.Checksum = XmlHelperVsdx.GetAttributeStr("Checksum", m_set.Checksum);
        }

        public void LoadRelId()
        {
            // When the Id attribute is absent, an empty string is passed to SetRelId.
            m_set.SetRelId(XmlHelperVsdx.GetAttributeStr("Id", string.Empty));
        }

        public void LoadAutoLinkComparison()
        {
            // The existing AutoLinkComparison object is modified in place, so its absent
            // attributes keep their earlier values.
            AutoLinkComparison autoLink = m_set.AutoLinkComparison;
            autoLink.ColumnName = XmlHelperVsdx.GetAttributeStr("ColumnName", autoLink.ColumnName);
            // ContextType follows the same integer-to-enum round trip as Options.
            autoLink.ContextType = (ContextTypeValue)XmlHelperVsdx.GetAttributeInt("ContextType", (Int32)autoLink.ContextType);
            autoLink.ContextTypeLabel = XmlHelperVsdx.GetAttributeStr("ContextTypeLabel", autoLink.ContextTypeLabel);
        }

        public void LoadDataColumns()
        {
            DataColumnCollection columns = m_set.DataColumns;

            // The DataColumns element supplies only the sort settings; its columns arrive through
            // LoadDataColumn.
            columns.SortColumn = XmlHelperVsdx.GetAttributeStr("SortColumn", columns.SortColumn);
            columns.SortAsc = XmlHelperVsdx.GetAttributeStr("SortAsc", columns.SortAsc);
        }

        public void LoadDataColumn()
        {
            // Each column is built on a node created by the column collection and is added only
            // after all of its attributes are read.
            DataColumn column = new DataColumn(m_set.DataColumns.CreateChildNode());

            column.ColumnNameID = XmlHelperVsdx.GetAttributeStr("ColumnNameID", column.ColumnNameID);
            column.Name = XmlHelperVsdx.GetAttributeStr("Name", column.Name);
            column.Label = XmlHelperVsdx.GetAttributeStr("Label", column.Label);
            column.OrigLabel = XmlHelperVsdx.GetAttributeStr("OrigLabel", column.OrigLabel);
            // LangID uses an empty-string fallback passed to LanguageHelper.Parse, not the
            // column's current value as the other attributes do.
            column.LangID = LanguageHelper.Parse(XmlHelperVsdx.GetAttributeStr("LangID", string.Empty));
            column.Calendar = XmlHelperVsdx.GetAttributeStr("Calendar", column.Calendar);
            column.DataType = XmlHelperVsdx.GetAttributeStr("DataType", column.DataType);
            column.UnitType = XmlHelperVsdx.GetAttributeStr("UnitType", column.UnitType);
            column.Currency = XmlHelperVsdx.GetAttributeStr("Currency", column.Currency);
            column.Degree = XmlHelperVsdx.GetAttributeStr("Degree", column.Degree);
            column.DisplayWidth = XmlHelperVsdx.GetAttributeStr("DisplayWidth", column.DisplayWidth);
            column.DisplayOrder = XmlHelperVsdx.GetAttributeStr("DisplayOrder", column.DisplayOrder);
            column.Mapped = XmlHelperVsdx.GetAttributeStr("Mapped", column.Mapped);
            column.Hyperlink = XmlHelperVsdx.GetAttributeStr("Hyperlink", column.Hyperlink);

            // Columns are appended in the order their elements are handled.
            m_set.DataColumns.Add(column);
        }

        public void LoadPrimaryKey()
        {
            string primaryKey = XmlHelperVsdx.GetAttributeStr("ColumnNameID", string.Empty);

            // A missing or empty ColumnNameID is skipped, so no blank keys are stored; repeated
            // names are not filtered.
            if (!string.IsNullOrEmpty(primaryKey))
            {
                m_set.PrimaryKeys.Add(primaryKey);
            }
        }

        public void LoadRefreshConflict()
        {
            // Refresh conflicts and row maps share LoadRow, so both hold the same three string
            // identifiers.
            m_set.RefreshConflicts.Add(LoadRow());
        }

        public void LoadRowMap()
        {
            m_set.RowMaps.Add(LoadRow());
        }

        public Row LoadRow()
        {
            // Every call builds a new Row, so each element adds a separate entry.
            Row row = new Row(m_set.GetMother());

            row.RowID = XmlHelperVsdx.GetAttributeStr("RowID", row.RowID);
            row.ShapeID = XmlHelperVsdx.GetAttributeStr("ShapeID", row.ShapeID);
            row.PageID = XmlHelperVsdx.GetAttributeStr("PageID", row.PageID);

            return row;
        }
    }
}
