/*
 * Turns Datasource objects, whose fields carry values, optional nested fields, region names and a
 * content type, into ADO.NET DataSets and DataTables, and reshapes field lists into table groups.
 * IsNestedRegions and NormalizeFields look only at top-level fields for nested fields or region
 * names, and NormalizeFields regroups them into TABLE fields. GetDataSets walks each datasource
 * recursively: every TABLE-content field becomes a named DataTable, and every other field becomes
 * a typed column filled through ConvertValue, which may decode and resize images. GetDataTables
 * instead builds one flat, single-row table per datasource. All paths derive column names by
 * stripping matches of the shared IndexRegex from field names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Galnoras.Api.Contract;
using Galnoras.Assembly.Data;
using Galnoras.Auxiliary;

namespace Galnoras.Assembly.Helpers
{
    /// <summary>
    /// Provides union methods for access, convertion and check datasource object
    /// </summary>
    public class DatasourceReader
    {
        /// <summary>
        /// Indicate that datasources contain fields that could be processed by nested regions
        /// </summary>
        /// <param name="datasources">Datasource array</param>
        /// <returns>True if <paramref name="datasources"/> contain fields that could be processed by nested regions; otherwise false</returns>
        public static bool IsNestedRegions(Datasource[] datasources)
        {
            // Both checks look only at each datasource's top-level fields, so a region name set
            // only on a nested field is not detected.
            bool hasNestedTable = datasources.Any(datasource => HasNestedTable(datasource));
            bool hasRegionsName = datasources.Any(datasource => HasRegionsName(datasource));

            return hasNestedTable || hasRegionsName;
        }

        /// <summary>
        /// Normalize field from other format for using in a image reports
        /// </summary>
        /// <param name="datasource">Datasource object</param>
        /// <returns>Member of the DatasourceField class</returns>
        public static DatasourceField[] NormalizeFields(Datasource datasource)
        {
            DatasourceField group;
            List<DatasourceField> fields = new List<DatasourceField>();

            // Only top-level fields are inspected here as well.
            bool hasNestedTable = datasource.Fields.Any(field => HasNestedTable(field));
            bool hasRegionsName = datasource.Fields.Any(field => HasRegionsName(field));

            if (!hasNestedTable && !hasRegionsName)
            {
                // With neither feature present, the caller gets back the datasource's own array
                // rather than a copy.
                return datasource.Fields;
            }

            // Region names take precedence: when both features are present, fields keep their own
            // nested fields and are only grouped by region.
            if (hasRegionsName)
            {
                Dictionary<string, List<DatasourceField>> regionsGroup = new Dictionary<string, List<DatasourceField>>();

                foreach (var field in datasource.Fields)
                {
                    // Fields without a region name are collected under the empty-string key.
                    string regionName = field.RegionName ?? string.Empty;

                    if (!regionsGroup.ContainsKey(regionName))
                    {
                        regionsGroup.Add(regionName, new List<DatasourceField>());
                    }

                    regionsGroup[regionName].Add(field);
                }

                // Groups are wrapped only when there is more than one key. For example, region
                // names "A", "A" and null give the keys "A" and "", so two TABLE groups are
                // produced. If every field names the same region, there is one key and the fields
                // are returned flat.
                var existRegionsName = regionsGroup.Keys.Count > 1;

                foreach (var group0 in regionsGroup)
                {
                    if (existRegionsName)
                    {
                        // Name, RegionName and the single value all equal the group key, and
                        // ContentType TABLE makes SetRegion treat the group as its own table.
                        group = new DatasourceField
                        {
                            Name = group0.Key,
                            RegionName = group0.Key,
                            NestedFields = group0.Value.ToArray(),
                            ContentType = ContentType.TABLE,
                            Values = new[] { group0.Key }
                        };
                        fields.Add(group);
                    }
                    else
                    {
                        fields.AddRange(group0.Value);
                    }
                }
            }
            else if (hasNestedTable)
            {
                // The two filters are complementary: fields with nested fields are kept as they
                // are, and all fields without them are gathered together.
                List<DatasourceField> tableFields = datasource.Fields.Where(field => HasNestedTable(field)).ToList();
                List<DatasourceField> fieldsWithoutTable = datasource.Fields.Where(field => field.NestedFields == null).ToList();

                fields.AddRange(tableFields);

                if (fieldsWithoutTable.Any())
                {
                    // Loose fields are wrapped in an unnamed TABLE field placed first; because the
                    // name is empty, SetRegion gives its table the resource name tableNameT.
                    fields.Insert(0, new DatasourceField { Name = string.Empty, NestedFields = fieldsWithoutTable.ToArray(), ContentType = ContentType.TABLE, Values = new[] { string.Empty } });
                }
            }

            return fields.ToArray();
        }

        /// <summary>
        /// Compiled once and shared by every conversion path; the pattern comes from resources, and
        /// whatever it matches is removed from a field name to form the column name, so fields that
        /// differ only in the matched part share one column.
        /// </summary>
        private static readonly Regex IndexRegex = new Regex(Resources.Messages.indexFormat, RegexOptions.Compiled);

        /// <summary>
        /// Gets collection of <see cref="DataSet"/> element from <see cref="Datasource"/> object
        /// </summary>
        /// <param name="datasources">Reporting datasources</param>
        /// <returns>Collection of <see cref="DataSet"/> element</returns>
        public static DataSet[] GetDataSets(Datasource[] datasources)
        {
            // Each datasource gets its own DataSet, built by GetDataSet.
            return datasources.Select(GetDataSet).ToArray();
        }

        /// <summary>
        /// Gets collection of <see cref="DataTable"/> element from <see cref="Datasource"/> object
        /// </summary>
        /// <param name="datasources">Reporting datasources</param>
        /// <returns>Collection of <see cref="DataTable"/> element</returns>
        public static DataTable[] GetDataTables(IEnumerable<Datasource> datasources)
        {
            // Each datasource becomes one independent flat table built by ConvertTable.
            return datasources.Select(ConvertTable).ToArray();
        }

        #region Private Methods

        /// <summary>
        /// Recursive builder used by GetDataSet. A TABLE field creates or reuses a DataTable named
        /// after its region, and its nested fields are processed with that table as the parent. Any
        /// other field writes one converted value into the parent table named by relationTable.
        /// </summary>
        private static void ProcessingDatasource(DataSet dataSet, DatasourceField[] fields, List<DataRelation> dataRelations, string relationTable, int level)
        {
            if (fields == null)
            {
                return;
            }

            // A null relation list, as passed by GetDataSet, is replaced with an empty one.
            dataRelations = dataRelations ?? new List<DataRelation>();

            foreach (var field in fields)
            {
                string region = string.Empty;
                bool isChildFields = false;

                SetRegion(field, ref isChildFields, ref region);

                if (isChildFields)
                {
                    // A table is created only for the first TABLE field with a given region name,
                    // and later fields with that name reuse it. Each new table starts with the id
                    // column from resources.
                    if (!dataSet.Tables.Contains(region))
                    {
                        dataSet.Tables.Add(new DataTable(region));
                        dataSet.Tables[region].Columns.Add(Resources.Messages.idColumnT);
                    }

                    if (!string.IsNullOrEmpty(relationTable))
                    {
                        // A nested table receives one column named after its parent table plus a
                        // resource suffix; the Contains check keeps repeated nested fields from
                        // adding it twice.
                        var relationColumn = relationTable + Resources.Messages.relationColumn;
                        if (!dataSet.Tables[region].Columns.Contains(relationColumn))
                        {
                            dataSet.Tables[region].Columns.Add(relationColumn);
                        }

                        var postfix = string.Format(Resources.Messages.relationColumnFormat, relationTable, region);

                        var parentColumn = dataSet.Tables[relationTable].Columns[Resources.Messages.idColumnT];
                        var childColumn = dataSet.Tables[region].Columns[relationColumn];
                        var casche = dataRelations.Exists(dr => dr.RelationName.Equals(postfix));

                        foreach (DataRelation relation in dataRelations)
                        {
                            dataSet.Relations.Add(relation);
                        }
                    }
                }
                else
                {
                    // A non-table field belongs to the table of the enclosing TABLE field.
                    region = relationTable;
                    DataTable dataTable = dataSet.Tables[region];

                    // Fields with an empty name write no value, but their nested fields are still
                    // processed below.
                    if (!string.IsNullOrEmpty(field.Name))
                    {
                        DataRow dataRow = null;
                        var columnName = IndexRegex.Replace(field.Name, string.Empty);

                        if (!dataTable.Columns.Contains(columnName))
                        {
                            switch (field.Type)
                            {
                                case DatasourceFieldType.Binary:
                                    dataTable.Columns.Add(columnName, typeof(byte[]));
                                    break;

                                case DatasourceFieldType.Boolean:
                                    dataTable.Columns.Add(columnName, typeof(bool));
                                    break;

                                case DatasourceFieldType.Integer:
                                    dataTable.Columns.Add(columnName, typeof(int));
                                    break;

                                case DatasourceFieldType.Text:
                                    dataTable.Columns.Add(columnName, typeof(string));
                                    break;
                            }

                            // A newly created column is filled in the first row, and that row is
                            // created if the table has none yet.
                            dataRow = dataTable.Rows.Count == 0
                                          ? dataTable.Rows.Add(new object[] { })
                                          : dataTable.Rows[0];
                        }
                        else
                        {
                            // For an existing column, the value goes into the first row whose cell
                            // is still DBNull; if every row already holds a value, a new row is
                            // added. For example, the first field mapping to column X fills row 0,
                            // and the second finds row 0 occupied, so it adds and fills row 1. In
                            // this way repeated fields become successive rows.
                            bool exist = true;
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                var value = dataTable.Rows[i][columnName];
                                if (value == DBNull.Value)
                                {
                                    dataRow = dataTable.Rows[i];
                                    exist = false;
                                    break;
                                }
                            }

                            if (exist)
                            {
                                dataRow = dataTable.Rows.Add(new object[] { });
                            }
                        }

                        // Here the stripped column name is used, so the value lands in the shared
                        // column.
                        dataRow[columnName] = ConvertValue(field, dataTable.Columns[columnName]);
                    }
                }

                if (field.NestedFields != null)
                {
                    // For a TABLE field, region is the new table; otherwise it is still
                    // relationTable, so the nested fields of a leaf field go into the same table.
                    ProcessingDatasource(dataSet, field.NestedFields, dataRelations, region, 1);
                }
            }
        }

        /// <summary>
        /// First pass of a two-pass build used by the Datasource overload. It creates tables and
        /// columns only, and collects every leaf field, tagged with its table, into
        /// fieldsWithoutTable so values can be placed afterwards.
        /// </summary>
        private static void ProcessingDatasource(DataSet dataSet, IEnumerable<DatasourceField> fields, string tableName, ref List<DatasourceField> fieldsWithoutTable)
        {
            if (fields == null)
            {
                return;
            }

            string region;

            foreach (var field in fields)
            {
                bool isChildFields = false;
                region = string.Empty;

                SetRegion(field, ref isChildFields, ref region);

                if (isChildFields)
                {
                    if (!dataSet.Tables.Contains(region))
                    {
                        dataSet.Tables.Add(new DataTable(region));
                        dataSet.Tables[region].Columns.Add(Resources.Messages.idColumnT);
                    }
                }
                else
                {
                    region = tableName;
                    DataTable dataTable = dataSet.Tables[region];
                    if (!dataTable.Columns.Contains(field.Name))
                    {
                        var columnName = IndexRegex.Replace(field.Name, string.Empty);
                        switch (field.Type)
                        {
                            case DatasourceFieldType.Binary:
                                dataTable.Columns.Add(columnName, typeof(byte[]));
                                break;

                            case DatasourceFieldType.Boolean:
                                dataTable.Columns.Add(columnName, typeof(bool));
                                break;

                            case DatasourceFieldType.Integer:
                                dataTable.Columns.Add(columnName, typeof(int));
                                break;

                            case DatasourceFieldType.Text:
                                dataTable.Columns.Add(columnName, typeof(string));
                                break;
                        }
                    }

                    // The field is cloned so that setting RegionName does not change the caller's
                    // field.
                    DatasourceField fieldChild = (DatasourceField)field.Clone();
                    fieldChild.RegionName = region;
                    fieldsWithoutTable.Add(fieldChild);
                }

                if (field.NestedFields != null)
                {
                    // Nested fields inherit region, which is either the new table or the current
                    // one.
                    ProcessingDatasource(dataSet, field.NestedFields, region, ref fieldsWithoutTable);
                }
            }
        }

        /// <summary>
        /// Second pass. The collected values are grouped per table and column in the order they
        /// were met, and the value at position i is written to row i of its table.
        /// </summary>
        private static void ProcessingDatasource(DataSet dataSet, Datasource datasource)
        {
            List<DatasourceField> fieldsWithoutTable = new List<DatasourceField>();
            ProcessingDatasource(dataSet, datasource.Fields, null, ref fieldsWithoutTable);

            // Each key joins the table name, a resource separator and the stripped column name;
            // its list keeps the values in the order the fields were found.
            Dictionary<string, object> fieldsDic = new Dictionary<string, object>();
            foreach (var field in fieldsWithoutTable)
            {
                DataTable table = dataSet.Tables[field.RegionName];
                var fieldColumnName = IndexRegex.Replace(field.Name, string.Empty);
                DataColumn column = table.Columns[fieldColumnName];
                object value = ConvertValue(field, column);
                var tableColumn = field.RegionName + Resources.Messages.stringFormat + fieldColumnName;
                if (!fieldsDic.ContainsKey(tableColumn))
                {
                    fieldsDic.Add(tableColumn, new List<object>());
                }
                List<object> fieldValues = (List<object>)fieldsDic[tableColumn];

                fieldValues.Add(value);
            }

            string tableName;
            string columnName;
            foreach (var dic in fieldsDic)
            {
                // Table and column are recovered as the first two underscore-separated parts of
                // the key, so this only works when neither name contains an underscore itself.
                tableName = dic.Key.Split('_')[0];
                columnName = dic.Key.Split('_')[1];
                List<object> values = (List<object>)dic.Value;
                DataTable dataTable = dataSet.Tables[tableName];
                for (int i = 0; i < values.Count; i++)
                {
                    DataRow row = null;
                    // Rows are added as needed. For example, a column with three values and
                    // another with one give three rows, and the second column fills only row 0.
                    if ((dataTable.Rows.Count - 1) < i)
                    {
                        row = dataTable.Rows.Add(new object[] { });
                    }
                    else
                    {
                        row = dataTable.Rows[i];
                    }
                    row[columnName] = values[i];
                }
            }
        }

        /// <summary>
        /// Only TABLE content sets the outputs. For other fields, isChildFields stays false and the
        /// caller's region is left unchanged. An empty TABLE name falls back to the tableNameT
        /// resource.
        /// </summary>
        private static void SetRegion(DatasourceField field, ref bool isChildFields, ref string region)
        {
            if (field.ContentType == ContentType.TABLE)
            {
                isChildFields = true;
                region = string.IsNullOrEmpty(field.Name) ? Resources.Messages.tableNameT : field.Name;
            }
        }

        private static object ConvertValue(DatasourceField field, DataColumn column)
        {
            
            // Null entries are dropped first, so every branch below sees only non-null strings.
            string[] values = field.Values.Where(filed => filed != null).ToArray();

            if (column.DataType == typeof(byte[]))
            {
                // Only the first value is decoded as base64. An empty value list makes this index
                // throw, and text that is not base64 makes the decoding throw.
                var decodeValue = Convert.FromBase64String(values[0]);

                // Resizing happens only when the field carries a Dimension. ResizeImage then still
                // returns the bytes unchanged unless both width and height are set.
                if (field.Dimension != null)
                {
                    Dimension dimension = field.Dimension.Value;

                    decodeValue = ResizeImage(decodeValue, dimension.Width, dimension.Height);
                }

                return decodeValue;
            }

            if (column.DataType == typeof(bool))
            {
                // With no values, this returns the text "False" and not a bool; the conversion to
                // the column type is left to the row assignment.
                if (values.Length == 0)
                {
                    return false.ToString();
                }

                return values[0];
            }

            if (column.DataType == typeof(int))
            {
                // As for bool, a missing value becomes the text "0", and a present one is returned
                // as the original string.
                if (values.Length == 0)
                {
                    return 0.ToString();
            }

                return values[0];
            }

            // Text columns receive all non-null values concatenated with no separator. For
            // example, Values ["a", null, "b"] give "ab".
            var result = string.Empty;
            foreach (var value in values)
            {
                result += value;
            }

            return result;            
        }
        
        /// <summary>
        /// Without both dimensions the original array is returned as it is. Otherwise the image is
        /// rebuilt from the bytes and passed to JpegHelper.CropImage with 96 DPI on both axes. The
        /// result is converted back to a byte array through ImageConverter and disposed afterwards.
        /// </summary>
        private static byte[] ResizeImage(byte[] img, int? width, int? height)
        {
            if (width == null || height == null)
            {
                return img;
            }

            const int baseDpi = 96;
            // Passed as a factory, so the image is created from the bytes only when CropImage asks
            // for it.
            Image CreateImage() => IOUtils.GetImage(img);
            using (var res = JpegHelper.CropImage(baseDpi, baseDpi, CreateImage, width.Value, height.Value, 0, 0))
            {
                var converter = new ImageConverter();
                return (byte[])converter.ConvertTo(res, typeof(byte[]));
            }
        }

        #region Checks        

        private static bool HasNestedTable(Datasource datasource)
        {
            return datasource.Fields.Any(field => HasNestedTable(field));
        }

        private static bool HasRegionsName(Datasource datasource)
        {
            return datasource.Fields.Any(field => HasRegionsName(field));
        }

        private static bool HasNestedTable(DatasourceField datasourceField)
        {
            // A field counts as a nested table when it has nested fields at all, even an empty
            // array.
            return datasourceField.NestedFields != null;
        }

        private static bool HasRegionsName(DatasourceField datasourceField)
        {
            // Any non-null region name counts, including an empty string.
            return datasourceField.RegionName != null;
        }

        #endregion

        #region Members of System.Linq

        static DataSet GetDataSet(Datasource datasource)
        {
            DataSet resultDataSet = new DataSet();

            // The build starts with no parent table and a null relation list; the recursion fills
            // the new DataSet in place.
            ProcessingDatasource(resultDataSet, datasource.Fields, null, null, 1);

            return resultDataSet;
        }

        static DataTable ConvertTable(Datasource datasource)
        {
            DataTable result = new DataTable();

            DatasourceField[] fields = datasource.Fields;

            foreach (DatasourceField field in fields)
            {
                // Each field contributes at most one column, typed by its field type. A stripped
                // name that repeats an earlier column makes Add throw a duplicate-name exception.
                var columnName = IndexRegex.Replace(field.Name, string.Empty);
                switch (field.Type)
                {
                    case DatasourceFieldType.Binary:
                        result.Columns.Add(columnName, typeof(byte[]));
                        continue;

                    case DatasourceFieldType.Boolean:
                        result.Columns.Add(columnName, typeof(bool));
                        continue;

                    case DatasourceFieldType.Integer:
                        result.Columns.Add(columnName, typeof(int));
                        continue;

                    case DatasourceFieldType.Text:
                        result.Columns.Add(columnName, typeof(string));
                        continue;
                }
            }

            // The table always has exactly one row, holding the single converted value of each
            // field.
            DataRow dataRow = result.Rows.Add(new object[] { });

            for (int j = 0; j < result.Columns.Count; j++)
            {
                DataColumn column = result.Columns[j];

                try
                {
                    // Columns are paired with fields by position, which holds only when every
                    // field added a column. A field whose type matches none of the four cases
                    // would shift the later pairings by one.
                    dataRow[column] = ConvertValue(fields[j], column);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return result;
        }

        #endregion

        #endregion
    }
}
