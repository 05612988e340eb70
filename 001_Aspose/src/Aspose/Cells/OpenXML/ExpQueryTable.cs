/*
 * Serializes one query table into a SpreadsheetML queryTable XML document. The constructor stores
 * the export context and the query table, and Write emits the root element with its attributes.
 * When either field list has entries, Write adds a queryTableRefresh child; WriteFields fills it
 * by calling WriteField once per field. The export context is read only for the main namespace
 * URI. Many settings are written only when they differ from the value the code leaves implicit, so
 * a table with every flag at that value yields a root carrying just its namespace, name,
 * autoFormatId and any growShrinkType or connectionId.
 */
using System;

using Aspose.Cells.Xml;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ole;
using Aspose.Cells.Ole.Excel;
using Aspose.Cells.Ole.Word;
using Aspose.Cells.Ole.Visio;
using Aspose.Cells.Ole.PowerPoint;
using Aspose.Cells.OleStd;
using Aspose.Cells.SpreadML.Mapping;
using Aspose.Cells.Tables;
using Aspose.Cells.Comment;
using Aspose.Cells.Schema;
using Aspose.Cells.Pivot;
using Aspose.Cells.Sparklines.Charts;
using Aspose.Cells.SmartTags;
using Aspose.Cells.Shapes;
using Aspose.Cells.Shapes.WebExtension.Taskspanes;
using Aspose.Cells.ExternalConnections;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.BZip2;
using Aspose.Cells.GS.System.Xml;
using Aspose.Cells.GS.System.Xml.Schema;
using Aspose.Cells.Threading;
using Aspose.Cells.HtmlConverter.Core;
using Aspose.Cells.GS.System;

using System.Xml;
using System.Xml.Schema;

using Aspose.Cells.GS;
using Aspose.Cells.NorneToystem;

