/*
 * Evaluates the worksheet database functions chosen in GetAlgorithm, such as DSUM, DCOUNT and
 * DGET, over a range: the database's first row supplies field names, the field argument picks one
 * column, and a criteria range filters the data rows. Calc reads both header rows and builds, for
 * each criteria row, an array of parsed criteria per field. It then walks the data rows and feeds
 * the picked cell of each matching row to a statistics algorithm, or passes the row index to a
 * filter when the sheet is in an advanced filter. Criteria rows are ORed; criteria within one row
 * are ANDed, and several criteria columns naming the same field all apply. FieldMatchOR and
 * NullMatchOR share a bool array of still-viable criteria rows with Calc, which resets it before
 * each data row.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Has only static members, so all working state lives in locals of Calc and in the arrays it
    /// passes to the helpers.
    /// </summary>
    abstract class CalcDB
    {
        protected CalcDB()
        {
        }

        /// <summary>
        /// arrParam must hold at least three entries: database, field and criteria. The result is
        /// the algorithm's Result, an error node passed up from an argument or from the algorithm,
        /// or #VALUE! when the database or criteria argument is not a reference at least two rows
        /// high, or when the field cannot be resolved.
        /// </summary>
        public static IFormulaCalcNode Calc(FunctionIndex func, IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            //database
            IFormulaCalcNode resultNode = FormulaNodeValueUtil.CalculateRecursively(arrParam[0], relInfo);
            // An error in the database argument is returned unchanged; any other non-reference
            // result, such as a literal value, becomes #VALUE!.
            if (resultNode.IsErrorNode)
            {
                return resultNode;
            }
            if (resultNode.NodeType != FormulaNodeType.Reference)
            {
                return FormulaNodeError.ValueInstance;
            }
            RangeReference databaseRange = ((FormulaCalcNodeReference)resultNode).RangeReference;
            // A header row plus at least one data row is required, so a one-row database gives
            // #VALUE!.
            if (databaseRange.Height < 2)
            {
                return FormulaNodeError.ValueInstance;
            }
            // One name slot per database column, prefilled so that no slot is null when names are
            // compared later.
            string[] arrFieldName = new string[databaseRange.Width];
            PalArrayUtil.Fill(arrFieldName, 0, arrFieldName.Length, "");
            // Reads only the header row of the database.
            FormulaCalcNodeReference fcnRef = new FormulaCalcNodeReference(RefMode.Value,
                databaseRange.BuildInstance(databaseRange.StartRow, databaseRange.StartColumn, databaseRange.StartRow, databaseRange.EndColumn));
            IRangeDataWrapperFormulaNode rangeDataWrapper = RangeDataWrapperDefaultNull.ToDefaultNull(
                fcnRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo);
            // The iterator may skip cells. isConsecutive stays true while columns arrive as 0, 1,
            // 2 and so on. At the first jump, a non-empty DefaultValue text is written into every
            // slot from the gap onward, and each real cell read later overwrites its own slot.
            // Example: width 5, cells at 0, 1 and 3 with default "X" leave slots 2 and 4 as "X".
            bool isConsecutive = true;
            int columnIndex = 0;
            rangeDataWrapper.ResetIterator();
            while (rangeDataWrapper.MoveNext())
            {
                if (isConsecutive)
                {
                    if (rangeDataWrapper.ColumnIndex > columnIndex)
                    {
                        isConsecutive = false;
                        FormulaCalcNodeString defaultString = rangeDataWrapper.DefaultValue.ToStringValue(relInfo);
                        if (defaultString != null && !defaultString.IsEmpty)
                        {
                            PalArrayUtil.Fill(arrFieldName, columnIndex, arrFieldName.Length, defaultString.StringValue);
                        }
                    }
                    else
                    {
                        columnIndex++;
                    }
                }
                // Blank or empty header cells keep whatever the slot already holds.
                FormulaCalcNodeString fcns = rangeDataWrapper.Current.ToStringValue(relInfo);
                if (fcns != null && !fcns.IsEmpty)
                {
                    arrFieldName[rangeDataWrapper.ColumnIndex] = fcns.StringValue;
                }
            }
            rangeDataWrapper.IsIdle = true;
            //field
            int iCalcCol = -1;
            // A number is a 1-based column position, truncated by the cast: 3 and 3.7 both become
            // index 2. Text is compared case-insensitively with the header names, and the first
            // match wins. A null argument leaves -1.
            resultNode = arrParam[1].GetSingleValue(relInfo);
            if (resultNode.IsNumericNode)
            {
                iCalcCol = (int)((FormulaCalcNodeDouble)resultNode).DoubleValue - 1;
            }
            else if (!resultNode.IsNullNode)
            {
                FormulaCalcNodeString fcns = resultNode.ToStringValue(relInfo);
                if (fcns != null)
                {
                    string strField = fcns.StringValue;
                    for (ushort i = 0; i < arrFieldName.Length; i++)
                    {
                        if (PalString.EqualsIgnoreCase(arrFieldName[i], strField))
                        {
                            iCalcCol = i;
                            break;
                        }
                    }
                }
            }
            // Catches an unmatched name, a position below 1, and any position past the width, such
            // as 6 on a five-column database.
            if (iCalcCol < 0 || iCalcCol >= arrFieldName.Length)
            {
                return FormulaNodeError.ValueInstance;
            }

            //criteria
            resultNode = FormulaNodeValueUtil.CalculateRecursively(arrParam[2], relInfo);
            if (resultNode.IsErrorNode)
            {
                return resultNode;
            }
            if (resultNode.NodeType != FormulaNodeType.Reference)
            {
                return FormulaNodeError.ValueInstance;
            }
            RangeReference criteriaRange = ((FormulaCalcNodeReference)resultNode).RangeReference;
            if (criteriaRange.Height < 2)
            {
                return FormulaNodeError.ValueInstance;
            }
            fcnRef = new FormulaCalcNodeReference(RefMode.Value,
                criteriaRange.BuildInstance(criteriaRange.StartRow, criteriaRange.StartColumn, criteriaRange.StartRow, criteriaRange.EndColumn));
            // Reads only the criteria header row. Unlike the database header, this wrapper is not
            // passed through ToDefaultNull before its DefaultValue is read.
            rangeDataWrapper = fcnRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            //标题
            int[] arrMap = new int[criteriaRange.Width];//索引条件区域的列和database的列对应关系,-1表示没有对应
            // Counts how many criteria columns name each field. The count sizes each per-row
            // criteria array later, so a field named by two criteria columns can hold two criteria
            // in one row.
            int[] arrCriteriaCount = new int[arrFieldName.Length];
            PalArrayUtil.Fill(arrMap, 0, arrMap.Length, -1);
            isConsecutive = true;
            columnIndex = 0;
            int columnIndex_Calc = -1;//查询列的匹配情况，-1:未匹配
            rangeDataWrapper.ResetIterator();
            // Gaps are handled as for the database header, except that a skipped run is mapped to
            // the field named by DefaultValue and added to that field's count. columnIndex_Calc
            // remembers that field so later gaps, in the else-if branch, map the same way.
            // Example: cells at 0 and 3 with a default naming field 2 map columns 1 and 2 to field
            // 2, raise its count by 2, and leave columnIndex at 4.
            while (rangeDataWrapper.MoveNext())
            {
                if (isConsecutive)//匹配的列连续,且前面匹配的列已经将值作为条件计数
                {
                    if (rangeDataWrapper.ColumnIndex > columnIndex)
                    {
                        isConsecutive = false;
                        FormulaCalcNodeString defaultString = rangeDataWrapper.DefaultValue.ToStringValue(relInfo);
                        if (defaultString != null && !defaultString.IsEmpty)
                        {
                            string strCriteriaName = defaultString.StringValue;
                            for (ushort i = 0; i < arrFieldName.Length; i++)
                            {
                                if (PalString.EqualsIgnoreCase(strCriteriaName, arrFieldName[i]))
                                {
                                    // If the default names no field, columnIndex_Calc stays -1 and
                                    // later gaps leave their columns unmapped.
                                    columnIndex_Calc = i;
                                    int endColumn = rangeDataWrapper.ColumnIndex;
                                    arrCriteriaCount[columnIndex_Calc] += (endColumn - columnIndex);
                                    for (; columnIndex < endColumn; columnIndex++)
                                    {
                                        arrMap[columnIndex] = columnIndex_Calc;
                                    }
                                    columnIndex++;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        columnIndex++;
                    }
                }
                else if (columnIndex_Calc > -1 && rangeDataWrapper.ColumnIndex > columnIndex)//search跳过检查第1列发现没有可用field
                {
                    int i = rangeDataWrapper.ColumnIndex;
                    arrCriteriaCount[columnIndex_Calc] += (i - columnIndex);
                    for (; columnIndex < i; columnIndex++)
                    {
                        arrMap[columnIndex] = columnIndex_Calc;
                    }
                    columnIndex++;
                }
                // Each present header cell maps its own column by name and adds one to that
                // field's count; a name that matches no field leaves -1.
                FormulaCalcNodeString fcns = rangeDataWrapper.Current.ToStringValue(relInfo);
                if (fcns != null && !fcns.IsEmpty)
                {
                    string sname = fcns.StringValue;
                    for (ushort i = 0; i < arrFieldName.Length; i++)
                    {
                        if (PalString.EqualsIgnoreCase(sname, arrFieldName[i]))
                        {
                            arrMap[rangeDataWrapper.ColumnIndex] = i;
                            arrCriteriaCount[i]++;
                            break;
                        }
                    }
                }
            }
            // Covers trailing columns the iterator never reached when no gap came up inside the
            // loop. Example: width 4 with cells only at 0 and 1 maps columns 2 and 3 to the field
            // named by DefaultValue.
            if (isConsecutive && columnIndex < rangeDataWrapper.ColumnCount)
            {
                FormulaCalcNodeString defaultString = rangeDataWrapper.DefaultValue.ToStringValue(relInfo);
                if (defaultString != null && !defaultString.IsEmpty)
                {
                    string strCriteriaName = defaultString.StringValue;
                    for (ushort i = 0; i < arrFieldName.Length; i++)
                    {
                        if (PalString.EqualsIgnoreCase(strCriteriaName, arrFieldName[i]))
                        {
                            columnIndex_Calc = i;
                            int endColumn = rangeDataWrapper.ColumnCount;
                            arrCriteriaCount[columnIndex_Calc] += (endColumn - columnIndex);
                            for (; columnIndex < endColumn; columnIndex++)
                            {
                                arrMap[columnIndex] = columnIndex_Calc;
                            }
                            break;
                        }
                    }
                }
            }
            rangeDataWrapper.IsIdle = true;

            //多行条件
            fcnRef = new FormulaCalcNodeReference(RefMode.Value,
                criteriaRange.BuildInstance(criteriaRange.StartRow + 1, criteriaRange.StartColumn, criteriaRange.EndRow, criteriaRange.EndColumn));
            // Criteria rows start below the criteria header. This wrapper is passed through
            // ToDefaultNull, as the database header's was.
            rangeDataWrapper = RangeDataWrapperDefaultNull.ToDefaultNull(
                fcnRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo);
            // A flag is cleared only by an unmapped criteria column whose value is not TRUE.
            bool[] arrRowFlag = new bool[rangeDataWrapper.RowCount];//本行可用标志
            PalArrayUtil.Fill(arrRowFlag, 0, arrRowFlag.Length, true);

            // Slot i holds criteria row i as an array indexed by field, then by position among
            // that field's criteria columns; a slot stays null for a row without criteria.
            List<Criteria[][]> listCriteriaMatrix = new List<Criteria[][]>(arrRowFlag.Length);//条件集合
            for (int i = 0; i < arrRowFlag.Length; i++)
            {
                listCriteriaMatrix.Add(null);
            }
            Criteria[][] rowCriterias = null;
            // Next free position in each field's criteria array for the current row; it resets to
            // 0 when that array is created.
            int[] arrCriteriaUseIndex = new int[arrFieldName.Length];
            int rowIndex = -1;//条件区域行索引,-1：未匹配
            // minCol and maxCol bound the field column and every field that receives a non-null
            // criterion.
            int minCol = iCalcCol, maxCol = iCalcCol;
            CriteriaFactoryIfs factory = new CriteriaFactoryIfs();
            rangeDataWrapper.ResetIterator();
            while (rangeDataWrapper.MoveNext())
            {
                // On each new row, the previous row's array is dropped if it received no
                // criterion, so a criteria row of only blank cells leaves a null slot.
                if (rangeDataWrapper.RowIndex != rowIndex)
                {
                    if (rowCriterias != null && IsAllNull(rowCriterias))//当前行为空，不记录条件
                    {
                        listCriteriaMatrix[rowIndex] = null;
                    }
                    rowIndex = rangeDataWrapper.RowIndex;
                    rowCriterias = new Criteria[arrFieldName.Length][];
                    listCriteriaMatrix[rowIndex] = rowCriterias;
                }
                // A column whose header names no field is read as a boolean. Any value other than
                // TRUE disables the whole criteria row and drops its criteria, and later mapped
                // cells of that row are skipped because rowCriterias is now null.
                if (arrMap[rangeDataWrapper.ColumnIndex] < 0)
                {
                    resultNode = rangeDataWrapper.Current.GetSingleValue(relInfo);
                    FormulaNodeBoolean fcnb = resultNode.ToBooleanValue(relInfo);
                    if (fcnb == null || !fcnb.BooleanValue)
                    {
                        arrRowFlag[rowIndex] = false;
                        rowCriterias = null;
                        listCriteriaMatrix[rowIndex] = null;
                    }
                    continue;
                }
                if (rowCriterias != null)
                {
                    int fieldIndex = arrMap[rangeDataWrapper.ColumnIndex];
                    Criteria[] colCriterias = rowCriterias[fieldIndex];
                    if (colCriterias == null) 
                    {
                        //1个域中可能有多个条件，此处为colCriterias分配的结果对应的条件数最大，如果实际有空单元格，数组中会出现null
                        colCriterias = new Criteria[arrCriteriaCount[fieldIndex]];
                        rowCriterias[fieldIndex] = colCriterias;
                        arrCriteriaUseIndex[fieldIndex] = 0;
                    }
                    IFormulaCalcNode value = rangeDataWrapper.Current.GetSingleValue(relInfo);
                    // Blank cells add no criterion, which leaves trailing nulls in the field's
                    // array.
                    if (!value.IsNullNode)
                    {
                        Criteria criteria;
                        if (value.IsStringNode)
                        {
                            // Empty text becomes an explicit equality test against empty text.
                            if (((FormulaCalcNodeString)value).IsEmpty)
                            {
                                criteria = new CriteriaString(TOKEN.TOKEN_EQUAL, FormulaCalcNodeString.VALUENODE_EMPTY, 0, null);
                            }
                            else
                            {
                                string str = ((FormulaCalcNodeString)value).StringValue;
                                // Text with no comparison prefix, whose operand is still a string
                                // node, becomes a prefix match: "App" turns into "App*", so it
                                // also matches "Apple". Text starting with >, < or = is parsed as
                                // written.
                                if (str[0] != '>' && str[0] != '<' && str[0] != '='
                                    && FormulaNodeValueUtil.ToCriteriaOperand(str, relInfo).IsStringNode)
                                {
                                    value = new FormulaCalcNodeString(str + '*');
                                }
                                criteria = CalcFuncWithMatrix.ParseCriteria(value, relInfo, factory);
                            }
                        }
                        else
                        {
                            criteria = CalcFuncWithMatrix.ParseCriteria(value, relInfo, factory);
                        }
                        // Criteria are packed from index 0 in column order. minCol and maxCol
                        // widen only for fields that actually received a criterion.
                        colCriterias[arrCriteriaUseIndex[fieldIndex]++] = criteria;
                        if (fieldIndex < minCol)
                        {
                            minCol = fieldIndex;
                        }
                        else if (fieldIndex > maxCol)
                        {
                            maxCol = fieldIndex;
                        }
                    }
                }
            }
            rangeDataWrapper.IsIdle = true;
            if (rowCriterias != null && IsAllNull(rowCriterias))//最后一行为空，不记录条件
            {
                listCriteriaMatrix[rowIndex] = null;
            }

            // An enabled row whose slot is null has no criteria, so it matches every data row. In
            // that case the whole matrix is dropped and the scan below takes every field cell.
            // validCriteriaCount counts the enabled rows.
            bool noValidRow = true;
            int validCriteriaCount = 0;
            for (rowIndex = 0; rowIndex < arrRowFlag.Length; rowIndex++)
            {
                if (arrRowFlag[rowIndex])
                {
                    noValidRow = false;
                    if (listCriteriaMatrix[rowIndex] == null)
                    {
                        listCriteriaMatrix = null;
                        break;
                    }
                    validCriteriaCount++;
                }
            }
            databaseRange = databaseRange.DeriveInstance(databaseRange.StartRow + 1, databaseRange.StartColumn,
                databaseRange.EndRow, databaseRange.EndColumn);//索引除去首行剩下的数据区域

            IStatisticsAlgorithm algorithm = null;
            StatisticsAlgorithmFilter list = null;
            // In an advanced filter, the indexes of matching data rows go to
            // StatisticsAlgorithmFilter instead of a statistic being computed.
            bool isFilter = relInfo.Sheet.IsInAdvancedFilter;
            if (isFilter)
            {
                list = new StatisticsAlgorithmFilter();
                algorithm = list;
            }
            else
            {
                // listSize is capped at 100; a 250-row database passes 100.
                algorithm = GetAlgorithm(func, Math.Min(databaseRange.Height, 100));
            }
            // Every criteria row was disabled by a non-TRUE boolean column, so no data row can
            // match. The untouched algorithm's Result is returned, or the null node for a function
            // GetAlgorithm does not handle.
            if (noValidRow)
            {
                return algorithm == null ? FormulaCalcNodeNull.Instance : algorithm.Result;
            }
            // None of these arrays is read past this point.
            arrFieldName = null;
            arrMap = null;
            arrCriteriaUseIndex = null;
            if (listCriteriaMatrix == null)//查询列无条件
            {
                // Every data row matches, so only the field column is scanned. Each cell goes to
                // the algorithm, and the first error node the algorithm returns ends the
                // calculation.
                int col = databaseRange.StartColumn + iCalcCol;
                databaseRange = databaseRange.DeriveInstance(databaseRange.StartRow, col, databaseRange.EndRow, col);
                fcnRef = new FormulaCalcNodeReference(RefMode.Value, databaseRange);
                rangeDataWrapper = fcnRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                rangeDataWrapper.ResetIterator();
                while (rangeDataWrapper.MoveNext())
                {
                    if (isFilter)
                    {
                        list.Process(rangeDataWrapper.RowIndex);
                    }
                    else
                    {
                        resultNode = algorithm.Process(rangeDataWrapper.Current, relInfo, true);
                        if (resultNode != null && resultNode.IsErrorNode)
                        {
                            rangeDataWrapper.IsIdle = true;
                            return resultNode;
                        }
                    }
                }
                rangeDataWrapper.IsIdle = true;
                return algorithm.Result;
            }
            // Removes disabled rows, so matrix index i no longer lines up with criteria row i.
            // arrRowFlag keeps its original length, which is at least the new count, and is reused
            // below as per-data-row scratch.
            if (validCriteriaCount < arrRowFlag.Length)
            {
                List<Criteria[][]> listCriteriaMatrix2 = new List<Criteria[][]>(validCriteriaCount);
                for (rowIndex = 0; rowIndex < arrRowFlag.Length; rowIndex++)
                {
                    if (arrRowFlag[rowIndex])
                    {
                        if (listCriteriaMatrix[rowIndex] != null)
                        {
                            listCriteriaMatrix2.Add(listCriteriaMatrix[rowIndex]);
                        }
                    }
                }
                listCriteriaMatrix = listCriteriaMatrix2;
            }
            //存在无效矩阵，提高计算速度和效率的手段：压缩index的范围;检查多行的并列条件
            bool sameCol = minCol > databaseRange.StartColumn || maxCol < databaseRange.EndColumn;
            if (sameCol)//压缩范围
            {
                iCalcCol -= minCol;
                databaseRange = databaseRange.DeriveInstance(databaseRange.StartRow, databaseRange.StartColumn + minCol,
                    databaseRange.EndRow, databaseRange.StartColumn + maxCol);
                //压缩匹配矩阵
                int newColumnCount = maxCol - minCol + 1;
                int i, j2;
                for (i = 0; i < listCriteriaMatrix.Count; i++)
                {
                    rowCriterias = listCriteriaMatrix[i];
                    Criteria[][] newRowCriterias = new Criteria[newColumnCount][];
                    Criteria[] matchCriterias;
                    for (j2 = minCol; j2 <= maxCol; j2++)
                    {
                        // Each field array is cut at its first null, so [A, B, null] becomes [A,
                        // B]. Criteria are packed from index 0, so no criterion is lost. A field
                        // whose first entry is null is left null in the new row.
                        matchCriterias = rowCriterias[j2];
                        if (matchCriterias == null || matchCriterias[0] == null)
                        {
                            continue;
                        }
                        if (matchCriterias.Length > 1)
                        {
                            for (int j = 1; j < matchCriterias.Length; j++)
                            {
                                if (matchCriterias[j] == null)
                                {
                                    Criteria[] newCriterias = new Criteria[j];
                                    Array.Copy(matchCriterias, 0, newCriterias, 0, j);
                                    matchCriterias = newCriterias;
                                    break;
                                }
                            }
                        }
                        newRowCriterias[j2 - minCol] = matchCriterias;
                    }
                    listCriteriaMatrix[i] = newRowCriterias;
                }
                int[] newArrCriteriaCount = new int[newColumnCount];
                // Counts move with the columns so that arrCriteriaCount[c] still describes range
                // column c.
                Array.Copy(arrCriteriaCount, minCol, newArrCriteriaCount, 0, newColumnCount);
                arrCriteriaCount = newArrCriteriaCount;
                maxCol -= minCol;
                minCol = 0;
            }
            else
            {
                // The same trimming is done in place over fields minCol..maxCol, without moving
                // column indexes; a field with no criterion is set to null.
                for (rowIndex = 0; rowIndex < listCriteriaMatrix.Count; rowIndex++)
                {
                    rowCriterias = listCriteriaMatrix[rowIndex];
                    for (int j = minCol; j <= maxCol; j++)
                    {
                        Criteria[] matchCriterias = rowCriterias[j];
                        if (matchCriterias != null && matchCriterias[0] != null)
                        {
                            if (matchCriterias.Length > 1)
                            {
                                for (int x = 1; x < matchCriterias.Length; x++)
                                {
                                    if (matchCriterias[x] == null)
                                    {
                                        Criteria[] newCriterias = new Criteria[x];
                                        Array.Copy(matchCriterias, 0, newCriterias, 0, x);
                                        rowCriterias[j] = newCriterias;
                                        break;
                                    }
                                }
                            }
                            continue;
                        }
                        rowCriterias[j] = null;
                    }
                }
            }
            // Scans the data rows of the possibly narrowed range.
            fcnRef = new FormulaCalcNodeReference(RefMode.Value, databaseRange);
            rangeDataWrapper =
                RangeDataWrapperDefaultNull.ToDefaultNull(fcnRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)), relInfo);
            rangeDataWrapper.ResetIterator();
            if (!rangeDataWrapper.MoveNext())// empty database
            {
                rangeDataWrapper.IsIdle = true;
                return algorithm.Result;
            }
            if (minCol == maxCol)//只有1个条件
            {
                do
                {
                    // The three-argument FieldMatchOR reads only field slot 0 of each criteria
                    // row. Error handling and filter routing are the same as in the scan with no
                    // criteria.
                    if (FieldMatchOR(listCriteriaMatrix, rangeDataWrapper.Current, relInfo))
                    {
                        if (isFilter)
                        {
                            list.Process(rangeDataWrapper.RowIndex);
                        }
                        else
                        {
                            resultNode = algorithm.Process(rangeDataWrapper.Current, relInfo, true);
                            if (resultNode != null && resultNode.IsErrorNode)
                            {
                                rangeDataWrapper.IsIdle = true;
                                return resultNode;
                            }
                        }
                    }
                }
                while (rangeDataWrapper.MoveNext());
                rangeDataWrapper.IsIdle = true;
                return algorithm.Result;
            }

            int countValidCriteria = 2;//多行并列条件匹配时的愿因：1:提高速度 2:匹配必须带null单元格
            // Starts from 2 and adds one for each inner column, from Width-2 down to 1, that holds
            // a criterion in any row. Example: width 5 with criteria on columns 1 and 3 gives 4.
            for (int i = databaseRange.Width - 2; i > 0; i--)
            {
                for (rowIndex = 0; rowIndex < listCriteriaMatrix.Count; rowIndex++)
                {
                    rowCriterias = listCriteriaMatrix[rowIndex];
                    if (rowCriterias[i] != null)
                    {
                        countValidCriteria++;
                        break;
                    }
                }
            }
            //存在不带null的条件单元格
            bool isNotNullCriteria = true;
            IFormulaCalcNode fieldValue;
            int fieldRowIndex = -1;
            // When more than half the columns carry criteria and the wrapper is a
            // RangeDataWrapperCells, rows are walked through the iterator, which may skip blank
            // cells; otherwise each row is read by position further down. With width 5, a count of
            // 3 takes this path (6 > 5), and a count of 2 does not.
            if (countValidCriteria << 1 > databaseRange.Width && rangeDataWrapper is RangeDataWrapperCells)
            {
                // rowIndex is the data row in progress and j the next column expected; fieldValue
                // and fieldRowIndex hold that row's field cell. countValidCriteria now serves as
                // the width, the end bound for trailing skipped columns.
                rowIndex = -1;
                int j = 0;
                countValidCriteria = databaseRange.Width;
                isNotNullCriteria = false;
                fieldValue = null;
                fieldRowIndex = -1;
                do
                {
                    // A new row first settles the previous one. Columns after the last cell seen
                    // must accept a blank before the stored field value is counted or filtered.
                    if (rangeDataWrapper.RowIndex != rowIndex)
                    {
                        if (isNotNullCriteria && fieldValue != null)
                        {
                            // A single trailing column is tested against the null node only if it
                            // has criteria columns; a longer run goes through NullMatchOR.
                            if (j < countValidCriteria)
                            {
                                if (countValidCriteria == j + 1)
                                {
                                    if (arrCriteriaCount[j] > 0)
                                    {
                                        isNotNullCriteria = FieldMatchOR(listCriteriaMatrix, FormulaCalcNodeNull.Instance, j, arrRowFlag, relInfo) > 0;
                                    }
                                }
                                else
                                {
                                    isNotNullCriteria = NullMatchOR(listCriteriaMatrix, j, countValidCriteria, arrRowFlag) > 0;
                                }
                            }
                            if (isNotNullCriteria)
                            {
                                if (isFilter)
                                {
                                    if (fieldRowIndex != -1)
                                    {
                                        list.Process(fieldRowIndex);
                                    }
                                }
                                else
                                {
                                    fieldValue = algorithm.Process(fieldValue, relInfo, true);
                                    if (fieldValue != null && fieldValue.IsErrorNode)
                                    {
                                        rangeDataWrapper.IsIdle = true;
                                        return fieldValue;
                                    }
                                }
                            }
                        }
                        // Resets per-row state so that every criteria row is viable again.
                        rowIndex = rangeDataWrapper.RowIndex;
                        j = 0;
                        fieldValue = null;
                        fieldRowIndex = -1;
                        arrRowFlag[0] = true;
                        if (arrRowFlag.Length > 1)
                        {
                            PalArrayUtil.Fill(arrRowFlag, 1, arrRowFlag.Length, true);
                        }
                        isNotNullCriteria = true;
                    }
                    int j2 = rangeDataWrapper.ColumnIndex;
                    // A jump from expected column j to j2 means columns j to j2-1 were blank, and
                    // the still-viable criteria rows must accept blanks there. Example: j = 1 and
                    // j2 = 4 checks columns 1, 2 and 3.
                    if (j2 > j)//跳过了一些空列
                    {
                        if (j2 == j + 1)
                        {
                            if (arrCriteriaCount[j] > 0)
                            {
                                isNotNullCriteria = FieldMatchOR(listCriteriaMatrix, FormulaCalcNodeNull.Instance, j, arrRowFlag, relInfo) > 0;
                            }
                        }
                        else
                        {
                            isNotNullCriteria = NullMatchOR(listCriteriaMatrix, j, j2, arrRowFlag) > 0;
                        }
                    }
                    // The current cell has been handled, so the next column expected is the one
                    // after it.
                    j = j2 + 1;
                    if (isNotNullCriteria)
                    {
                        if (j2 == iCalcCol)
                        {
                            // The field cell is kept for aggregation and then matched like any
                            // other column.
                            fieldValue = rangeDataWrapper.Current.GetSingleValue(relInfo);
                            fieldRowIndex = rangeDataWrapper.RowIndex;
                            isNotNullCriteria = FieldMatchOR(listCriteriaMatrix, fieldValue, j2, arrRowFlag, relInfo) > 0;
                        }
                        else if (j2 > iCalcCol && (fieldValue == null || fieldValue.IsNullNode))
                        {
                            // A cell past the field column, with no non-null field value stored,
                            // rejects the row without further matching.
                            isNotNullCriteria = false;
                        }
                        else if (arrCriteriaCount[j2] > 0)
                        {
                            isNotNullCriteria = FieldMatchOR(listCriteriaMatrix, rangeDataWrapper.Current.GetSingleValue(relInfo), j2, arrRowFlag, relInfo) > 0;
                        }
                    }
                    // A rejected row jumps straight to column 0 of the next row. The loop ends
                    // when the iterator has no more cells.
                    if (isNotNullCriteria)//查询此行
                    {
                        if (!rangeDataWrapper.MoveNext())//无下一行
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (!rangeDataWrapper.MoveTo(rowIndex + 1, 0))//跳转到下一行
                        {
                            break;
                        }
                    }
                }
                while (true);
                if (isNotNullCriteria && fieldValue != null)//处理最后一行
                {
                    // The last row is settled the same way as rows closed by a row change inside
                    // the loop.
                    if (j < countValidCriteria)
                    {
                        if (countValidCriteria == j + 1)
                        {
                            if (arrCriteriaCount[j] > 0)
                            {
                                isNotNullCriteria = FieldMatchOR(listCriteriaMatrix, FormulaCalcNodeNull.Instance, j, arrRowFlag, relInfo) > 0;
                            }
                        }
                        else
                        {
                            isNotNullCriteria = NullMatchOR(listCriteriaMatrix, j, countValidCriteria, arrRowFlag) > 0;
                        }
                    }
                    if (isNotNullCriteria)
                    {
                        if (isFilter)
                        {
                            if (fieldRowIndex != -1)
                            {
                                list.Process(fieldRowIndex);
                            }
                        }
                        else
                        {
                            fieldValue = algorithm.Process(fieldValue, relInfo, true);
                            if (fieldValue != null && fieldValue.IsErrorNode)
                            {
                                rangeDataWrapper.IsIdle = true;
                                return fieldValue;
                            }
                        }
                    }
                }
                rangeDataWrapper.IsIdle = true;
                return algorithm.Result;
            }
            // When the field column is the highest field with criteria, maxCol is recomputed as
            // the last column holding a criterion in any row. It then becomes an exclusive bound.
            if (maxCol == iCalcCol)
            {
                isNotNullCriteria = false;
                for (int i = databaseRange.Width - 1; i > -1; i--)
                {
                    for (rowIndex = 0; rowIndex < listCriteriaMatrix.Count; rowIndex++)
                    {
                        rowCriterias = listCriteriaMatrix[rowIndex];
                        if (rowCriterias[i] != null)
                        {
                            isNotNullCriteria = true;
                            break;
                        }
                    }
                    if (isNotNullCriteria)
                    {
                        maxCol = i;
                        break;
                    }
                }
            }
            maxCol++;
            int rowCount = databaseRange.Height;
            // Positional scan: each data row resets the viable-row flags, then is checked against
            // every column below maxCol that has criteria columns, and stops at the first column
            // that leaves no criteria row viable.
            for (int r = 0; r < rowCount; r++)
            {
                arrRowFlag[0] = true;
                if (arrRowFlag.Length > 1)
                {
                    PalArrayUtil.Fill(arrRowFlag, 1, arrRowFlag.Length, true);
                }
                isNotNullCriteria = true;
                fieldValue = FormulaCalcNodeNull.Instance;
                fieldRowIndex = -1;
                for (int c = 0; c < maxCol; c++)
                {
                    if (arrCriteriaCount[c] > 0)
                    {
                        // A blank field cell rejects the row outright when the field has criteria.
                        if (c == iCalcCol)
                        {
                            fieldRowIndex = r;
                            fieldValue = rangeDataWrapper.GetValue(r, c).GetSingleValue(relInfo);
                            if (fieldValue.IsNullNode || FieldMatchOR(listCriteriaMatrix, fieldValue, c, arrRowFlag, relInfo) < 1)
                            {
                                isNotNullCriteria = false;
                                break;
                            }
                        }
                        else if (FieldMatchOR(listCriteriaMatrix, rangeDataWrapper.GetValue(r, c).GetSingleValue(relInfo), c, arrRowFlag, relInfo) < 1)
                        {
                            isNotNullCriteria = false;
                            break;
                        }
                    }
                }
                if (isNotNullCriteria)//满足查询条件
                {
                    // If the field column was not checked in the loop, its value is read here. A
                    // blank value is neither counted nor filtered.
                    if (fieldValue.IsNullNode)
                    {
                        fieldRowIndex = r;
                        fieldValue = rangeDataWrapper.GetValue(r, iCalcCol);
                    }
                    if (!fieldValue.IsNullNode)
                    {
                        if (isFilter)
                        {
                            if (fieldRowIndex != -1)
                            {
                                list.Process(fieldRowIndex);
                            }
                        }
                        else
                        {
                            fieldValue = algorithm.Process(fieldValue, relInfo, true);
                            if (fieldValue != null && fieldValue.IsErrorNode)
                            {
                                rangeDataWrapper.IsIdle = true;
                                return fieldValue;
                            }
                        }
                    }
                }
            }
            rangeDataWrapper.IsIdle = true;
            return algorithm.Result;
        }

        /// <summary>
        /// Maps each database function to a new accumulator. DSTDEV and DSTDEVP share one type,
        /// told apart by funcIndex and given listSize. Any other index returns null.
        /// </summary>
        private static IStatisticsAlgorithm GetAlgorithm(FunctionIndex funcIndex, int listSize)
        {
            switch (funcIndex)
            {
                case FunctionIndex.DCOUNT:
                    return new StatisticsAlgorithmCount(false, false);
                case FunctionIndex.DCOUNTA:
                    return new StatisticsAlgorithmCount(true, false);
                case FunctionIndex.DGET:
                    return new StatisticsAlgorithmGet();
                case FunctionIndex.DVAR:
                    return new StatisticsAlgorithmVar(false, false, false);
                case FunctionIndex.DVARP:
                    return new StatisticsAlgorithmVar(true, false, false);
                case FunctionIndex.DSTDEV:
                case FunctionIndex.DSTDEVP:
                    return new StatisticsAlgorithmDev(listSize, funcIndex, false);
                case FunctionIndex.DMAX:
                    return new StatisticsAlgorithmMax(false, false);
                case FunctionIndex.DMIN:
                    return new StatisticsAlgorithmMin(false, false);
                case FunctionIndex.DSUM:
                    return new StatisticsAlgorithmSum(false);
                case FunctionIndex.DAVERAGE:
                    return new StatisticsAlgorithmAverage(false, false);
                case FunctionIndex.DPRODUCT:
                    return new StatisticsAlgorithmProduct(false);
                default:
                    return null;
            }
        }

        /// <summary>
        /// True when no field slot holds a criterion, that is, when each slot is null or holds only
        /// nulls. Example: [[null, null], null] is all null, while [[null, C]] is not.
        /// </summary>
        static bool IsAllNull(Criteria[][] rowCriteria)
        {
            Criteria[] colCriteria;
            for (int i = 0; i < rowCriteria.Length; i++)
            {
                colCriteria = rowCriteria[i];
                if (colCriteria != null)
                {
                    if (colCriteria[0] != null)
                    {
                        return false;
                    }
                    if (colCriteria.Length > 1)
                    {
                        for (int j = 1; j < colCriteria.Length; j++)
                        {
                            if (colCriteria[j] != null)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Tests one value against field slot 0 of each criteria row: a row matches when every
        /// criterion in that slot matches, and the first matching row returns true. Row 0 must
        /// exist, and each row's slot 0 must be non-null with a non-null first entry. Example: rows
        /// ["&gt;5", "&lt;10"] and ["=20"] accept 7 and 20 but reject 12.
        /// </summary>
        private static bool FieldMatchOR(List<Criteria[][]> arrCriteria, IFormulaCalcNode fieldValue, FormulaCalcRelInfo relInfo)
        {
            Criteria[][] rowCriteria = arrCriteria[0];
            Criteria[] colCriteria = rowCriteria[0];
            if (colCriteria[0].Match(fieldValue))
            {
                if (colCriteria.Length > 1)
                {
                    bool match = true;
                    for (int i = 1; i < colCriteria.Length; i++)
                    {
                        if (!colCriteria[i].Match(fieldValue))
                        {
                            match = false;
                            break;
                        }
                    }
                    if (match)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            // Later criteria rows get the same AND test; the first one that passes ends the
            // search.
            if (arrCriteria.Count > 1)
            {
                for (int i = 1; i < arrCriteria.Count; i++)
                {
                    rowCriteria = arrCriteria[i];
                    colCriteria = rowCriteria[0];
                    if (colCriteria[0].Match(fieldValue))
                    {
                        if (colCriteria.Length > 1)
                        {
                            bool match = true;
                            for (int j = 1; j < colCriteria.Length; j++)
                            {
                                if (!colCriteria[j].Match(fieldValue))
                                {
                                    match = false;
                                    break;
                                }
                            }
                            if (match)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Narrows the viable criteria rows for one column: each still-flagged row that has
        /// criteria on col and fails any of them is unflagged. A flagged row without criteria on
        /// col passes. Returns how many rows stay flagged, so a result above 0 means the data row
        /// can still match. arrCriteria must hold at least one row, and arrRowFlag at least as many
        /// entries as arrCriteria.
        /// </summary>
        private static int FieldMatchOR(List<Criteria[][]> arrCriteria, IFormulaCalcNode fieldValue, int col, bool[] arrRowFlag, FormulaCalcRelInfo relInfo)
        {
            int result = 0;
            Criteria[][] rowCriteria;
            if (arrRowFlag[0])
            {
                result++;
                rowCriteria = arrCriteria[0];
                if (rowCriteria[col] != null)
                {
                    Criteria[] colCriteria = rowCriteria[col];
                    // The first failing criterion unflags the row and takes back the count added
                    // for it.
                    if (colCriteria[0].Match(fieldValue))
                    {
                        if (colCriteria.Length > 1)
                        {
                            for (int i = 1; i < colCriteria.Length; i++)
                            {
                                if (!colCriteria[i].Match(fieldValue))
                                {
                                    arrRowFlag[0] = false;
                                    result--;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        arrRowFlag[0] = false;
                        result--;
                    }
                }
            }
            // Rows unflagged by earlier columns of the same data row are skipped and not counted.
            if (arrCriteria.Count > 1)
            {
                for (int i = 1; i < arrCriteria.Count; i++)
                {
                    if (!arrRowFlag[i])
                    {
                        continue;
                    }
                    result++;
                    rowCriteria = arrCriteria[i];
                    if (rowCriteria[col] != null)
                    {
                        Criteria[] colCriteria = rowCriteria[col];
                        if (colCriteria[0].Match(fieldValue))
                        {
                            if (colCriteria.Length > 1)
                            {
                                for (int j = 1; j < colCriteria.Length; j++)
                                {
                                    if (!colCriteria[j].Match(fieldValue))
                                    {
                                        arrRowFlag[i] = false;
                                        result--;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            arrRowFlag[i] = false;
                            result--;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Works like the five-argument FieldMatchOR, but for a run of blank cells in columns
        /// startCol to endCol-1, judged by MatchNull. A row is unflagged at its first column whose
        /// criteria reject a blank, and its later columns are not checked.
        /// </summary>
        private static int NullMatchOR(List<Criteria[][]> arrCriteria, int startCol, int endCol, bool[] arrRowFlag)
        {
            int result = 0;
            Criteria[][] rowCriteria;
            if (arrRowFlag[0])
            {
                result++;
                rowCriteria = arrCriteria[0];
                for (int i = startCol; i < endCol; i++)
                {
                    if (rowCriteria[i] != null)
                    {
                        Criteria[] colCriteria = rowCriteria[i];
                        // Every criterion in the slot must accept a blank; a rejection by any of
                        // them ends this row's column loop.
                        if (MatchNull(colCriteria[0]))
                        {
                            if (colCriteria.Length > 1)
                            {
                                for (int j = 1; j < colCriteria.Length; j++)
                                {
                                    if (!MatchNull(colCriteria[j]))
                                    {
                                        arrRowFlag[0] = false;
                                        result--;
                                        break;
                                    }
                                }
                                if (arrRowFlag[0] == false)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            arrRowFlag[0] = false;
                            result--;
                            break;
                        }
                    }
                }
            }
            if (arrCriteria.Count > 1)
            {
                for (int i = 1; i < arrCriteria.Count; i++)
                {
                    if (!arrRowFlag[i])
                    {
                        continue;
                    }
                    result++;
                    rowCriteria = arrCriteria[i];
                    for (int j = startCol; j < endCol; j++)
                    {
                        if (rowCriteria[j] != null)
                        {
                            Criteria[] colCriteria = rowCriteria[j];
                            if (MatchNull(colCriteria[0]))
                            {
                                if (colCriteria.Length > 1)
                                {
                                    for (int t = 1; t < colCriteria.Length; t++)
                                    {
                                        if (!MatchNull(colCriteria[t]))
                                        {
                                            arrRowFlag[i] = false;
                                            result--;
                                            break;
                                        }
                                    }
                                    if (arrRowFlag[i] == false)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                arrRowFlag[i] = false;
                                result--;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Decides from operator and key type alone whether a criterion accepts a blank cell. An
        /// equality passes when its key type is Null, an inequality passes when its key type is not
        /// Null, and any other operator, such as &gt;, fails. Example: "&lt;&gt;5" accepts a blank,
        /// "&gt;5" does not.
        /// </summary>
        private static bool MatchNull(Criteria criteria)
        {
            if (criteria.TokenId == TOKEN.TOKEN_EQUAL)
            {
                return criteria.KeyType == FormulaNodeType.Null;
            }
            if (criteria.TokenId == TOKEN.TOKEN_NOT_EQUAL)
            {
                return criteria.KeyType != FormulaNodeType.Null;
            }
            return false;
        }
    }
}
