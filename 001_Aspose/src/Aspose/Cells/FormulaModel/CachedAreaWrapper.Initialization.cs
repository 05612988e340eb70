/*
 * Turns a referenced cell range into the cached form this class keeps. _dataType names the layout
 * and tier, _data holds the built arrays or the enumerator itself, and _rowBase/_colBase give the
 * position of slot 0. InitData1D, InitDataV2D and InitDataH2D each drain an
 * IRangeDataWrapperFormulaNode, such as the ones CreateCellsWrapper returns. They store a single
 * row or column, a column-major rectangle or a row-major rectangle; too many countable values can
 * make them keep the enumerator as EntireRange instead. While reading, each builder tracks whether
 * formulas or Cell nodes occurred, and that picks the Bool, Value or ValueList tier. The two
 * Replaceable overloads compare the stored type, arrays and bases of two caches, and
 * VarCellsApplicable answers from the tier alone.
 */
using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal partial class CachedAreaWrapper
    {
        #region Init构建相关代码

        /// <summary>
        /// 构建单列或单行的缓存区.
        /// </summary>
        /// <param name="wrapper">区域数据序列</param>
        /// <param name="innerCells">区域是否是一个内存单元格.</param>
        /// <param name="vertical">如果是true, 为纵向区域; 否则是横向区域</param>
        private void InitData1D(IRangeDataWrapperFormulaNode wrapper, bool innerCells, bool vertical)
        {
            // Advances to the first element. An enumerator with nothing to yield leaves the cache
            // as NoContent, and _data and the bases are not written.
            if (!wrapper.MoveNext())
            {
                _dataType = CachedAreaDataType.NoContent;
                return;
            }

            RangeDataWrapperCells refWrapper;
            if (innerCells)
            {
                // Only the cells wrapper exposes raw cell data. Switching it to raw values lets
                // CurrentData.RawType tell formula cells from constants in the checks below. The
                // cast requires callers that pass innerCells to supply a RangeDataWrapperCells.
                refWrapper = (RangeDataWrapperCells)wrapper;
                refWrapper.RawValueMode = true;
                refWrapper.CellDataFields = CellDataFieldsFlags.RawValue;
            }
            else
            {
                refWrapper = null;
            }

            // The first node seeds the flags. singleType holds until a Cell node appears.
            // boolApplicable also needs no formula cell. doubleApplicale holds while every stored
            // node shares one Double or Boolean type, isInt while every Double seen is an integer,
            // and entire while no gap between stored slots has been met.
            IFormulaCalcNode node = wrapper.Current;
            FormulaNodeType type = node.NodeType;
            bool singleType, boolApplicable, doubleApplicale, isInt, entire;
            // A Cell node as the first item clears every flag at once. The range then goes
            // straight to the ValueList tier and no typed array is attempted.
            if (innerCells && type == FormulaNodeType.Cell)
            {
                //单元格引用, 不确定类型
                singleType = false;
                boolApplicable = false;
                doubleApplicale = false;
                isInt = false;
                entire = false;
            }
            else
            {
                singleType = true;  //单一类型
                // Outside worksheet cells boolApplicable always starts true; for cells, the first
                // cell's raw type decides.
                boolApplicable = !innerCells || refWrapper.CurrentData.RawType != RawCellValueType.Formula;   //没有公式
                entire = true;    //强制要求连续

                // Only Double and Boolean constants can be packed into a typed array. Any other
                // first node type leaves doubleApplicale false, so later nodes are just stored
                // with no type tracking.
                if (type == FormulaNodeType.Double)
                {
                    doubleApplicale = true;     //常数数组
                    isInt = ((FormulaCalcNodeDouble)node).IsInt;
                }
                else if(type == FormulaNodeType.Boolean)
                {
                    doubleApplicale = true;     //常数数组.
                    isInt = false;
                }
                else
                {
                    doubleApplicale = false;
                    isInt = false;
                }
            }


            // count starts at 1 for the first node without testing it with IsCountableData.
            int count = 1;  //非空内容

            int start;
            IFormulaCalcNode[] datas;  //当前值系列
            // datas spans every position from the first enumerated index to the wrapper's last
            // enumerable one, and positions the wrapper skips stay null. Example: vertical, first
            // row 3, max enumerable row 9 gives 7 slots, with the first node in slot 0 because
            // start is its own row.
            if (vertical)
            {
                start = wrapper.RowIndex;
                datas = new IFormulaCalcNode[wrapper.MaxEnumerableRowIndex - start + 1];
            }
            else//横向构建
            {
                start = wrapper.ColumnIndex;
                datas = new IFormulaCalcNode[wrapper.MaxEnumerableColumnIndex - start + 1];
            }
            datas[0] = node;
            // Counting is only done when the slot count itself exceeds DATACOUNT_LIMIT. Smaller
            // ranges can never trip the limit, so they skip IsCountableData entirely.
            bool needCountVerify = datas.Length > DATACOUNT_LIMIT;

            // dispLength is one past the highest slot written so far. It becomes the length handed
            // to BuildArray, so trailing positions that were never written are dropped.
            int dispLength = 1;  //有效
            while (wrapper.MoveNext())
            {
                node = wrapper.Current;
                if (needCountVerify && this.IsCountableData(node))
                {
                    count++;        //非空数据数目

                    // Only ranges that are no longer a uniform Double or Boolean run bail out; a
                    // uniform run keeps building whatever its count. On bail-out the enumerator
                    // itself becomes _data, already partly consumed.
                    if (!doubleApplicale && count > DATACOUNT_LIMIT)
                    {
                        _dataType = CachedAreaDataType.EntireRange;
                        _data = wrapper;
                        return;
                    }
                }
                // Offset of this node from start, the slot it goes to in datas.
                int index = (vertical ? wrapper.RowIndex : wrapper.ColumnIndex) - start;  //偏移量

                if (innerCells)
                {
                    //单元格引用
                    if (singleType && node.NodeType==FormulaNodeType.Cell)
                    {
                        // The first Cell node after a Cell-free start drops the range to the
                        // node-list tier. continue skips the formula and type checks because every
                        // flag is already false. Later Cell nodes take the normal path, where
                        // doubleApplicale is false, so they are simply stored.
                        type = FormulaNodeType.Null;
                        singleType = false;
                        boolApplicable = false;
                        doubleApplicale = false;
                        isInt = false;
                        datas[index] = node;
                        dispLength = index + 1;
                        continue;
                    }

                    // One formula cell anywhere rules out the Bool tier; once the flag is false
                    // the raw type is no longer read.
                    if (boolApplicable && refWrapper.CurrentData.RawType == RawCellValueType.Formula)
                    {
                        boolApplicable = false;
                    }
                }

                if (doubleApplicale)
                {
                    // index greater than dispLength means at least one slot between the previous
                    // node and this one was skipped and will be filled by _defaultValue, so the
                    // default must match the running type too. Example: slots 0 and 1 filled
                    // (dispLength 2), next node at index 3 leaves slot 2 empty. entire is cleared
                    // afterwards, so this test runs at most once.
                    if (entire && index > dispLength)  //是否为空
                    {
                        if (type != _defaultValue.NodeType)
                        {
                            type = FormulaNodeType.Null; //全体不一致
                            doubleApplicale = false;
                            isInt = false;
                        }
                        else if (isInt)
                        {
                            // The cast is reached only while isInt is true, which only a Double
                            // start sets, and the branch above has just shown the default has that
                            // same type.
                            isInt = ((FormulaCalcNodeDouble)_defaultValue).IsInt;
                        }
                        entire = false;
                    }


                    // A node of any other type ends the typed-array attempt. type becomes Null, so
                    // BuildArray gets no common element type. The cast in the else branch is
                    // reached only when the node's type equals the running Double type.
                    if (type != node.NodeType)
                    {
                        type = FormulaNodeType.Null; //全体不一致
                        doubleApplicale = false;
                        isInt = false;
                    }
                    else if (isInt)
                    {
                        isInt = ((FormulaCalcNodeDouble)node).IsInt;
                    }
                    datas[index] = node;
                }
                else
                {
                    datas[index] = node;
                }
                dispLength = index + 1;
            }

            // A default is passed only when empty slots may remain; a gap-free uniform array gets
            // null instead. type and isInt tell BuildArray the common element type, or Null when
            // mixed. A null result means nothing usable was built and the cache becomes NoContent.
            _data = FormulaNodeValueUtil.BuildArray(datas, 0, dispLength,   //无空格. 可省略一次拷贝
                entire & doubleApplicale ? null : _defaultValue,              //默认值
                type, isInt);       //标记属性
            if (_data == null)
            {
                _dataType = CachedAreaDataType.NoContent;
                return;
            }

            // Tier precedence: Bool when no formula and no Cell node was found, Value when a
            // formula but no Cell node appeared, ValueList once a Cell node appeared. Every Cell
            // node clears boolApplicable together with singleType, so Bool never pairs with a lost
            // singleType.
            if (vertical)
            {
                if (boolApplicable)
                {
                    _dataType = CachedAreaDataType.VerticalBool;
                }
                else if (singleType)
                {
                    _dataType = CachedAreaDataType.VerticalValue;
                }
                else
                {
                    _dataType = CachedAreaDataType.VerticalValueList;
                }
            }
            else
            {
                if (boolApplicable)
                {
                    _dataType = CachedAreaDataType.HorizontalBool;
                }
                else if (singleType)
                {
                    _dataType = CachedAreaDataType.HorizontalValue;
                }
                else
                {
                    _dataType = CachedAreaDataType.HorizontalValueList;
                }
            }

            // The base is the row or column of slot 0, which Replaceable uses to align two caches.
            // A column base is kept as a short.
            if (vertical)
            {
                _rowBase = start;
            }
            else
            {
                _colBase = (short)start;
            }
        }

        /// <summary>
        /// 构建一个二维动态数组变量.
        /// force2D为true时, 即使数据只有单列也构建为二维结构.
        /// </summary>
        private void InitDataV2D(IRangeDataWrapperFormulaNode wrapper, bool innerCells, bool force2D)
        {
            //1.获取区域首尾列索引

            int minColumnIndex = wrapper.MinEnumerableColumnIndex;
            // Column-major layout: one full-height slot array per enumerable column, indexed
            // [column offset][row offset], both relative to the minimum enumerable indexes. All
            // columns × rows slots are allocated before any node is read.
            int maxColumnIndex = wrapper.MaxEnumerableColumnIndex;

            IFormulaCalcNode[][] data = new IFormulaCalcNode[maxColumnIndex - minColumnIndex + 1][];

            int minRowIndex = wrapper.MinEnumerableRowIndex;
            int maxRowIndex = wrapper.MaxEnumerableRowIndex;

            // rowFirsts holds the first row offset written in each column and rowLasts the last,
            // both -1 for an untouched column. Together they bound the slice each column hands to
            // BuildArray.
            int[] rowFirsts = new int[data.Length], rowLasts = new int[data.Length];
            PalArrayUtil.Fill(rowLasts, 0, rowLasts.Length, -1);

            // When reading worksheet cells, types keeps two flags per column. Slots 0..n-1 mark
            // columns holding a Cell node; slots n..2n-1 mark columns holding a Cell node or a
            // formula. fullConstant stays true while no Cell node was seen anywhere, and
            // anyConstant while neither a Cell node nor a formula was seen. Without innerCells
            // both stay true and types stays null.
            BoolArray types = innerCells ? BoolArray.CreateBoolArray(data.Length << 1) : null;
            bool fullConstant = true, anyConstant = true;

            for (int i = 0; i < data.Length; i++)
            {
                rowFirsts[i] = -1;
                data[i] = new IFormulaCalcNode[maxRowIndex - minRowIndex + 1];
            }

            //2.将数据分别存至各个列队中

            int count = 0;
            // As in InitData1D, counting starts only when the rectangle could hold more than
            // DATACOUNT_LIMIT cells. Here, though, crossing the limit ends the build whatever the
            // value types.
            bool needCountVerify = data.Length * (maxRowIndex - minRowIndex + 1) > DATACOUNT_LIMIT; //统计数目
            RangeDataWrapperCells refWrapper;
            if (innerCells)
            {
                refWrapper = (RangeDataWrapperCells)wrapper;
                refWrapper.RawValueMode = true;
                refWrapper.CellDataFields = CellDataFieldsFlags.RawValue;
            }
            else
            {
                refWrapper = null;
            }
            while (wrapper.MoveNext())
            {
                IFormulaCalcNode node = wrapper.Current;
                if (needCountVerify && IsCountableData(node))
                {
                    count++;        //没有必要精确区分单值/公式. 
                    if (count > DATACOUNT_LIMIT)
                    {
                        _dataType = CachedAreaDataType.EntireRange;
                        _data = wrapper;
                        return;
                    }
                }


                // Offsets from the minimum enumerable row and column index into the slot arrays.
                int rowIndex = wrapper.RowIndex - minRowIndex;
                int colIndex = wrapper.ColumnIndex - minColumnIndex;

                // A Cell node marks its column in both halves and clears both global flags. A
                // formula marks only the second half and clears anyConstant. Columns already
                // marked in a half are not tested again for that half.
                if (innerCells)
                {
                    //单元格引用
                    if ((fullConstant || !types[colIndex]) && node.NodeType == FormulaNodeType.Cell)
                    {
                        types[colIndex] = true;
                        types[colIndex + data.Length] = true;
                        fullConstant = false;
                        anyConstant = false;
                    }
                    else if ((anyConstant || !types[colIndex + data.Length])
                        && refWrapper.CurrentData.RawType == RawCellValueType.Formula)
                    {
                        types[colIndex + data.Length] = true;
                        anyConstant = false;
                    }
                }

                // Only the first node seen in a column sets rowFirsts. rowLasts is overwritten
                // every time, so it ends on the last row seen in that column.
                if (rowFirsts[colIndex] < 0)
                {
                    rowFirsts[colIndex] = rowIndex;
                }
                data[colIndex][rowIndex] = node;

                rowLasts[colIndex] = rowIndex;
            }

            //3.清理无数据项, 计算出实际的数组大小

            int lastIndex = data.Length - 1;
            // Trailing columns with no data are trimmed by scanning back to the last column that
            // received a node. If none did, the range is empty and becomes NoContent.
            if (rowFirsts[lastIndex] < 0)
            {
                lastIndex--;
                for (; lastIndex > -1; lastIndex--)
                {
                    if (rowFirsts[lastIndex] > -1)
                    {
                        break;
                    }
                }
                if (lastIndex < 0)
                {
                    _dataType = CachedAreaDataType.NoContent;
                    return;
                }
            }

            // Leading empty columns are skipped the same way. The scan stops at lastIndex at the
            // latest, which is known to hold data, so firstRow is never -1 afterwards.
            int firstIndex = 0;
            int firstRow = rowFirsts[0];
            if (firstRow < 0)
            {
                firstIndex++;
                for (; firstIndex < lastIndex; firstIndex++)
                {
                    if (rowFirsts[firstIndex] > -1)
                    {
                        break;
                    }
                }
                firstRow = rowFirsts[firstIndex];
            }
            // _colBase points at the first non-empty column, so column positions inside _data
            // start at 0 there. Example: min column 2 with columns 2 and 3 empty and data from
            // column 4 gives firstIndex 2 and _colBase 4.
            _colBase = (short)(minColumnIndex + firstIndex);

            // A single non-empty column collapses to a vertical 1D cache unless the caller demands
            // 2D. The slice runs from its first to its last written row, with _defaultValue
            // filling holes.
            if (!force2D && firstIndex == lastIndex)  //这时退化为一维数组
            {
                _data = FormulaNodeValueUtil.BuildArray(data[firstIndex], firstRow, rowLasts[firstIndex] + 1, _defaultValue);
                // A null slice means nothing usable was built. Otherwise the tier follows the 1D
                // precedence: anyConstant (no formula or Cell node) gives Bool, fullConstant (no
                // Cell node) gives Value, anything else gives ValueList.
                if (_data == null)
                {
                    _dataType = CachedAreaDataType.NoContent;
                    return;
                }

                //构建所有数据类型.
                if (anyConstant)
                {
                    _dataType = CachedAreaDataType.VerticalBool;
                }
                else if (fullConstant)
                {
                    _dataType = CachedAreaDataType.VerticalValue;
                }
                else
                {
                    _dataType = CachedAreaDataType.VerticalValueList;
                }

                // The row base is the enumerable row of the column's first node, matching where
                // the slice starts.
                _rowBase = minRowIndex + rowFirsts[firstIndex];
            }
            else //不优化
            {
                // One entry per column from firstIndex to lastIndex inclusive; empty columns in
                // between keep null entries.
                IFormulaArray1DWrapper[] datas = new IFormulaArray1DWrapper[lastIndex - firstIndex + 1];

                // The flags are cut down to the kept columns. With no Cell node or formula they
                // carry nothing and are dropped. With formulas but no Cell node only the second
                // half, one formula flag per column, is kept. Otherwise both halves are copied.
                // Example: 5 columns, firstIndex 1, 3 kept columns copies types[1..3] to tmp[0..2]
                // and types[6..8] to tmp[3..5]. When no column was trimmed the array is kept
                // unchanged.
                if (anyConstant)
                {
                    types = null;
                }
                else if (fullConstant)
                {
                    BoolArray tmp = BoolArray.CreateBoolArray(datas.Length);
                    types.CopyTo(data.Length + firstIndex, tmp, 0, datas.Length);
                    types = tmp;
                }
                else if (datas.Length != data.Length)
                {
                    BoolArray tmp = BoolArray.CreateBoolArray(datas.Length << 1);
                    types.CopyTo(firstIndex, tmp, 0, datas.Length);
                    types.CopyTo(data.Length + firstIndex, tmp, datas.Length, datas.Length);
                    types = tmp;
                }

                bool sameStart = true;
                // When fullConstant holds, types is either null or the short formula-only array,
                // so the first-half Cell flag is read only when some Cell node exists. Columns
                // without a Cell node get a value array from BuildArray; columns with one get a
                // node array from BuildNodeArray.
                if (fullConstant || !types[0])
                {
                    datas[0] = FormulaNodeValueUtil.BuildArray(data[firstIndex], firstRow, rowLasts[firstIndex] + 1, _defaultValue);
                }
                else
                {
                    datas[0] = FormulaNodeValueUtil.BuildNodeArray(data[firstIndex], firstRow, rowLasts[firstIndex] + 1, _defaultValue);
                }

                // Walks the columns from the last down to firstIndex + 1, storing each at its
                // offset from firstIndex. The loop consumes lastIndex, which equals firstIndex
                // when it ends.
                for (; lastIndex > firstIndex; lastIndex--)
                {
                    int rowF = rowFirsts[lastIndex];
                    // An empty column between the first and last non-empty ones keeps a null
                    // entry.
                    if (rowF < 0)    //整列为空
                    {
                        datas[lastIndex - firstIndex] = null;
                    }
                    else
                    {
                        if (rowLasts[lastIndex] >= rowF)
                        {
                            if (fullConstant || !types[lastIndex - firstIndex])
                            {
                                datas[lastIndex - firstIndex] = FormulaNodeValueUtil.BuildArray(data[lastIndex], rowF, rowLasts[lastIndex] + 1, _defaultValue);
                            }
                            else
                            {
                                datas[lastIndex - firstIndex] = FormulaNodeValueUtil.BuildNodeArray(data[lastIndex], rowF, rowLasts[lastIndex] + 1, _defaultValue);
                            }
                        }    //else整列都无数据
                        // The source column is released once converted; data is not read again
                        // after this loop.
                        data[lastIndex] = null;
                        // sameStart stays true only if every non-empty column begins on the same
                        // row as the first column.
                        if (sameStart && rowF != firstRow)   //不一样的起始位置
                        {
                            sameStart = false;
                        }
                    }
                }

                // With a shared start row, one _rowBase describes every column and rowFirsts is
                // dropped. Otherwise _rowBase is the first enumerable row, and rowFirsts, relative
                // to it and trimmed to the kept columns, gives each column's start, or -1 for an
                // empty column.
                if (sameStart)
                {
                    _rowBase = minRowIndex + firstRow;
                    rowFirsts = null;
                }
                else
                {
                    _rowBase = minRowIndex;
                    if (data.Length != datas.Length)
                    {
                        int[] arr = new int[datas.Length];
                        Array.Copy(rowFirsts, firstIndex, arr, 0, arr.Length);
                        rowFirsts = arr;
                    }
                }

                //构建所有数据类型.
                if (anyConstant)
                {
                    // Same tier precedence as the collapsed case, now with the 2D variants.
                    _dataType = CachedAreaDataType.Vertical2DBool;
                }
                else if (fullConstant)
                {
                    _dataType = CachedAreaDataType.Vertical2DValue;
                }
                else
                {
                    _dataType = CachedAreaDataType.Vertical2DValueList;
                }

                // The packed 2D form holds four things: column arrays, per-column start rows or
                // null, the end row maxRowIndex + 1 (one past the last enumerable row), and the
                // trimmed flags or null.
                _data = new Object[] { datas, rowFirsts, maxRowIndex + 1, types };
            }
        }

        /// <summary>
        /// Row-major counterpart of InitDataV2D. Each row becomes one 1D array built as soon as a
        /// node from a different row appears, so only one row buffer is filled at a time. Nodes are
        /// therefore expected grouped by row. Rows are never collapsed to 1D here, and rows that
        /// receive no node keep a null entry.
        /// </summary>
        private void InitDataH2D(IRangeDataWrapperFormulaNode wrapper, bool innerCells)
        {
            //二维数据构造是说已知是二维区域, 但数据的列/行有可能退化一维,甚至0维.

            //1.获取区域首尾行索引

            int minRowIndex = wrapper.MinEnumerableRowIndex;
            // _rowBase is fixed to the first enumerable row; unlike the column-major builder,
            // leading and trailing empty rows are not trimmed.
            int maxRowIndex = wrapper.MaxEnumerableRowIndex;
            _rowBase = minRowIndex;

            IFormulaArray1DWrapper[] data = new IFormulaArray1DWrapper[maxRowIndex - minRowIndex + 1];
            // colFirsts stays null while every row starts at the same column, colFirst. It is
            // allocated only when some row starts elsewhere.
            int[] colFirsts = null;//每行的起始列
            int colFirst = -1;
            bool sameStartRow = true;

            // Two flags per row as in InitDataV2D: the first half marks rows with a Cell node, the
            // second half rows with a Cell node or formula. entireNode and entireNormal describe
            // only the current row (no Cell node yet / no Cell node or formula yet), so each row
            // is marked once. anyNode and anyNormal are their range-wide counterparts.
            BoolArray types = innerCells ? BoolArray.CreateBoolArray(data.Length << 1) : null;
            bool entireNode = true, entireNormal = true, anyNode = true, anyNormal = true;

            int minColumnIndex = wrapper.MinEnumerableColumnIndex;
            int maxColumnIndex = wrapper.MaxEnumerableColumnIndex;


            //2.将数据分别存至各个行队中
            IFormulaCalcNode[] rowdata = new IFormulaCalcNode[maxColumnIndex - minColumnIndex + 1];
            // rowdata is a reusable full-width buffer for the current row. rowEnd is the current
            // row offset (-1 before the first node), and colEnd is the last column offset written
            // in it.
            int rowEnd = -1, colEnd = -1;
            int count = 0;
            bool needVerifyCount = data.Length * rowdata.Length > DATACOUNT_LIMIT;
            RangeDataWrapperCells refWrapper;

            if (innerCells)
            {
                refWrapper = (RangeDataWrapperCells)wrapper;
                refWrapper.RawValueMode = true;
                refWrapper.CellDataFields = CellDataFieldsFlags.RawValue;
            }
            else
            {
                refWrapper = null;
            }

            while (wrapper.MoveNext())
            {
                IFormulaCalcNode node = wrapper.Current;
                if (needVerifyCount && IsCountableData(node))
                {
                    count++;        //没有必要精确区分单值/公式.  
                    if (count > DATACOUNT_LIMIT)
                    {
                        _dataType = CachedAreaDataType.EntireRange;
                        _data = wrapper;
                        return;
                    }
                }

                int rowIndex = wrapper.RowIndex - minRowIndex;

                // A new row index first closes the previous row: for the very first node only the
                // starting column is recorded. Otherwise the finished row is sliced from its start
                // column to colEnd + 1, with gaps filled by _defaultValue, and stored at its row
                // offset.
                if (rowIndex != rowEnd)  //到下一行了?
                {

                    //完结上一行
                    if (rowEnd < 0)   //首行
                    {
                        colEnd = wrapper.ColumnIndex - minColumnIndex;
                        colFirst = colEnd;
                    }
                    else
                    {

                        //Build Data
                        IFormulaArray1DWrapper arr = FormulaNodeValueUtil.BuildArray(rowdata, sameStartRow ? colFirst : colFirsts[rowEnd], colEnd + 1, _defaultValue);

                        data[rowEnd] = arr;
                        // If BuildArray kept rowdata itself as its node array, the buffer now
                        // belongs to the stored row, so a fresh one is allocated. Otherwise the
                        // values were copied out and the buffer is cleared for reuse; without the
                        // clearing, nodes of the previous row would appear in the next slice.
                        if (arr != null && arr.DataType == FormulaArrayDataType.CalcNode
                            && ((FormulaArray1DCalcNode)arr).InnerArray == rowdata)
                        {
                            rowdata = new IFormulaCalcNode[rowdata.Length];
                        }
                        else
                        {
                            PalArrayUtil.Fill(rowdata, 0, rowdata.Length, null);
                        }


                        colEnd = wrapper.ColumnIndex - minColumnIndex;
                        // The first row whose start column differs switches to per-row starts. All
                        // earlier rows, including skipped empty ones, get colFirst, and this row
                        // gets its own start. Example: rows 0 and 1 start at column 2 and row 2 at
                        // column 0, giving colFirsts 2, 2, 0.
                        if (sameStartRow)
                        {
                            if (colEnd != colFirst)
                            {
                                sameStartRow = false;

                                //转换为不是每行的colFirst都一样
                                colFirsts = new int[data.Length];
                                Array.Fill(colFirsts, colFirst, 0, rowIndex);
                                colFirsts[rowIndex] = colEnd;
                            }
                        }
                        else
                        {
                            colFirsts[rowIndex] = colEnd;
                        }
                    }

                    // From here on rowEnd names the row now being filled.
                    rowEnd = rowIndex;

                    //初始行类型
                    if (innerCells)
                    {
                        // Each new row resets the per-row flags from its first node. A Cell node
                        // marks both halves and clears both global flags; a formula marks only the
                        // second half and clears anyNormal.
                        if (node.NodeType == FormulaNodeType.Cell)
                        {
                            entireNode = false;
                            entireNormal = false;
                            types[rowIndex] = types[rowIndex + data.Length] = true;
                            anyNode = false;
                            anyNormal = false;
                        }
                        else
                        {
                            entireNode = true;
                            if (refWrapper.CurrentData.RawType == RawCellValueType.Formula)
                            {
                                entireNormal = false;
                                types[rowIndex + data.Length] = true;
                                anyNormal = false;
                            }
                            else
                            {
                                entireNormal = true;
                            }
                        }
                    }
                }
                else
                {
                    // Within a row the flags are re-examined only while they are still unset for
                    // that row.
                    colEnd = wrapper.ColumnIndex - minColumnIndex;
                    if (innerCells)
                    {
                        if (entireNode && node.NodeType == FormulaNodeType.Cell)
                        {
                            entireNode = false;
                            entireNormal = false;
                            types[rowIndex] = types[rowIndex + data.Length] = true;
                            anyNode = false;
                            anyNormal = false;
                        }
                        else if (entireNormal && refWrapper.CurrentData.RawType == RawCellValueType.Formula)
                        {
                            entireNormal = false;
                            types[rowIndex + data.Length] = true;
                            anyNormal = false;
                        }
                    }
                }
                // The node goes in at its column offset; colEnd always points at the latest column
                // written.
                rowdata[colEnd] = node;
            }
            //3.清理无数据项, 计算出实际的数组大小
            if (rowEnd < 0)
            {
                // rowEnd still -1 means the enumerator produced nothing.
                _dataType = CachedAreaDataType.NoContent;
                return;
            }
            // The last row is never closed inside the loop, so it is built here. Its buffer is not
            // reused afterwards, so no sharing check is needed.
            data[rowEnd] = FormulaNodeValueUtil.BuildArray(rowdata, sameStartRow ? colFirst : colFirsts[rowEnd], colEnd + 1, _defaultValue);


            // With a shared start column, _colBase absorbs it so stored column positions begin at
            // 0. Otherwise _colBase is the first enumerable column and colFirsts holds each row's
            // start relative to it.
            if (sameStartRow)
            {
                _colBase = (short)(minColumnIndex + colFirst);
            }
            else
            {
                _colBase = (short)minColumnIndex;
            }

            // Tiers mirror InitDataV2D. No formula or Cell node gives Bool and drops the flags. No
            // Cell node gives Value and keeps only the formula flags, one per row. Otherwise both
            // halves stay, one pair per enumerable row.
            if (anyNormal)
            {
                _dataType = CachedAreaDataType.Horizontal2DBool;
                types = null;
            }
            else if (anyNode)
            {
                BoolArray tmp = BoolArray.CreateBoolArray(data.Length);
                types.CopyTo(data.Length, tmp, 0, data.Length);
                types = tmp;
                _dataType = CachedAreaDataType.Horizontal2DValue;
            }
            else
            {
                _dataType = CachedAreaDataType.Horizontal2DValueList;
            }
            // Same four-slot layout as the column-major builder: row arrays, per-row start columns
            // or null, the end column maxColumnIndex + 1, and the flags or null.
            _data = new Object[] { data, colFirsts, maxColumnIndex + 1, types };
        }

        /// <summary>
        /// Decides which nodes count toward DATACOUNT_LIMIT. Booleans, errors and nulls never
        /// count, the shared zero and empty-string instances do not count, and every other node
        /// does. The comparisons are against those shared instances, so a zero or empty string held
        /// in another node instance still counts.
        /// </summary>
        private bool IsCountableData(IFormulaCalcNode node)
        {
            switch (node.NodeType)
            {
                case FormulaNodeType.Double:
                    return node != FormulaCalcNodeDouble.VALUENODE_ZERO;
                case FormulaNodeType.String:
                    return node != FormulaCalcNodeString.VALUENODE_EMPTY;
                case FormulaNodeType.Boolean:
                case FormulaNodeType.Error:
                case FormulaNodeType.Null:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Reads one cell of the referenced sheet as a formula node. For the internal supbook, a
        /// missing cell gives the Null node, a formula cell is wrapped together with SheetIndex,
        /// and any other raw value is converted directly. Cells of any other supbook are read
        /// through GetExternalCellNode.
        /// </summary>
        private IFormulaCalcNode GetCellValue(FormulaCalcRelInfo relInfo, int row, int column)
        {
            if (relInfo.Cache.IsInternalSupbook(SupbookIndex))
            {
                CellData cellData = relInfo.Cache.Worksheets[SheetIndex].Cells.Rows.CellsAccessor.ToCellData(row,
                    new CellData(column), ColumnsAccessorGetOption.NoReserve | ColumnsAccessorGetOption.KeepNullData);
                if (cellData == null)
                {
                    return FormulaCalcNodeNull.Instance;
                }
                else if (cellData.RawType == RawCellValueType.Formula)
                {
                    return new FormulaCalcNodeFormulaCalcCell(SheetIndex, (FormulaCell)cellData.Value);
                }
                else
                {
                    return FormulaNodeValueUtil.ToFormulaNode(cellData.RawType, cellData.Value);
                }
            }
            else
            {
                return FormulaNodeValueUtil.GetExternalCellNode(relInfo, SupbookIndex, SheetIndex, row, column, false);
            }
        }

        /// <summary>
        /// Picks the enumerator for an area by shape. A one-column area is checked first, so a
        /// single cell lands there; a one-row area gets a single-row wrapper and anything larger a
        /// 2D wrapper. Each shape reads the internal sheet directly, or for another supbook a
        /// loaded linked workbook, or else its stored external data set. When the target cannot be
        /// found, an empty wrapper sized like the area is returned, so a wrapper comes back on
        /// every path.
        /// </summary>
        private IRangeDataWrapperFormulaNode CreateCellsWrapper(FormulaCalcRelInfo relInfo, CellArea ca)
        {
            //根据区域类型构建对应的序列生成器.
            if (ca.Width == 1)
            {
                if (relInfo.Cache.IsInternalSupbook(SupbookIndex))
                {
                    return new RangeDataWrapperCellsSingleColumn(relInfo, relInfo.Cache.Worksheets[SheetIndex], ca.StartColumn, ca.StartRow, ca.EndRow);
                }
                else
                {
                    SupbookData supbook = relInfo.Cache.Worksheets.SupbookList[SupbookIndex];
                    // A sheet index outside the link's known sheet names leaves nothing to read.
                    if (supbook.SheetNamesList == null || SheetIndex >= supbook.SheetNamesList.Length)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, 1);
                    }
                    // An available linked workbook is read like a local one, by sheet name,
                    // through a rel info built on the external formula cache for this supbook. A
                    // missing sheet or one that is not a worksheet gives an empty wrapper.
                    Workbook book = supbook.FindLinkedWorkbook(relInfo);
                    if (book != null)
                    {
                        Worksheet sheet = book.Worksheets[supbook.SheetNamesList[SheetIndex]];
                        if (sheet == null || sheet.Type != SheetType.Worksheet)
                        {
                            return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, 1);
                        }
                        return new RangeDataWrapperCellsSingleColumn(
                            new FormulaCalcRelInfo(sheet, relInfo.Cache.GetExternalFormulaRelCache(SupbookIndex, book)),
                            sheet, ca.StartColumn, ca.StartRow, ca.EndRow);
                    }
                    // Without a loaded workbook the stored external data set is used; no set means
                    // no data.
                    ExternalSheetDataSet set = supbook.GetDataSetOrNull(SheetIndex);
                    if (set == null)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, 1);
                    }
                    return new RangeDataWrapperExternalSingleColumn(RefMode.Reference, FormulaNodeType.Reference, relInfo, set,
                        ca.StartColumn, ca.StartRow, ca.EndRow);
                }
            }
            else if (ca.Height == 1)
            {
                Worksheet sheet = null;
                FormulaCalcRelInfo relInfo2 = null;
                // For a single row, the local and linked-workbook paths only resolve sheet and
                // relInfo2 and then share the row lookup below. Only the external data set path
                // returns early.
                if (relInfo.Cache.IsInternalSupbook(SupbookIndex))
                {
                    sheet = relInfo.Cache.Worksheets[SheetIndex];
                    if (sheet == null || sheet.Type != SheetType.Worksheet)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                    }
                    relInfo2 = relInfo;
                }
                else
                {
                    SupbookData supbook = relInfo.Cache.Worksheets.SupbookList[SupbookIndex];
                    if (supbook.SheetNamesList == null || SheetIndex >= supbook.SheetNamesList.Length)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                    }
                    Workbook book = supbook.FindLinkedWorkbook(relInfo);
                    if (book != null)
                    {
                        sheet = book.Worksheets[supbook.SheetNamesList[SheetIndex]];
                        if (sheet == null || sheet.Type != SheetType.Worksheet)
                        {
                            return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                        }
                        relInfo2 = new FormulaCalcRelInfo(sheet, relInfo.Cache.GetExternalFormulaRelCache(SupbookIndex, book));
                    }
                    else
                    {
                        ExternalSheetDataSet set = supbook.GetDataSetOrNull(SheetIndex);
                        if (set == null)
                        {
                            return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                        }
                        // The data set finds rows by position; a negative position means the row
                        // is absent. The row wrapper also receives the set's refresh error.
                        int pos = set.GetPosition(ca.StartRow);
                        if (pos < 0)
                        {
                            return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                        }
                        return new RangeDataWrapperExternalSingleRow(RefMode.Reference, FormulaNodeType.Reference, relInfo, set.GetRowByPosition(pos), ca.StartColumn, ca.EndColumn, set._refreshError);
                    }
                }
                // A missing or empty row gives an empty wrapper before any row wrapper is built.
                Aspose.Cells.CellsSs.AbstractRow row = sheet.Cells.Rows.CellsAccessor.GetRowData(ca.StartRow);
                if (row == null || row.Count < 1)
                {
                    return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, 1, ca.Width);
                }
                return new RangeDataWrapperCellsSingleRow(relInfo2, sheet, row, ca.StartColumn, ca.EndColumn);
            }
            else
            {
                // 2D areas follow the same lookup order as the single-column case.
                if (relInfo.Cache.IsInternalSupbook(SupbookIndex))
                {
                    return new RangeDataWrapperCells2D(relInfo, relInfo.Cache.Worksheets[SheetIndex].Cells, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                }
                else
                {
                    SupbookData supbook = relInfo.Cache.Worksheets.SupbookList[SupbookIndex];
                    if (supbook.SheetNamesList == null || SheetIndex >= supbook.SheetNamesList.Length)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, ca.Width);
                    }
                    Workbook book = supbook.FindLinkedWorkbook(relInfo);
                    if (book != null)
                    {
                        Worksheet sheet = book.Worksheets[supbook.SheetNamesList[SheetIndex]];
                        if (sheet == null || sheet.Type != SheetType.Worksheet)
                        {
                            return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, ca.Width);
                        }
                        return new RangeDataWrapperCells2D(
                            new FormulaCalcRelInfo(sheet, relInfo.Cache.GetExternalFormulaRelCache(SupbookIndex, book)),
                            sheet.Cells, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                    }
                    ExternalSheetDataSet set = supbook.GetDataSetOrNull(SheetIndex);
                    if (set == null)
                    {
                        return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode.Reference, FormulaNodeType.Reference, ca.Height, ca.Width);
                    }
                    return new RangeDataWrapperExternal2D(RefMode.Reference, FormulaNodeType.Reference,
                                                                     relInfo, set, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                }
            }
        }

        #endregion

        #region 性能分级相关方法

        /// <summary>
        /// 判断数组是否为轻量缓存(非节点数组).
        /// </summary>
        private bool IsLightCache(IFormulaArray1DWrapper arr)
        {
            // A cache counts as light when it is absent or holds anything other than a CalcNode
            // array.
            return arr == null || arr.DataType != FormulaArrayDataType.CalcNode;
        }

        /// <summary>
        /// 判断另一种类型能否替换当前类型. 替换的误差直接导致错误.
        /// </summary>
        /// <param name="another"></param>
        /// <returns></returns>
        private bool Replaceable(CachedAreaWrapper another)
        {
            // Decides by the pair of cache types, keyed first on this cache's type. Constant and
            // EntireRange caches always answer false, and a NoContent candidate is refused by
            // every listed type. A Value or ValueList cache refuses every Bool-type candidate.
            // Every pairing not listed, including a NoContent cache here, answers true.
            switch (_dataType)
            {
                case CachedAreaDataType.Constant:
                    return false;//不会比对

                case CachedAreaDataType.EntireRange:
                    return false;

                case CachedAreaDataType.HorizontalBool:
                case CachedAreaDataType.VerticalBool:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.VerticalBool:
                            // Between two 1D Bool caches the answer is false only when the
                            // candidate is light and this cache holds a node array.
                            return IsLightCache((IFormulaArray1DWrapper)_data) || !IsLightCache((IFormulaArray1DWrapper)another._data);
                        case CachedAreaDataType.NoContent:
                            return false;
                        default:
                            return true;

                    }
                case CachedAreaDataType.HorizontalValue:
                case CachedAreaDataType.VerticalValue:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.Constant:
                            // Against a Constant candidate the test compares area sizes. Shift
                            // binds tighter than <, so this reads Count < 4 × candidate Count.
                            // Example: 10 cells against a 3-cell constant gives 10 < 12, true.
                            return RangeArea.Count < another.RangeArea.Count << 2;
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.VerticalValue:
                            // Two 1D Value caches follow the Bool rule: refuse only a light
                            // candidate against a node-array cache.
                            return !IsLightCache((IFormulaArray1DWrapper)another._data) || IsLightCache((IFormulaArray1DWrapper)_data);
                        default:
                            return true;

                    }
                case CachedAreaDataType.HorizontalValueList:
                case CachedAreaDataType.VerticalValueList:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.Constant:
                            return RangeArea.Count < another.RangeArea.Count << 2;
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.VerticalValue:
                            // A ValueList cache yields to a 1D Value cache only when that
                            // candidate holds a node array.
                            return !IsLightCache((IFormulaArray1DWrapper)another._data);    //动态数据有利于处理嵌套, 如多个SUM
                        default:
                            return true;
                    }
                case CachedAreaDataType.Horizontal2DBool:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.HorizontalBool:

                            //不是空项, 且大概率为数列的才缓存
                            int index = another.RangeArea.StartRow - RangeArea.StartRow - _rowBase + another._rowBase;
                            // index is the offset of the candidate's first stored row within this
                            // cache's rows: candidate area start plus its _rowBase, minus this
                            // area start plus this _rowBase. Example: this at row 5 with base 2
                            // and the candidate at row 8 with base 0 give 1. A candidate starting
                            // before this cache's first stored row is accepted outright.
                            if (index < 0) return true;
                            return Replaceable2D1D(another, index, another.RangeArea.Height);

                        case CachedAreaDataType.VerticalBool:
                            IFormulaArray1DWrapper tmpData = (IFormulaArray1DWrapper)another._data;
                            // A cross-direction 1D candidate is accepted when it holds a node
                            // array or has fewer than 5 entries.
                            return !IsLightCache(tmpData) || tmpData.Length < 5;
                        // Two same-direction 2D caches pass the same offset to Replaceable2D; a
                        // crossed 2D pair goes to ReplaceableDD.
                        case CachedAreaDataType.Horizontal2DBool:

                            //不是空项, 且大概率为数列的才缓存
                            return Replaceable2D(another, another.RangeArea.StartRow - RangeArea.StartRow - _rowBase + another._rowBase);

                        case CachedAreaDataType.Vertical2DBool:
                            return ReplaceableDD(another);
                        default:
                            return true;

                    }
                case CachedAreaDataType.Vertical2DBool:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.VerticalBool:
                            //不是空项, 且大概率为数列的才缓存
                            int index = another.RangeArea.StartColumn - RangeArea.StartColumn - _colBase + another._colBase;
                            // Column counterpart of the row offset in the horizontal case:
                            // candidate start column plus its _colBase, minus this start column
                            // plus this _colBase.
                            if (index < 0) return true;
                            return Replaceable2D1D(another, index, another.RangeArea.Width);

                        case CachedAreaDataType.HorizontalBool:
                            IFormulaArray1DWrapper tmpData = (IFormulaArray1DWrapper)another._data;
                            return !IsLightCache(tmpData) || tmpData.Length < 5;
                        case CachedAreaDataType.Vertical2DBool:
                            //不是空项, 且大概率为数列的才缓存
                            return Replaceable2D(another, another.RangeArea.StartColumn - RangeArea.StartColumn - _colBase + another._colBase);

                        case CachedAreaDataType.Horizontal2DBool:
                            return ReplaceableDD(another);

                        default:
                            return true;

                    }
                case CachedAreaDataType.Horizontal2DValue:
                case CachedAreaDataType.Horizontal2DValueList:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.Constant:
                            // Value-tier 2D caches use the size rule against a Constant candidate,
                            // refuse every Bool-type or NoContent candidate, and otherwise follow
                            // the same offset-based checks as the Bool 2D caches.
                            return RangeArea.Count < another.RangeArea.Count << 2;

                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.HorizontalValue:

                            //不是空项, 且大概率为数列的才缓存
                            int index = another.RangeArea.StartRow - RangeArea.StartRow - _rowBase + another._rowBase;
                            if (index < 0) return true;
                            return Replaceable2D1D(another, index, another.RangeArea.Height);

                        case CachedAreaDataType.VerticalValue:

                            IFormulaArray1DWrapper tmpData = (IFormulaArray1DWrapper)another._data;
                            return !IsLightCache(tmpData) || tmpData.Length < 5;
                        case CachedAreaDataType.Horizontal2DValue:

                            //不是空项, 且大概率为数列的才缓存
                            return Replaceable2D(another, another.RangeArea.StartRow - RangeArea.StartRow - _rowBase + another._rowBase);

                        case CachedAreaDataType.Vertical2DValue:

                            return ReplaceableDD(another);
                        default:
                            return true;

                    }
                case CachedAreaDataType.Vertical2DValue:
                case CachedAreaDataType.Vertical2DValueList:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.Constant:
                            return RangeArea.Count < another.RangeArea.Count << 2;

                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.NoContent:
                            return false;
                        case CachedAreaDataType.VerticalValue:

                            //不是空项, 且大概率为数列的才缓存
                            int index = another.RangeArea.StartColumn - RangeArea.StartColumn - _colBase + another._colBase;
                            if (index < 0) return true;
                            return Replaceable2D1D(another, index, another.RangeArea.Width);

                        case CachedAreaDataType.HorizontalValue:

                            IFormulaArray1DWrapper tmpData = (IFormulaArray1DWrapper)another._data;
                            return !IsLightCache(tmpData) || tmpData.Length < 5;
                        case CachedAreaDataType.Vertical2DValue:

                            //不是空项, 且大概率为数列的才缓存
                            return Replaceable2D(another, another.RangeArea.StartColumn - RangeArea.StartColumn - _colBase + another._colBase);

                        case CachedAreaDataType.Horizontal2DValue:

                            return ReplaceableDD(another);
                        default:
                            return true;

                    }
                default:
                    return true;

            }
        }

        /// <summary>
        /// Compares two caches over a shared area ca. A NoContent cache is always replaceable here;
        /// Constant, EntireRange and any unlisted type are not. For 1D against 2D pairs, the 2D
        /// cache is asked through Replaceable2D1D and the answer is negated. The first offset
        /// passed always belongs to the 2D receiver and the second to the 1D argument, each being
        /// ca's start minus that cache's area start and base.
        /// </summary>
        private bool Replaceable(CachedAreaWrapper another, CellArea ca)
        {
            switch (_dataType)
            {
                case CachedAreaDataType.Constant:
                    return false;//不会比对

                case CachedAreaDataType.EntireRange:
                    return false;

                case CachedAreaDataType.NoContent:
                    return true;
                case CachedAreaDataType.HorizontalBool:
                case CachedAreaDataType.HorizontalValue:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.HorizontalValueList:
                            return false;
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.HorizontalValue:
                            // Same-direction 1D pair: replace only when this cache is light,
                            // whatever the candidate holds.
                            return IsLightCache((IFormulaArray1DWrapper)_data);
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.VerticalValue:
                        case CachedAreaDataType.VerticalValueList:
                            // Crossed 1D pair: the shape of ca decides first. A horizontal cache
                            // refuses a vertical candidate when ca is a single row and accepts it
                            // over a single column; otherwise the lightness rule applies.
                            if (ca.IsSingleRow) return false;
                            if (ca.IsSingleColumn) return true;
                            return IsLightCache((IFormulaArray1DWrapper)_data);
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Horizontal2DValue:
                        case CachedAreaDataType.Horizontal2DValueList:
                            // Example of the offsets: ca at row 10 and a 2D candidate area at row
                            // 6 with base 1 give 3 for the candidate; this 1D area at row 10 with
                            // base 0 gives 0.
                            return !another.Replaceable2D1D(this, ca.StartRow - another.RangeArea.StartRow - another._rowBase, ca.StartRow - RangeArea.StartRow - _rowBase, ca.Height);
                        default:
                            return true;

                    }
                case CachedAreaDataType.VerticalBool:
                case CachedAreaDataType.VerticalValue:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.VerticalValueList:
                            return false;
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.VerticalValue:
                            return IsLightCache((IFormulaArray1DWrapper)_data);
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.HorizontalValueList:
                            // Mirror of the horizontal case: a vertical cache yields to a
                            // horizontal candidate over a single row and keeps its place over a
                            // single column.
                            if (ca.IsSingleRow) return true;
                            if (ca.IsSingleColumn) return false;
                            return IsLightCache((IFormulaArray1DWrapper)_data);
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.Vertical2DValue:
                        case CachedAreaDataType.Vertical2DValueList:
                            return !another.Replaceable2D1D(this, ca.StartColumn - another.RangeArea.StartColumn - another._colBase, ca.StartColumn - RangeArea.StartColumn - _colBase, ca.Width);
                        default:
                            return true;

                    }
                case CachedAreaDataType.HorizontalValueList:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.HorizontalValueList:
                            return false;
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.VerticalValue:
                        case CachedAreaDataType.VerticalValueList:
                            // A horizontal ValueList refuses every horizontal 1D candidate, and
                            // refuses vertical ones unless ca is a single column.
                            if (ca.IsSingleRow) return false;
                            if (ca.IsSingleColumn) return true;
                            return false;
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Horizontal2DValue:
                        case CachedAreaDataType.Horizontal2DValueList:
                            return !another.Replaceable2D1D(this, ca.StartRow - another.RangeArea.StartRow - another._rowBase, ca.StartRow - RangeArea.StartRow - _rowBase, ca.Height);
                        default:
                            return true;

                    }
                case CachedAreaDataType.VerticalValueList:
                    switch (another._dataType)
                    {
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.VerticalValue:
                        case CachedAreaDataType.VerticalValueList:
                            return false;
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.HorizontalValueList:
                            // A vertical ValueList mirrors this: it yields to a horizontal
                            // candidate only when ca is a single row.
                            if (ca.IsSingleRow) return true;
                            if (ca.IsSingleColumn) return false;
                            return false;
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.Vertical2DValue:
                        case CachedAreaDataType.Vertical2DValueList:
                            return !another.Replaceable2D1D(this, ca.StartColumn - another.RangeArea.StartColumn - another._colBase, ca.StartColumn - RangeArea.StartColumn - _colBase, ca.Width);
                        default:
                            return true;

                    }
                case CachedAreaDataType.Horizontal2DBool:
                case CachedAreaDataType.Horizontal2DValue:
                case CachedAreaDataType.Horizontal2DValueList:

                    switch (another._dataType)
                    {
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.VerticalValue:
                        case CachedAreaDataType.VerticalValueList:
                            return false;
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.HorizontalValueList:
                            // For a horizontal 2D cache, a same-direction 1D candidate is checked
                            // through Replaceable2D1D with both row offsets and ca's height. A
                            // vertical 1D candidate is refused.
                            return Replaceable2D1D(another, ca.StartRow - RangeArea.StartRow - _rowBase, ca.StartRow - another.RangeArea.StartRow - another._rowBase, ca.Height);
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Horizontal2DValue:
                        case CachedAreaDataType.Horizontal2DValueList:
                            // Two horizontal 2D caches compare through Replaceable2D with both row
                            // offsets and ca's height.
                            return Replaceable2D(another, ca.StartRow - RangeArea.StartRow - _rowBase, ca.StartRow - another.RangeArea.StartRow - another._rowBase, ca.Height);
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.Vertical2DValue:
                        case CachedAreaDataType.Vertical2DValueList:
                            // Crossed 2D pair: this cache's row offset and the candidate's column
                            // offset go to ReplaceableDD together with ca. The
                            // vertical-against-horizontal case below asks the horizontal candidate
                            // instead and negates the answer.
                            return ReplaceableDD(another, ca.StartRow - RangeArea.StartRow - _rowBase, ca.StartColumn - another.RangeArea.StartColumn - another._colBase, ca);
                        default:
                            return true;

                    }
                case CachedAreaDataType.Vertical2DBool:
                case CachedAreaDataType.Vertical2DValue:
                case CachedAreaDataType.Vertical2DValueList:

                    switch (another._dataType)
                    {
                        case CachedAreaDataType.HorizontalBool:
                        case CachedAreaDataType.NoContent:
                        case CachedAreaDataType.HorizontalValue:
                        case CachedAreaDataType.HorizontalValueList:
                            return false;
                        case CachedAreaDataType.VerticalBool:
                        case CachedAreaDataType.VerticalValue:
                        case CachedAreaDataType.VerticalValueList:
                            // For a vertical 2D cache the checks mirror the horizontal ones using
                            // column offsets and ca's width.
                            return Replaceable2D1D(another, ca.StartColumn - RangeArea.StartColumn - _colBase, ca.StartColumn - another.RangeArea.StartColumn - another._colBase, ca.Width);
                        case CachedAreaDataType.Vertical2DBool:
                        case CachedAreaDataType.Vertical2DValue:
                        case CachedAreaDataType.Vertical2DValueList:
                            return Replaceable2D(another, ca.StartColumn - RangeArea.StartColumn - _colBase, ca.StartColumn - another.RangeArea.StartColumn - another._colBase, ca.Width);
                        case CachedAreaDataType.Horizontal2DBool:
                        case CachedAreaDataType.Horizontal2DValue:
                        case CachedAreaDataType.Horizontal2DValueList:
                            return !another.ReplaceableDD(this, ca.StartRow - another.RangeArea.StartRow - another._rowBase, ca.StartColumn - RangeArea.StartColumn - _colBase, ca);
                        default:
                            return true;

                    }
            }
            // Reached only for a data type the switch above does not list; such a cache is not
            // replaceable.
            return false;
        }

        #endregion

        #region 外部接口实现

        /// <summary>
        /// Returns false for every Value and ValueList type, 1D or 2D, and true for all others,
        /// including the Bool types, Constant, EntireRange and NoContent.
        /// </summary>
        internal bool VarCellsApplicable()
        {
            switch (this._dataType)
            {
                case CachedAreaDataType.HorizontalValue:
                case CachedAreaDataType.VerticalValue:
                case CachedAreaDataType.Horizontal2DValue:
                case CachedAreaDataType.Vertical2DValue:
                case CachedAreaDataType.HorizontalValueList:
                case CachedAreaDataType.VerticalValueList:
                case CachedAreaDataType.Horizontal2DValueList:
                case CachedAreaDataType.Vertical2DValueList:
                    return false;
            }
            return true;
        }
        #endregion
    }
}
