using System;
using System.Collections;
using System.Data;
using Aspose.Diagram;

using Aspose.Diagram.Manipulation;
/// <summary>
/// Base for loaders that fetch rows from one kind of data source; subclasses only supply
/// OpenDataTable, while matching rows to shapes is shared here.
/// </summary>
internal abstract class DataRecordBinder
{
    /// <summary>
    /// This procedure set properties value of shapes in a diagram with the 
    /// data in a DataRecordSet.
    /// </summary>
    /// <param name="dataRecSet">DataRecordset to be used.</param>
    /// <exception cref="DiagramException">DiagramException</exception>
    /// 
	
    public void ApplyRecordSet(DataRecordSet dataRecSet)
	{
        // With any primary key, rows are matched by key values; otherwise RowMaps' RowID is used
        // as a position.
        bool isPKSet = dataRecSet.PrimaryKeys.Count > 0;
        Diagram diag = GetDiagram(dataRecSet);
        DataConnection dataConn = GetDataConnection(dataRecSet);
        // The whole table is loaded once and reused for every RowMap.
        DataTable rows = 
            OpenDataTable(dataConn);

        RowCollection rowMaps = dataRecSet.RowMaps;
        //Set the property value of shape with data in Record
        for (Int32 i = 0; i < rowMaps.Count; i++)
        {

            // Get the shape that corresponds to this RowMap.
            Aspose.Diagram.Shape shape = diag.Pages.GetPage((Int32)rowMaps[i].PageID).Shapes.afqe(rowMaps[i].ShapeID);

            if (isPKSet)
            {
                // Get a match.
                foreach (DataRow dataRow in rows.Rows)
                {
                    // Starts true, so a key with no matching prop or no matching column never
                    // rules a row out; if no key matches anything, every row is applied to the
                    // shape.
                    bool IsMatch = true;
                    foreach (string pkName in dataRecSet.PrimaryKeys)
                    {
                        if (shape.Props != null)
                        {
                            foreach (Prop p in shape.Props)
                            {
                                // A prop counts as the key if its Name or NameU is the prefixed
                                // key name, or its label equals the key name.
                                if ((StringTable.GetString2(-231362554) + pkName == p.Name) || (StringTable.GetString2(-231362554) + pkName == p.NameU) || (pkName == p.Label.Value))
                                {
                                    // Find the column we will need to compare.
                                    if (rows.Columns.Contains(pkName))
                                    {
                                        // Compared as strings, so the column value's ToString form
                                        // must equal the prop text exactly.
                                        IsMatch &= p.Value.Val == dataRow[pkName].ToString();     // pkName is the name of the column
                                    }
                                }
                            }
                        }

                    }
                    // Every matching row is applied in turn, so with duplicate keys the last
                    // matching row wins.
                    if (IsMatch)
                    {
                        UpdateShape(rows, shape, dataRow);
                    }
                }
            }
            else
            {
                // RowID is one-based: RowID 1 reads Rows[0], and a RowID of Rows.Count reads the
                // last row. A RowID of 0 would index -1 and throw.
                if ((Int32)rowMaps[i].RowID <= rows.Rows.Count)
                {
                    DataRow dr = rows.Rows[(Int32)rowMaps[i].RowID - 1];
                    UpdateShape(rows, shape, dr);
                }
            }
        }
	}

    public static DataRecordBinder ResolveProvider(DataConnection dataConn)
	{
        DataConnectionType connType = GetConnectionType(dataConn);
        return CreateProvider(connType);
	}

