/*
 * Represents a cell error carried as rich data, converting between the keys and values of a rich
 * value and an error type with an optional sub type and, for spills, row and column offsets.
 * Create maps a numeric code to a shared instance. Spills are the exception and get a fresh
 * object, because they carry per-cell offsets. ToStructure writes the keys in a fixed order.
 * FromRichValue reads them back in two passes, first the error type and then the remaining keys,
 * and never changes the fields of a shared instance.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Metas;
using Aspose.Cells.Serialization.Json;
using System.Collections.Generic;

namespace Aspose.Cells.RichDatas
{
    internal class ErrorCellValue : CellRichValue
    {
        /// <summary>
        /// Shared instances that Create returns for errors without per-cell data; every cell with
        /// that error uses the same object, so their fields must stay unchanged.
        /// </summary>
        internal static ErrorCellValue Blocked = new ErrorCellValue(ErrorCellValueType.Blocked);
        internal static ErrorCellValue Busy = new ErrorCellValue(ErrorCellValueType.Busy);
        internal static ErrorCellValue Calc = new ErrorCellValue(ErrorCellValueType.Calc);
        internal static ErrorCellValue Connect = new ErrorCellValue(ErrorCellValueType.Connect);
        internal static ErrorCellValue NameError = new ErrorCellValue(ErrorCellValueType.Name);
        internal static ErrorCellValue Field = new ErrorCellValue(ErrorCellValueType.Field);
        internal static ErrorCellValue Unknown = new ErrorCellValue(ErrorCellValueType.Unknown);
        internal static ErrorCellValue TimeOut = new ErrorCellValue(ErrorCellValueType.TimeOut);

        internal static ErrorCellValue External = new ErrorCellValue(ErrorCellValueType.External);

        /// <summary>
        /// Codes not listed, negative ones included, fall back to Unknown; for example 4 yields
        /// NameError, and 8 yields a new spill value each time.
        /// </summary>
        internal static ErrorCellValue Create(int type)
        {
            switch (type)
            {
                case 10:
                    return Blocked;
                case 14:
                    return Busy;
                case 13:
                    return Calc;
                case 9:
                    return Connect;
                case 4:
                    return NameError;
                case 12:
                    return Field;
                case 8:
                    return new SpillErrorCellValue();
                case 19:
                    return TimeOut;
                case 18:
                    return External;
                default:
                    return Unknown;
            }
        }
        internal override Metas.CellRichValueType Type => CellRichValueType.Error;

        /// <summary>
        /// Unknown unless a constructor sets it.
        /// </summary>
        internal ErrorCellValueType errorType = ErrorCellValueType.Unknown;

        /// <summary>
        /// -1 means no sub type, and ToStructure then leaves the subType key out.
        /// </summary>
        internal int subType = -1;

        internal ErrorCellValue(ErrorCellValueType errorType)
        {
            this.errorType = errorType;
        }
        internal ErrorCellValue(ErrorCellValueType errorType, int subType)
        {
            this.errorType = errorType;
            this.subType = subType;
        }
        /// <summary>
        /// Represents the error type of the cell.
        /// </summary>
        public override ErrorCellValueType ErrorValue => this.errorType;

        internal override RichValue ToStructure(RichValueStructure s, RichDataSetting richDataSetting)
        {
            s._Name = "_error";
            s._keys = new List<RichValueKey>();
            List<string> values = new List<string>();
            RichValueKey rk = null;
            // A spill writes colOffset before errorType and rwOffset after it. A spill with column
            // offset 2 and row offset 3 therefore gives the values ["2", integer error type, "3"],
            // plus the sub type last when one is set.
            if (errorType == ErrorCellValueType.Spill)
            {
                SpillErrorCellValue sev = this as SpillErrorCellValue;
                rk = new RichValueKey("colOffset", RichValueKeyType.ColOffset, RichValueValueType.IsInteger);
                s._keys.Add(rk);
                values.Add(PalFormatter.IntToStr(sev._colOffset));
            }
            rk = new RichValueKey("errorType", RichValueKeyType.ErrorType, RichValueValueType.IsInteger);
            s._keys.Add(rk);
            values.Add(PalFormatter.IntToStr((int)this.ErrorValue));

            if (errorType == ErrorCellValueType.Spill)
            {
                SpillErrorCellValue sev = this as SpillErrorCellValue;
                rk = new RichValueKey("rwOffset", RichValueKeyType.RwOffset, RichValueValueType.IsInteger);
                s._keys.Add(rk);
                values.Add(PalFormatter.IntToStr(sev._rwOffset));
            }
            if (subType != -1)
            {
                rk = new RichValueKey("subType", RichValueKeyType.SubType, RichValueValueType.IsInteger);
                s._keys.Add(rk);
                values.Add(PalFormatter.IntToStr(subType));
            }
            // Copies the collected strings into the array the rich value holds, so keys and values
            // line up by position.
            var sa = new string[values.Count];
            int ii = 0;
            foreach (var item in values)
            {
                sa[ii++] = item;
            }

            RichValue value = new RichValue();
            value.ReadValues = sa;
            return value;
        }
        internal static ErrorCellValue FromRichValue(WorksheetCollection sheets, RichValue richValue)
        {
            // The value's structure supplies the key for each read value at the same position.
            var rs = sheets.RichData.Structures[richValue.IndexOfStructure];

            ErrorCellValue error = null;
            SpillErrorCellValue sev = null;
            // The first pass finds the error type so the second knows whether offsets apply; with
            // several errorType keys the last one wins, and a non-numeric value makes int.Parse
            // throw.
            for (int i = 0; i < rs.Keys.Count; i++)
            {
                var key = rs.Keys[i];
                if (key.KeyType == RichValueKeyType.ErrorType)
                {
                    error = ErrorCellValue.Create(int.Parse(richValue.ReadValues[i]));
                }
            }
            if (error != null && error.ErrorValue == ErrorCellValueType.Spill)
            {
                sev = error as SpillErrorCellValue;
            }
            // Without an errorType key nothing can be built, and null is returned.
            if (error == null) return error;
            for (int i = 0; i < rs.Keys.Count; i++)
            {
                var key = rs.Keys[i];
                if (key.KeyType == RichValueKeyType.ErrorType)
                {
                }
                else if (key.KeyType == RichValueKeyType.RwOffset)
                {
                    // Offsets are stored only for spill errors; for other errors these keys are
                    // ignored.
                    if (sev != null) sev._rwOffset = int.Parse(richValue.ReadValues[i]);
                }
                else if (key.KeyType == RichValueKeyType.ColOffset)
                {
                    if (sev != null) sev._colOffset = int.Parse(richValue.ReadValues[i]);
                }
                else if (key.KeyType == RichValueKeyType.SubType)
                {
                    // A spill takes the sub type on its own fresh object, while any other error
                    // gets a new instance, since the one from Create is shared and setting its
                    // subType would change every cell that uses it.
                    if (sev != null) sev.subType = int.Parse(richValue.ReadValues[i]);
                    else if (error != null) error = new ErrorCellValue(error.errorType, int.Parse(richValue.ReadValues[i]));
                }
            }

            return error;
        }

        public override string ToString()
        {
            // Takes the display text from the formula error node matching the error type and
            // combines it with the VM index.
            return "CellRichErrorValue(VM:" + PalFormatter.IntToStr(VM) + ";" + FormulaNodeError.GetInstance(this.errorType).ErrorString + ")";
        }
    }
}
