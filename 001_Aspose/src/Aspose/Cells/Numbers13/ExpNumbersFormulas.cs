/*
 * Exports cell formulas into a message tree. Each sheet's tree is looked up in a hashtable of
 * trees by a key containing "Index/Tables/DataList-" plus that sheet's formula table ID. Under
 * ".TST.TableDataList", list entries are either appended with a new formula key or have a counter
 * field raised for an existing key, and every edit ends by recomputing the tree's sizes.
 * ProcessFormula appends the entry and stores a new build-info object in numbersRelInfo. It then
 * uses that object to turn the cell's binary formula into text, following a reference token back
 * to a range header cell when present. GetFuncIndexByName gives the numeric code for a function
 * name.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Instances carry state only through numbersRelInfo; the tree helpers and the function-name
    /// table are static.
    /// </summary>
    internal class ExpNumbersFormulas
    {
        /// <summary>
        /// Replaced on every ProcessFormula call and pointing back to this object through Owner, so
        /// it describes only the most recently converted formula.
        /// </summary>
        internal ExpNumbersFormulaBuildRelInfo numbersRelInfo;

        /// <summary>
        /// Finds the list entry whose first field equals formulaKey and adds one to its second
        /// field; e.g. an entry (7, 2) with formulaKey 7 becomes (7, 3). Only the first match
        /// changes; if nothing matches, the list stays as is but sizes are still recomputed.
        /// </summary>
        internal static void UpdateTSTTableDataListListEntry(MessageTreeNode root, int formulaKey)
        {
            //find a node with specific field info value
            AbstractMessage abstractMessage = MessageTreeNode.FindMassage(root, ".TST.TableDataList");
            // Each child is cast to StandardMessage and its first two fields to StandardFieldInfo,
            // so every entry under the list must have that shape.
            foreach (StandardMessage stdMessage in abstractMessage.mesgs)
            {
                // The stored key is unboxed as uint before being compared with the int formulaKey.
                if ((uint)((StandardFieldInfo)stdMessage.fields[0]).value == formulaKey)
                {
                    ((StandardFieldInfo)stdMessage.fields[1]).value = (uint)((StandardFieldInfo)stdMessage.fields[1]).value + 1;
                    // The entry's cached size must follow the edited value before the whole tree
                    // is recomputed below.
                    stdMessage.size = stdMessage.GetSize();
                    break;
                }
            }

            //update size
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Appends a new list entry carrying startFormulaKey under ".TST.TableDataList" and
        /// refreshes sizes; no check is made for an entry that already has the same key.
        /// </summary>
        internal static void AddTSTTableDataListListEntry(MessageTreeNode root, int startFormulaKey)
        {
            StandardMessage newStandardMessage = MessageMgr.Add_TableDataList_ListEntry_Formula_Msg(
                 "TST.TableDataList.ListEntry",
                 startFormulaKey);

            MessageTreeNode.FindAndInsertMassage(root, ".TST.TableDataList", ".TST.TableDataList", newStandardMessage, -1);
            // Needed after each insertion because the new entry enlarges every enclosing message.
            MessageTreeNode.ReCalculateSize(root);
        }

        /// <summary>
        /// Maps a function name to its numeric code. Matching is exact and case-sensitive, so "sum"
        /// or "SUM " reach the default branch. The codes are not contiguous: 64 and 73 are unused,
        /// and after SUM at 168 the values jump to 185 and beyond, e.g. "SUBTOTAL" gives 316.
        /// </summary>
        internal static uint GetFuncIndexByName(string functionName)
        {
            uint funcIndex = 0;
            switch (functionName)
            {
                case "ABS": funcIndex = 1; break;
                case "ACCRINT": funcIndex = 2; break;
                case "ACCRINTM": funcIndex = 3; break;
                case "ACOS": funcIndex = 4; break;
                case "ACOSH": funcIndex = 5; break;
                case "ADDRESS": funcIndex = 6; break;
                case "AND": funcIndex = 7; break;
                case "AREAS": funcIndex = 8; break;
                case "ASIN": funcIndex = 9; break;
                case "ASINH": funcIndex = 10; break;
                case "ATAN": funcIndex = 11; break;
                case "ATAN2": funcIndex = 12; break;
                case "ATANH": funcIndex = 13; break;
                case "AVEDEV": funcIndex = 14; break;
                case "AVERAGE": funcIndex = 15; break;
                case "AVERAGEA": funcIndex = 16; break;
                case "CEILING": funcIndex = 17; break;
                case "CHAR": funcIndex = 18; break;
                case "CHOOSE": funcIndex = 19; break;
                case "CLEAN": funcIndex = 20; break;
                case "CODE": funcIndex = 21; break;
                case "COLUMN": funcIndex = 22; break;
                case "COLUMNS": funcIndex = 23; break;
                case "COMBIN": funcIndex = 24; break;
                case "CONCATENATE": funcIndex = 25; break;
                case "CONFIDENCE": funcIndex = 26; break;
                case "CORREL": funcIndex = 27; break;
                case "COS": funcIndex = 28; break;
                case "COSH": funcIndex = 29; break;
                case "COUNT": funcIndex = 30; break;
                case "COUNTA": funcIndex = 31; break;
                case "COUNTBLANK": funcIndex = 32; break;
                case "COUNTIF": funcIndex = 33; break;
                case "COUPDAYBS": funcIndex = 34; break;
                case "COUPDAYS": funcIndex = 35; break;
                case "COUPDAYSNC": funcIndex = 36; break;
                case "COUPNUM": funcIndex = 37; break;
                case "COVAR": funcIndex = 38; break;
                case "DATE": funcIndex = 39; break;
                case "DATEDIF": funcIndex = 40; break;
                case "DAY": funcIndex = 41; break;
                case "DB": funcIndex = 42; break;
                case "DDB": funcIndex = 43; break;
                case "DEGREES": funcIndex = 44; break;
                case "DISC": funcIndex = 45; break;
                case "DOLLAR": funcIndex = 46; break;
                case "EDATE": funcIndex = 47; break;
                case "EVEN": funcIndex = 48; break;
                case "EXACT": funcIndex = 49; break;
                case "EXP": funcIndex = 50; break;
                case "FACT": funcIndex = 51; break;
                case "FALSE": funcIndex = 52; break;
                case "FIND": funcIndex = 53; break;
                case "FIXED": funcIndex = 54; break;
                case "FLOOR": funcIndex = 55; break;
                case "FORECAST": funcIndex = 56; break;
                case "FV": funcIndex = 57; break;
                case "GCD": funcIndex = 58; break;
                case "HLOOKUP": funcIndex = 59; break;
                case "HOUR": funcIndex = 60; break;
                case "HYPERLINK": funcIndex = 61; break;
                case "IF": funcIndex = 62; break;
                case "INDEX": funcIndex = 63; break;
                case "INT": funcIndex = 65; break;
                case "INTERCEPT": funcIndex = 66; break;
                case "IPMT": funcIndex = 67; break;
                case "IRR": funcIndex = 68; break;
                case "ISBLANK": funcIndex = 69; break;
                case "ISERROR": funcIndex = 70; break;
                case "ISEVEN": funcIndex = 71; break;
                case "ISODD": funcIndex = 72; break;
                case "LARGE": funcIndex = 74; break;
                case "LCM": funcIndex = 75; break;
                case "LEFT": funcIndex = 76; break;
                case "LEN": funcIndex = 77; break;
                case "LN": funcIndex = 78; break;
                case "LOG": funcIndex = 79; break;
                case "LOG10": funcIndex = 80; break;
                case "LOOKUP": funcIndex = 81; break;
                case "LOWER": funcIndex = 82; break;
                case "MATCH": funcIndex = 83; break;
                case "MAX": funcIndex = 84; break;
                case "MAXA": funcIndex = 85; break;
                case "MEDIAN": funcIndex = 86; break;
                case "MID": funcIndex = 87; break;
                case "MIN": funcIndex = 88; break;
                case "MINA": funcIndex = 89; break;
                case "MINUTE": funcIndex = 90; break;
                case "MIRR": funcIndex = 91; break;
                case "MOD": funcIndex = 92; break;
                case "MODE": funcIndex = 93; break;
                case "MONTH": funcIndex = 94; break;
                case "MROUND": funcIndex = 95; break;
                case "NOT": funcIndex = 96; break;
                case "NOW": funcIndex = 97; break;
                case "NPER": funcIndex = 98; break;
                case "NPV": funcIndex = 99; break;
                case "ODD": funcIndex = 100; break;
                case "OFFSET": funcIndex = 101; break;
                case "OR": funcIndex = 102; break;
                case "PERCENTILE": funcIndex = 103; break;
                case "PI": funcIndex = 104; break;
                case "PMT": funcIndex = 105; break;
                case "POISSON": funcIndex = 106; break;
                case "POWER": funcIndex = 107; break;
                case "PPMT": funcIndex = 108; break;
                case "PRICE": funcIndex = 109; break;
                case "PRICEDISC": funcIndex = 110; break;
                case "PRICEMAT": funcIndex = 111; break;
                case "PROB": funcIndex = 112; break;
                case "PRODUCT": funcIndex = 113; break;
                case "PROPER": funcIndex = 114; break;
                case "PV": funcIndex = 115; break;
                case "QUOTIENT": funcIndex = 116; break;
                case "RADIANS": funcIndex = 117; break;
                case "RAND": funcIndex = 118; break;
                case "RANDBETWEEN": funcIndex = 119; break;
                case "RANK": funcIndex = 120; break;
                case "RATE": funcIndex = 121; break;
                case "REPLACE": funcIndex = 122; break;
                case "REPT": funcIndex = 123; break;
                case "RIGHT": funcIndex = 124; break;
                case "ROMAN": funcIndex = 125; break;
                case "ROUND": funcIndex = 126; break;
                case "ROUNDDOWN": funcIndex = 127; break;
                case "ROUNDUP": funcIndex = 128; break;
                case "ROW": funcIndex = 129; break;
                case "ROWS": funcIndex = 130; break;
                case "SEARCH": funcIndex = 131; break;
                case "SECOND": funcIndex = 132; break;
                case "SIGN": funcIndex = 133; break;
                case "SIN": funcIndex = 134; break;
                case "SINH": funcIndex = 135; break;
                case "SLN": funcIndex = 136; break;
                case "SLOPE": funcIndex = 137; break;
                case "SMALL": funcIndex = 138; break;
                case "SQRT": funcIndex = 139; break;
                case "STDEV": funcIndex = 140; break;
                case "STDEVA": funcIndex = 141; break;
                case "STDEVP": funcIndex = 142; break;
                case "STDEVPA": funcIndex = 143; break;
                case "SUBSTITUTE": funcIndex = 144; break;
                case "SUMIF": funcIndex = 145; break;
                case "SUMPRODUCT": funcIndex = 146; break;
                case "SUMSQ": funcIndex = 147; break;
                case "SYD": funcIndex = 148; break;
                case "T": funcIndex = 149; break;
                case "TAN": funcIndex = 150; break;
                case "TANH": funcIndex = 151; break;
                case "TIME": funcIndex = 152; break;
                case "TIMEVALUE": funcIndex = 153; break;
                case "TODAY": funcIndex = 154; break;
                case "TRIM": funcIndex = 155; break;
                case "TRUE": funcIndex = 156; break;
                case "TRUNC": funcIndex = 157; break;
                case "UPPER": funcIndex = 158; break;
                case "VALUE": funcIndex = 159; break;
                case "VAR": funcIndex = 160; break;
                case "VARA": funcIndex = 161; break;
                case "VARP": funcIndex = 162; break;
                case "VARPA": funcIndex = 163; break;
                case "VDB": funcIndex = 164; break;
                case "VLOOKUP": funcIndex = 165; break;
                case "WEEKDAY": funcIndex = 166; break;
                case "YEAR": funcIndex = 167; break;
                case "SUM": funcIndex = 168; break;
                case "EFFECT": funcIndex = 185; break;
                case "NOMINAL": funcIndex = 186; break;
                case "NORMDIST": funcIndex = 187; break;
                case "NORMSDIST": funcIndex = 188; break;
                case "NORMINV": funcIndex = 189; break;
                case "NORMSINV": funcIndex = 190; break;
                case "DURATION": funcIndex = 194; break;
                case "ERF": funcIndex = 196; break;
                case "ERFC": funcIndex = 197; break;
                case "CUMIPMT": funcIndex = 201; break;
                case "CUMPRINC": funcIndex = 202; break;
                case "EOMONTH": funcIndex = 203; break;
                case "WEEKNUM": funcIndex = 206; break;
                case "EXPONDIST": funcIndex = 213; break;
                case "SUMX2MY2": funcIndex = 216; break;
                case "SUMX2PY2": funcIndex = 217; break;
                case "SUMXMY2": funcIndex = 218; break;
                case "PERCENTRANK": funcIndex = 226; break;
                case "DATEVALUE": funcIndex = 228; break;
                case "COUNTIFS": funcIndex = 233; break;
                case "IFERROR": funcIndex = 235; break;
                case "BINOMDIST": funcIndex = 242; break;
                case "PERMUT": funcIndex = 245; break;
                case "MULTINOMIAL": funcIndex = 250; break;
                case "CONVERT": funcIndex = 255; break;
                case "BETADIST": funcIndex = 258; break;
                case "NETWORKDAYS": funcIndex = 260; break;
                case "DAYS360": funcIndex = 261; break;
                case "HARMEAN": funcIndex = 262; break;
                case "GEOMEAN": funcIndex = 263; break;
                case "DEC2HEX": funcIndex = 264; break;
                case "DEC2BIN": funcIndex = 265; break;
                case "DEC2OCT": funcIndex = 266; break;
                case "SUBTOTAL": funcIndex = 316; break;

                // Any name not listed throws instead of falling through, so no call ever returns
                // the initial 0.
                default:
                    throw new CellsException(ExceptionType.IO, "Unsupported function!");
            }

            return funcIndex;
        }

        /// <summary>
        /// Raises the counter of an existing formula entry in the first tree whose key contains
        /// this sheet's data-list path; the cell argument is not read, and if no key matches
        /// nothing changes.
        /// </summary>
        internal void UpdateFormula(Hashtable roots, Cell cell, int sheetIdx, int formulaKey)
        {
            long formulaTableID = ExpCalculationEngine.formula_table_IDs[sheetIdx];
            MessageTreeNode specificRoot = null;//contain .TST.TableDataList which contains formulas

            IDictionaryEnumerator rootsEnum = roots.GetEnumerator();
            while (rootsEnum.MoveNext())
            {
                // perform dictionary iteration...
                string tableID = (string)rootsEnum.Key;
                // Keys are path strings, matched by a substring test against
                // "Index/Tables/DataList-" followed by the table ID that ExpCalculationEngine
                // holds for this sheet index.
                if (tableID.Contains("Index/Tables/DataList-" + ExpCalculationEngine.formula_table_IDs[sheetIdx].ToString()))
                {
                    specificRoot = (MessageTreeNode)rootsEnum.Value;
                    UpdateTSTTableDataListListEntry(specificRoot, formulaKey);
                    // Returning at the first match means at most one tree is edited.
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the range-formula header stored at (row, col), or null when the row has no data,
        /// the column has no cell, the cell holds no formula, or the formula is not a range header.
        /// Each check runs before the following cast, so those cases never reach a failing cast.
        /// </summary>
        internal static FormulaCellRangeHeader GetHeader(Cells cells, int row, int col)
        {
            AbstractRow arow = cells.Rows.CellsAccessor.GetRowData(row);
            if (arow == null) return null;
            int pos = arow.GetPosition(col);
            if (pos < 0) return null;
            if (arow.GetTypeByPosition(pos) != RawCellValueType.Formula) return null;
            FormulaCell fc = (FormulaCell)arow.GetValueByPosition(pos);
            if (!fc.IsRangeFormulaHeader) return null;
            return (FormulaCellRangeHeader)(object)fc;
        }

        /// <summary>
        /// Appends a formula entry for startFormulaKey to the sheet's data-list tree and returns
        /// the cell's formula as text. A directly converted formula comes back whole, or null if
        /// empty; a formula that refers to a header cell comes back from the header's formula, with
        /// "" when the header or its formula is absent.
        /// </summary>
        internal string ProcessFormula(Hashtable roots, Cell cell, int sheetIdx, int startFormulaKey)
        {
            long formulaTableID = ExpCalculationEngine.formula_table_IDs[sheetIdx];
            MessageTreeNode specificRoot = null;//contain .TST.TableDataList which contains formulas

            IDictionaryEnumerator rootsEnum = roots.GetEnumerator();
            while (rootsEnum.MoveNext())
            {
                // perform dictionary iteration...
                string tableID = (string)rootsEnum.Key;
                if (tableID.Contains("Index/Tables/DataList-" + ExpCalculationEngine.formula_table_IDs[sheetIdx].ToString()))
                {
                    // specificRoot stays null when no key matches and is still passed to the
                    // build-info constructor below.
                    specificRoot = (MessageTreeNode)rootsEnum.Value;

                    //add new formula;
                    AddTSTTableDataListListEntry(specificRoot, startFormulaKey);
                    // Only the first matching tree receives the new entry.
                    break;
                }
            }
            // A fresh build-info object is made for this cell, its sheet and workbook; the flag
            // before startFormulaKey is the negation of Is2007Process.
            numbersRelInfo = new ExpNumbersFormulaBuildRelInfo(specificRoot, cell.Worksheet.Workbook, cell.Worksheet, cell,
                CellsProcessType.None, false, FileFormatType.Unknown, !cell.Worksheet.Workbook.Is2007Process, startFormulaKey);

            // The cast requires the cell to hold a formula; any other value type throws
            // InvalidCastException here.
            FormulaCell fm = (FormulaCell)cell.CellData.Value;
            // References are resolved from the formula cell's own row and column unless the
            // array-header path below replaces them.
            numbersRelInfo.BaseRow = fm.CellRow;
            numbersRelInfo.BaseColumn = fm.CellColumn;
            numbersRelInfo.Owner = this;

            // Reading starts at offset 0 of the cell's binary formula; the returned visitor's
            // Current byte decides which path follows.
            FormulaTokenVisitor visitor = numbersRelInfo.InitFormula(fm.BinaryFormula, 0, -1);
            byte ctype = visitor.Current;

            // Token types 1 and 2 lead to a header cell whose position is read next; any other
            // type, or a visitor in revision mode, is converted directly from this cell's formula.
            if ((visitor.InRevision || (ctype != 1 && ctype != 2)))
            {//normal
                StringBuilder builder = new StringBuilder(fm.BinaryFormula.Length);
                numbersRelInfo.ConvertToBuffer(builder);

                // An empty conversion yields null rather than "".
                if (builder.Length == 0) return null;

                string formula = builder.ToString();
                return formula;
            }
            else
            {
                // Skips the type byte so the next reads return the header cell's row and then its
                // column, in that order.
                visitor.Jump(1);
                int head_row = visitor.ReadRow();
                int head_col = visitor.ReadColumn();

                FormulaCellRangeHeader header = GetHeader(numbersRelInfo.worksheet.Cells, head_row, head_col);
                // A missing header yields "" rather than null, unlike the empty-buffer cases.
                if (header == null) return "";

                // Only type 1 is converted; type 2 falls to the final branch and returns null.
                if (ctype == 1)
                {
                    // Only exp headers can be cast to FormulaCellExp for their ExpFormula; any
                    // other header gives "".
                    if (!header.IsExpFormulaHeader) return "";

                    FormulaCellExp exp = (FormulaCellExp)(object)header;
                    if (exp.ExpFormula == null) return "";

                    StringBuilder builder = new StringBuilder(exp.ExpFormula.Length);

                    // Re-initialising switches the token source from the cell's formula to the
                    // header's formula; the returned visitor is not needed here.
                    numbersRelInfo.InitFormula(exp.ExpFormula, 0, -1);

                    // Array formulas resolve references from the header's position; other header
                    // formulas keep the cell's base row and column and write references as
                    // relative values.
                    if (header.IsArrayFormulaHeader)
                    {
                        numbersRelInfo.BaseRow = header.CellRow;
                        numbersRelInfo.BaseColumn = header.CellColumn;
                        numbersRelInfo.ConvertToBuffer(builder);
                    }

                    else
                    {
                        numbersRelInfo.RelativeValueForReference = true;
                        numbersRelInfo.ConvertToBuffer(builder);
                        // Reset so that later conversions with this same object do not keep
                        // relative output.
                        numbersRelInfo.RelativeValueForReference = false;
                    }

                    if (builder.Length == 0) return null;

                    // Drops the first character of the buffer: a 9-character result returns its
                    // last 8. The direct path above returns its buffer whole.
                    return builder.ToString(1, builder.Length - 1);
                }
                else return null;
            }
        }
    }
}