using Aspose.Cells.Handlers;
using Aspose.Cells.Rendering;
using Aspose.Cells.AsposeIO;
using Aspose.Cells.AsposeIO.Excel;
using Aspose.Cells.Solving;
using Aspose.Cells.RdArrays;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Holds no state besides the two references set in the constructor and writes everything
    /// through the EntryWriter.Write override.
    /// </summary>
    internal class ExpQueryTable : EntryWriter
    {
        /// <summary>
        /// Source of every attribute and field list written; this class only reads it.
        /// </summary>
        private QueryTable _queryTable = null;
        /// <summary>
        /// Export context for the workbook being saved; Write reads only its SchemasHelper to get
        /// the main namespace URI.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DataExpWhole _expData = null;

        internal ExpQueryTable(DataExpWhole expData, QueryTable queryTable)
        {
            this._expData = expData;
            this._queryTable = queryTable;
        }

        /// <summary>
        /// All root attributes must be written before any child element starts, so the optional
        /// queryTableRefresh block comes last, after every flag.
        /// </summary>
        internal override void Write(Aspose.Cells.Xml.XmlTextWriter writer)
        {
            writer.WriteStartDocument(true);
            writer.WriteStartElement("queryTable", null);
            writer.WriteAttributeString("xmlns", this._expData.SchemasHelper.SpreadsheetmlMain);
            writer.WriteAttributeString("name", this._queryTable._Name);
            // Only InsertClear and OverwriteClear produce growShrinkType; any other value leaves
            // the attribute out.
            switch (this._queryTable.GrowShrinkType)
            {
                case GrowShrinkType.InsertClear:
                    writer.WriteAttributeString("growShrinkType", "insertClear");
                    break;
                case GrowShrinkType.OverwriteClear:
                    writer.WriteAttributeString("growShrinkType", "overwriteClear");
                    break;
            }

            // -1 marks a query table with no connection, and connectionId is then omitted.
            if (this._queryTable._ConnectionId != -1)
            {
                writer.WriteAttributeString("connectionId", OpenXMLUtil.CvtToString(this._queryTable._ConnectionId));
            }
            // autoFormatId is the one numeric setting written unconditionally.
            writer.WriteAttributeString("autoFormatId", OpenXMLUtil.CvtToString(this._queryTable._AutoFormatId));
            // The apply* flags, headers, backgroundRefresh and preserveFormatting are written only
            // when false, as "0". The other flags below are written only when true, as "1".
            if (!this._queryTable.ApplyNumberFormats)
            {
                writer.WriteAttributeString("applyNumberFormats", "0");
            }
            if (!this._queryTable.ApplyBorderFormats)
            {
                writer.WriteAttributeString("applyBorderFormats", "0");
            }
            if (!this._queryTable.ApplyFontFormats)
            {
                writer.WriteAttributeString("applyFontFormats", "0");
            }
            if (!this._queryTable.ApplyPatternFormats)
            {
                writer.WriteAttributeString("applyPatternFormats", "0");
            }
            if (!this._queryTable.ApplyAlignmentFormats)
            {
                writer.WriteAttributeString("applyAlignmentFormats", "0");
            }
            if (!this._queryTable.ApplyWidthHeightFormats)
            {
                writer.WriteAttributeString("applyWidthHeightFormats", "0");
            }
            if (!this._queryTable.HasHeaders)
            {
                writer.WriteAttributeString("headers", "0");
            }
            if (this._queryTable.HasRowNumbers)
            {
                writer.WriteAttributeString("rowNumbers", "1");
            }
            if (this._queryTable.DisableRefresh)
            {
                writer.WriteAttributeString("disableRefresh", "1");
            }
            if (this._queryTable.DisableEdit)
            {
                writer.WriteAttributeString("disableEdit", "1");
            }
            // IsAsync maps to backgroundRefresh, and only a false value reaches the output.
            if (!this._queryTable.IsAsync)
            {
                writer.WriteAttributeString("backgroundRefresh", "0");
            }
            if (this._queryTable.IsNewAsync)
            {
                writer.WriteAttributeString("firstBackgroundRefresh", "1");
            }
            if (this._queryTable.FillAdjacentFormulas)
            {
                writer.WriteAttributeString("fillFormulas", "1");
            }
            // DummyList is exported under the attribute name intermediate.
            if (this._queryTable.DummyList)
            {
                writer.WriteAttributeString("intermediate", "1");
            }
            if (this._queryTable.RefreshedOnLoad)
            {
                writer.WriteAttributeString("refreshOnLoad", "1");
            }
            if (!this._queryTable.PreserveFormatting)
            {
                writer.WriteAttributeString("preserveFormatting", "0");
            }
            // The sense is inverted here: SaveData false becomes removeDataOnSave="1".
            if (!this._queryTable.SaveData)
            {
                writer.WriteAttributeString("removeDataOnSave", "1");
            }
            // Null and empty lists count the same. Example: no live fields and one deleted field
            // still produce queryTableRefresh, containing nextId and only a
            // queryTableDeletedFields child.
            if (((this._queryTable._queryTableDeletedFields != null) && (this._queryTable._queryTableDeletedFields.Count != 0)) || ((this._queryTable._queryTableFields != null) && (this._queryTable._queryTableFields.Count != 0)))
            {
                writer.WriteStartElement("queryTableRefresh");
                writer.WriteAttributeString("nextId", OpenXMLUtil.CvtToString(this._queryTable._NextId));
                // A side with zero unbound columns leaves out its attribute.
                if (this._queryTable._CcolExtraLeft != 0)
                {
                    writer.WriteAttributeString("unboundColumnsLeft", OpenXMLUtil.CvtToString(this._queryTable._CcolExtraLeft));
                }
                if (this._queryTable._CcolExtraRight != 0)
                {
                    writer.WriteAttributeString("unboundColumnsRight", OpenXMLUtil.CvtToString(this._queryTable._CcolExtraRight));
                }
                // Live fields are written before deleted fields. Each guard repeats the null and
                // empty test, so an empty list never produces an empty container.
                if ((this._queryTable._queryTableFields != null) && (this._queryTable._queryTableFields.Count != 0))
                {
                    this.WriteFields(writer, this._queryTable._queryTableFields, true);
                }
                if ((this._queryTable._queryTableDeletedFields != null) && (this._queryTable._queryTableDeletedFields.Count != 0))
                {
                    this.WriteFields(writer, this._queryTable._queryTableDeletedFields, false);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Writes one container whose count attribute equals the number of children that follow.
        /// isFields picks both the container name and the child element name passed to WriteField.
        /// </summary>
        private void WriteFields(Aspose.Cells.Xml.XmlTextWriter writer, QueryTableFieldCollection fields, bool isFields)
        {
            string localname = isFields ? "queryTableField" : "deletedField";
            writer.WriteStartElement(isFields ? "queryTableFields" : "queryTableDeletedFields");
            writer.WriteAttributeString("count", OpenXMLUtil.CvtToString(fields.Count));
            for (int i = 0; i < fields.Count; i++)
            {
                WriteField(writer, fields[i], isFields, localname);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Deleted fields get only a name, and only when it is non-empty. id, dataBound,
        /// tableColumnId, clipped, rowNumbers and fillFormulas are written only for live fields.
        /// </summary>
        private void WriteField(Aspose.Cells.Xml.XmlTextWriter writer, QueryTableField field, bool isFields, string node)
        {
            writer.WriteStartElement(node);
            if (isFields)
            {
                writer.WriteAttributeString("id", OpenXMLUtil.CvtToString(field._Id));
            }
            if (!string.IsNullOrEmpty(field._Name))
            {
                writer.WriteAttributeString("name", field._Name);
            }
            if (isFields)
            {
                // A user-defined field is written as dataBound="0".
                if (field.IsUserdefined)
                {
                    writer.WriteAttributeString("dataBound", "0");
                }
                // -1 means the field is not tied to a table column.
                if (field._TableColumnId != -1)
                {
                    writer.WriteAttributeString("tableColumnId", OpenXMLUtil.CvtToString(field._TableColumnId));
                }
                if (field.IsClipped)
                {
                    writer.WriteAttributeString("clipped", "1");
                }
                if (field.RowNumbers)
                {
                    writer.WriteAttributeString("rowNumbers", "1");
                }
                if (field.FillFormulas)
                {
                    writer.WriteAttributeString("fillFormulas", "1");
                }
            }
            writer.WriteEndElement();
        }

    }

}