    public static DataRecordBinder CreateProvider(DataConnectionType connType)
	{
        switch (connType)
        {
            case DataConnectionType.SQL:
                return new SqlConnectionProvider();
            // QLEDB is the OLE DB type as the enum spells it.
            case DataConnectionType.QLEDB:
                return new OleDbTableLoader();
            case DataConnectionType.ODBC:
                return new OdbcTableLoader();
            case DataConnectionType.Unknown:
                // Throw exception
                DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231362540)));
                // Reached only if ThrowDiagramError returns; callers get null then.
                return null;
            default:
                string message = StringTable.GetString2(-231362312);
                string[] args = new string[1];
                args[0] = connType.ToString();
                DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(message, args));
                return null;
        }
	}

    /// <summary>
    /// This procedure will update the shape with data in Datarow.
    /// It will go thru each of the properties in the shape and 
    /// find its match in the Datarow if any and update it accordingly.
    /// </summary>
    /// <param name="table"></param>
    /// <param name="shape">The shape that needs to be updated with the data</param>
    /// <param name="dr">The data row with which the data needs to be updated</param>
    private static void UpdateShape(DataTable table, Aspose.Diagram.Shape shape, DataRow dr)
    {
        // Each prop maps to a column by its label first, then Name, then NameU, with the prefix
        // stripped from the names; a prop with none of these gives an empty name, which no column
        // matches.
        String propName;

        foreach (Aspose.Diagram.Prop prop in shape.Props)
        {
            propName = String.Empty;
            // Get the prop name corresponding to label first and then name
            // or nameU 
            if (prop.Label.Value != null && prop.Label.Value.Length > 0)
            {
                propName = prop.Label.Value;
            }
            if (propName.Length == 0 && prop.Name != null && prop.Name.Length > 0)
            {
                propName = prop.Name.Replace(StringTable.GetString2(-231362554), string.Empty);
            }
            if (propName.Length == 0 && prop.NameU != null && prop.NameU.Length > 0)
            {
                propName = prop.NameU.Replace(StringTable.GetString2(-231362554), string.Empty);
            }
            if (table.Columns.Contains(propName))
            {
                prop.Value.Val = dr[propName].ToString();
                // Every nested shape's placeholder user cell receives the value, so with several
                // matched props the last one written remains.
                SetUserCellValue(shape, prop.Value.Val);
            }
        }
        {
            // Fields are refreshed after all props are set, so formulas read the new values.
            ShapeAttributeCollector manager = new ShapeAttributeCollector(shape);
            UpdateFields(shape, manager);
        }
    }

    private static void SetUserCellValue(Aspose.Diagram.Shape shape, String value)
    {
        // Recurses through all nested shapes at every depth.
        foreach (Aspose.Diagram.Shape itr in shape.Shapes)
        {
            Aspose.Diagram.User headerFooterPlaceHolder = itr.Users.agdf(StringTable.GetString2(-231362340));
            if (headerFooterPlaceHolder != null)
            {
                headerFooterPlaceHolder.Value.Val = value;
            }
            SetUserCellValue(itr, value);
        }
    }
    private static void UpdateFields(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
    {

        foreach (Aspose.Diagram.Shape itr in shape.Shapes)
        {
            // Only the first field of the sub-shape and its master is considered.
            if (itr.Type == TypeValue.Shape && itr.MasterShape != null && itr.Fields.Count > 0 && itr.MasterShape.Fields.Count > 0)
            {
                // Set the field value if the collector holds the master field's formula
                if (collector.HasKey(itr.MasterShape.Fields[0].Value.Ufev.F))
                {
                    itr.Fields[0].Value.Val
                        = collector.GetValues()[itr.MasterShape.Fields[0].Value.Ufev.F].ToString();
                }
            }
            // The collector is pointed at each child before descending, so deeper levels read that
            // child's values.
            collector.SetShape(itr);
            UpdateFields(itr, collector);
            collector.SetShape(shape);
        }
    }
    /// <summary>
    /// it returns the DataConnection object stored in the diagram's collection 
    /// of connections.
    /// </summary>
    /// <param name="dataRecSet">
    /// A data recordset referencing a data connection in the diagram.
    /// </param>
    /// <returns>
    /// The DataConnection object refernced by the datarecset.
    /// </returns>
    /// <exception cref="DiagramException">DiagramException</exception>
    private Aspose.Diagram.DataConnection GetDataConnection(DataRecordSet dataRecSet)
    {
        Diagram diag = GetDiagram(dataRecSet);
        DataConnection dataConn = diag.DataConnections.GetDataConnection(dataRecSet.ConnectionID);
        // A missing connection raises a diagram error carrying the ConnectionID.
        if (dataConn == null)
        {
            string s1 = StringTable.GetString2(-231434579);
            string[] s2 = new string[1];
            s2[0] = dataRecSet.ConnectionID.ToString();
            DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(s1, s2));
        }
        return dataConn;
    }

    /// <summary>
    /// This method retrieves an object reference to the diagram associated with the data
    /// recordset given.
    /// </summary>
    /// <param name="dataRecSet">
    /// The data recordset whose owner diagram we're trying to find.
    /// </param>
    /// <returns>
    /// The owner diagram of the datarecordset object.
    /// </returns>
    private Diagram GetDiagram(DataRecordSet dataRecSet)
    {
        Diagram.DiagramHolder holder = (Diagram.DiagramHolder)(object)dataRecSet.adhj().wol().wol();
        return holder.adkg();
    }

    private static DataConnectionType GetConnectionType(DataConnection dataConn)
    {
        // An empty or null connection string cannot be classified.
        if (dataConn.ConnectionString == null || dataConn.ConnectionString.Length == 0)
        {
            return DataConnectionType.Unknown;
        }

        // The string is split into key/value pairs, and only the key of each pair is compared,
        // trimmed and upper-cased.
        string[] elements = dataConn.ConnectionString.Split(StringTable.GetString2(-231431214).ToCharArray());
        ArrayList arLst = new ArrayList();
        foreach (string element in elements)
        {
            string[] section = element.Split(StringTable.GetString2(-231430862).ToCharArray());
            if (section.Length > 0)
            {
                // The first key naming ODBC or OLE DB decides at once, before any SQL check.
                if (section[0].Trim().ToUpper() == StringTable.GetString2(-231362388))
                {
                    return DataConnectionType.ODBC;
                }
                else if (section[0].Trim().ToUpper() == StringTable.GetString2(-231362399))
                {
                    return DataConnectionType.QLEDB;
                }
                else
                {
                    arLst.Add(section[0].Trim().ToUpper());
                }
            }
        }
        // SQL is chosen only if no ODBC or OLE DB key came first and one of two known keys is
        // present.
        if (arLst.Contains(StringTable.GetString2(-231362384)) || arLst.Contains(StringTable.GetString2(-231362427)))
            return DataConnectionType.SQL;

        return DataConnectionType.Unknown;
    }

    protected abstract DataTable OpenDataTable(DataConnection dataConn);
}
