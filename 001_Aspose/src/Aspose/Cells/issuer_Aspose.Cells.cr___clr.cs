/*
 * Exposes a JSON node as a forward-only table for ICellsDataTable consumers. Each element of an
 * array is a row, a single object is one row, and any other value is one row in a single column
 * named after the root. Column names come from the keys of that object or of the first array
 * element, in lower case. Next advances a cursor that starts at -1, and the indexers read the
 * current row through ResolveValue. ApplySort evaluates the sort keys for every row and stores a
 * permutation in rowOrder, through which the indexers and CurrentRowTable map the cursor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    internal sealed class JsonDataTable : ICellsDataTable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string rootName;

        /// <summary>
        /// Lower-cased keys of the first object row, or only rootName when rows are not objects.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string[] columnNames;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal List<DataNode> rows;

        /// <summary>
        /// Maps a cursor position to an index in rows; null means natural order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int[] rowOrder;

        /// <summary>
        /// -1 before the first row; equals Count once Next has run past the end.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int currentIndex;

        /// <summary>
        /// Used only by CurrentRowTable to build a one-row table that shares this table's column
        /// names.
        /// </summary>
        private JsonDataTable()
        {
        }

        /// <summary>
        /// Create a dynamic datatable with a dynamic json object.
        /// </summary>
        /// <param name="json"></param>
        /// <param name="rootName"></param>
        internal JsonDataTable(DataNode json, string rootName)
        {
            this.rootName = rootName;
            currentIndex = -1;
            switch (json.GetKind())
            {
                case ValueKind2.IsObject:
                    NamedValueList obj = json as NamedValueList;
                    rows = new List<DataNode>();
                    rows.Add(json);
                    this.ReadColumns(obj);
                    break;
                case ValueKind2.IsArray:
                    // The array's element list becomes the rows; columns come from the first
                    // element only, so keys found only in later objects are not listed.
                    rows = ((ArrayNode)json).baki;
                    if (rows.Count > 0)
                    {
                        DataNode firstJson=rows[0];
                        if (firstJson.GetKind() == ValueKind2.IsObject)
                        {
                            this.ReadColumns((NamedValueList)firstJson);
                        }
                        else
                        {
                            // A non-object first element, or an empty array, gives a single column
                            // named rootName.
                            columnNames = new string[] { rootName };
                        }
                    }
                    else
                    {
                        columnNames = new string[] { rootName };
                    }
                    break;
                default:
                    rows = new List<DataNode>();
                    rows.Add(json);
                    columnNames = new string[] { rootName };
                    break;
            }
        }

        /// <summary>
        /// Needs a current row from Next; the result holds just that row with its cursor before it,
        /// so callers still call Next once.
        /// </summary>
        internal JsonDataTable CurrentRowTable()
        {
            JsonDataTable result = new JsonDataTable();
            result.columnNames = this.columnNames;
            result.rows = new List<DataNode>();
            // Maps the cursor position through the sort order when one is set, as the indexers do.
            result.rows.Add(this.rows[rowOrder != null ? rowOrder[currentIndex] : currentIndex]);
            return result;
        }

        internal void ApplySort(List<CellEntry> ps, EvalContext3 era, int srcPos)
        {
            // Cleared first so the key values below are read in natural row order, matching
            // positions 0 to Count-1 in the arrays.
            rowOrder = null;
            CellEntry s;
            int i;
            FormulaValue2[][] array = new FormulaValue2[ps.Count][];
            FlagSet2 states = FlagSet2.ajss(ps.Count);
            for (i = 0; i < array.Length; i++)
            {
                array[i] = new FormulaValue2[Count];
                s = ps[i];
                states[i] = !s.swi;
            }

            // The pass leaves the cursor past the last row, so callers must call BeforeFirst
            // before reading in sorted order.
            BeforeFirst();
            int r = 0;
            while (Next())
            {
                for (int j = 0; j < ps.Count; j++)
                {
                    // Each key names its column path at position srcPos of svd; array[j][r] holds
                    // key j's value for row r.
                    string path = ps[j].svd[srcPos];
                    array[j][r] = ValueConverter2.WrapArrayOrValue(this[path], era);
                }
                r++;
            }

            Cursor2[] cs = new Cursor2[array.Length];
            for (i = 0; i < cs.Length; i++)
            {
                cs[i] = new MatchCursor(ValueKind6.ArrayClass, ValueKind4.Array, new TermList(array[i]), true, 0, r, NullTypeMarker.NullRef, 0, false, false);
            }
            // The merged result maps each sorted position to a row index.
            rowOrder = ArrayFormulaFunctions.MergeRangeSegments(cs, era, states, 0, null);
        }

        /// <summary>
        /// Get the columns of the dynatic list.
        /// </summary>
        /// <param name="o"></param>
        private void ReadColumns(NamedValueList o)
        {
            columnNames = new string[o.Entries.Count];
            int tmpInt = 0;
            foreach (NamedNode attr in o.Entries)
            {
                // Keys are lower-cased, while a rootName column keeps its case.
                columnNames[tmpInt++] = attr.cado.ToLower();
            }
        }

        /// <summary>
        /// Returns the value by the specified column index.
        /// </summary>
        /// <param name="c">The column index.</param>
        public object this[int c]
        {
            get
            { return this[Columns[c]]; }
        }

        /// <summary>
        /// Returns the value by the specified column name.
        /// </summary>
        /// <param name="c">The column name.</param>
        public object this[string c]
        {
            get
            {
                // Reading before the first Next or after the last one indexes outside rows or
                // rowOrder and throws.
                int index = this.currentIndex;
                if (rowOrder != null)
                {
                    index = rowOrder[index];
                }
                return ResolveValue(rows[index], c, 0);
            }
        }

        /// <summary>
        /// Resolves path segments from index onward. At the last segment the value is read
        /// directly; otherwise Collect gathers the matching nodes. One match yields a single value,
        /// several yield an object array in collected order, and none yields null.
        /// </summary>
        internal static object ResolveNestedValue(DataNode root, string[] childs, int index)
        {
            if (root == null)
            {
                return null;
            }
            if (index == childs.Length - 1)
            {
                return JsonDataTable.ResolveValue(root, childs[childs.Length - 1], 0);
            }
            List<DataNode>[] c = new List<DataNode>[1];
            root.Collect(childs, index, childs.Length - 1, new string[] { childs[childs.Length - 1] }, c);
            if (c[0] != null)
            {
                if (c[0].Count == 1)
                {
                    return JsonDataTable.ResolveValue(c[0][0], childs[childs.Length - 1], 0);
                }
                else
                {
                    object[] results = new object[c[0].Count];
                    for (int i = 0; i < results.Length; i++)
                    {
                        results[i] = JsonDataTable.ResolveValue(c[0][i], childs[childs.Length - 1], 0);
                    }
                    return results;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the column value.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        internal static object ResolveValue(DataNode o, string path, int depth)
        {
            // Depth limits the unwrapping. At depth 0 an object is looked up by path and a named
            // entry is unwrapped to its value. Arrays come back as nodes, and other nodes give
            // their plain value through GetValue. An object met at depth 1, or anything past depth
            // 1, is returned as the node itself. For a scalar row the path is ignored and the
            // row's own value is returned.
            if (depth > 1 || o == null)
            {
                return o;
            }
            switch (o.GetKind())
            {
                case ValueKind2.IsObject:
                    if (depth == 1)
                    {
                        return o;
                    }
                    else
                    {
                        return ResolveValue(((NamedValueList)o).GetValue(path), path, depth + 1);
                    }
                case ValueKind2.IsArray:
                    return o;
                case ValueKind2.IsObjectAttr:
                    return JsonDataTable.ResolveValue(((NamedNode)o).cadn, path, depth + 1);
                default:
                    return o.GetValue();
            }
        }

        /// <summary>
        /// Returns the columns of this datatable.
        /// </summary>
        public string[] Columns
        {
            get
            { return columnNames; }
        }

        /// <summary> 
        /// Returns the rows count.
        /// </summary>
        public int Count
        {
            get
            { return rows.Count; }
        }

        /// <summary>
        /// Moves to the before first record.
        /// </summary>
        public void BeforeFirst()
        {
            currentIndex = -1;
        }

        /// <summary>
        /// Moves to next row.
        /// </summary>
        /// <returns></returns>
        public bool Next()
        {
            // The index keeps growing past the end, so repeated calls keep returning false until
            // BeforeFirst.
            this.currentIndex++;
            if (currentIndex >= rows.Count)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
