/*
 * Provides static helpers that build CellsException values, forward list-style reading to the
 * OpenXML text-body reader, and convert special value types into cell data.
 */
using System;
using Aspose.Cells.CellsSs;
namespace Aspose.Cells
{
    class PalInternal
    {
        public static CellsException BuildCellsException(ExceptionType code, String message)
        {
            return new CellsException(code, message);
        }

        public static CellsException BuildCellsException(ExceptionType code, String message, Exception e)
        {
            return new CellsException(code, message, e);
        }

        internal static void ReadLstStyle(Aspose.Cells.Drawing.Texts.LevelTextStyleCollection styles,
                Aspose.Cells.Drawing.Texts.FontSettingCollection txo)
        {
            OpenXML.ImpShapeTextBody.ReadLstStyle(styles, txo);
        }

        /// <summary>
        /// A decimal is passed as an invariant-culture string, so 1.5m always becomes "1.5"
        /// whatever the current culture. A DateTimeOffset is stored through its DateTime part,
        /// which drops the offset. A false return tells the caller to handle the value itself.
        /// </summary>
        internal static bool ToCellData(CellData buffer, TypeCode valueType, Object objectValue, bool checkRK)
        {
            if (valueType == TypeCode.Decimal)
            {
                RKHelper.ToCellData(((decimal)objectValue).ToString(System.Globalization.CultureInfo.InvariantCulture), buffer);
                return true;
            }
            else if (objectValue is DateTimeOffset)
            {
                buffer.ParseValue(TypeCode.DateTime, ((DateTimeOffset)objectValue).DateTime, checkRK);
                return true;
            }
            return false;
        }
    }
}
