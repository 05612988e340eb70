/*
 * Holds an entity rich value as an array of key and value attributes built from a rich value and
 * its structure. From pairs each read value with the structure key at the same position. GetAttr
 * finds an attribute by key name, and GetAttrStringValue returns its string. CellDataValue uses
 * that to show the "_DisplayString" attribute as the cell's text. A constructor must set the
 * sheets reference before From runs, because From reads the workbook's rich data through it.
 */
using Aspose.Cells.Serialization.Json;
using System;

namespace Aspose.Cells.RichDatas
{
    /// <summary>
    /// Represents a cell value that is an entity.
    /// </summary>
    public class EntityCellValue : CellRichValue
    {
        /// <summary>
        /// Filled by From or shared with a source by Clone; GetAttr and everything built on it read
        /// this array without a null check.
        /// </summary>
        internal CellRichValueAttribute[] _attrs;
        internal string _typeName;
        Metas.CellRichValueType _type;
        internal override Aspose.Cells.CellsSs.CellData CellDataValue
        {
            get
            {
                // With no display string attribute the property yields null rather than an empty
                // string value.
                var displayString = this.GetAttrStringValue("_DisplayString");
                if (displayString != null)
                {
                    Aspose.Cells.CellsSs.CellData cd = new Aspose.Cells.CellsSs.CellData();
                    cd.RawType = Aspose.Cells.CellsSs.RawCellValueType.String;
                    cd.Value = displayString;
                    return cd;
                }

                return null;
            }
        }
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal WorksheetCollection sheets;
        internal EntityCellValue(WorksheetCollection sheets)
        {
            this.sheets = sheets;
            this._type = Metas.CellRichValueType.Entity;
        }

        internal EntityCellValue(WorksheetCollection sheets, Aspose.Cells.Metas.CellRichValueType _type)
        {
            this.sheets = sheets;
            this._type = _type;
        }
        internal override CellRichValueAttribute GetAttr(string name)
        {
            // A linear scan in which the first attribute whose key name matches wins; null means
            // no such key.
            foreach (var item in _attrs)
            {
                if (item.Key.Name == name)
                {
                    return item;
                }
            }

            return null;
        }

        internal override string GetAttrStringValue(string name)
        {
            var attr = GetAttr(name);
            if (attr != null)
            {
                return attr.ReadValue;
            }

            return null;
        }

        internal override Metas.CellRichValueType Type => _type;

        internal virtual void Clone(EntityCellValue source, WorksheetCollection sheets)
        {
            // The attribute array is shared with the source rather than duplicated, so later
            // changes to its elements show in both objects.
            this._attrs = source._attrs;
            this._typeName = source._typeName;
            this._type = source._type;
        }

        internal override RichValue ToStructure(RichValueStructure valueStructure, RichDataSetting richDataSetting)
        {
            return null;
        }

        internal virtual void From(RichValue richValue)
        {
            var richDataSetting = sheets.RichData;
            var rs = richDataSetting.Structures[richValue.IndexOfStructure];
            // Sized by the read values, so the structure must hold at least that many keys, and
            // key i names value i. For example, values ["Paris", "FR"] against keys [Name, Code]
            // give the attributes Name=Paris and Code=FR.
            _attrs = new CellRichValueAttribute[richValue.ReadValues.Length];
            for (int i = 0; i < _attrs.Length; i++)
            {
                var rvk = rs.Keys[i];
                CellRichValueAttribute attr = new CellRichValueAttribute();
                attr.Key = rvk;
                attr.ReadValue = richValue.ReadValues[i];
                _attrs[i] = attr;
            }
        }
    }
}
