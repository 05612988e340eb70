/*
 * Represents a linked entity whose attributes may live in another cached rich value, referenced by
 * Index. From reads the "%cvi" attribute into Index. GetAttr searches this object's own attributes
 * and, when a link is set, looks the name up in the linked entity through the workbook's rich
 * data.
 */
using Aspose.Cells.Serialization.Json;

namespace Aspose.Cells.RichDatas
{
    internal class LinkEntityCellValue : EntityCellValue
    {
        internal int Index;

        internal LinkEntityCellValue(WorksheetCollection sheets) : base(sheets)
        {
            // -1 means no link, so only the object's own attributes are searched.
            Index = -1;
        }

        internal override CellRichValueAttribute GetAttr(string name)
        {
            // Own attributes are searched when no link is set or when more than three attributes
            // are held; otherwise the lookup goes straight to the linked value.
            if (Index == -1 || _attrs.Length > 3)
            {
                var attr = base.GetAttr(name);
                if (attr != null)
                {
                    return attr;
                }
            }
            if (Index != -1)
            {
                var v = sheets.RichData.GetValueMetadata(Index, sheets);
                // Only an entity target can supply attributes, so a missing or non-entity target
                // yields null.
                if (v==null||v.Type != Metas.CellRichValueType.Entity)
                {
                    return null;
                }
                EntityCellValue ec = v as EntityCellValue;
                var attr = ec.GetAttr(name);
                return attr;
            }
            return null;
        }

        internal override void From(RichValue richValue)
        {
            base.From(richValue);
            var attr = base.GetAttr("%cvi");
            if (attr != null)
            {
                this.Index = int.Parse(attr.ReadValue);
            }
        }

        internal override void Clone(EntityCellValue source, WorksheetCollection sheets)
        {
            LinkEntityCellValue lec = (LinkEntityCellValue)source;
            this.Index = lec.Index;
        }
    }
}
