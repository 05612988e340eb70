/*
 * Converts a DataRecordSet to and from a serialized element. Loading has two phases: OnLoad copies
 * the record set's own attributes from GetSheet(), then OnFinish walks the child tokens and sends
 * each known child name to a Read method, which fills or appends to a sub-object. Saving runs
 * through Validate, which opens an element and lets WriteHeader write the attributes in the same
 * order OnLoad reads them. WriteFooter then writes the child elements under the names the lookup
 * table maps back to readers. The only state is the dataRecordSet field, which every read and
 * write method uses.
 */
#pragma warning disable 0169, 1591

using System.Collections.Generic;

/// <summary>
/// Each instance serves exactly one DataRecordSet, fixed at construction.
/// </summary>
internal sealed class DataRecordSetInitializer : DocumentProcessorBase
{
    /// <summary>
    /// The base class receives the record set's adhj() result together with the owner; the record
    /// set itself is kept for the Read and Write methods.
    /// </summary>
    public DataRecordSetInitializer(Aspose.Diagram.DataRecordSet dataRecordSet, DisposableBase2 owner) : base(dataRecordSet.adhj(), owner)
    {
        this.dataRecordSet = dataRecordSet;
    }

    protected override void OnFinish()
    {
        // One TokenReader is reused across iterations: the loop runs while GetSheet().eyo(reader)
        // returns true, and each pass asks the reader for a name through ooh().
        TokenReader reader = new TokenReader();
        while (this.GetSheet().eyo(reader))
        {
            string name;
            // A null name skips the token. A name missing from the table is also ignored, so
            // unknown children are dropped without an error.
            if ((name = reader.ooh()) != null)
            {
                // The name-to-case table lives in the static LookupTables slot, so it is built on
                // the first call and reused by every later instance; capacity 7 matches the seven
                // names added.
                if (LookupTables.LookupTable031 == null)
                {
                    Dictionary<string, int> ht = new Dictionary<string, int>(7);
                    ht.Add(StringTable.GetString2(-231435266), 0);
                    ht.Add(StringTable.GetString2(-231421156), 1);
                    ht.Add(StringTable.GetString2(-231434484), 2);
                    ht.Add(StringTable.GetString2(-231434461), 3);
                    ht.Add(StringTable.GetString2(-231434900), 4);
                    ht.Add(StringTable.GetString2(-231434883), 5);
                    ht.Add(StringTable.GetString2(-231434933), 6);
                    LookupTables.LookupTable031 = ht;
                }

                int tmp;
                // Case numbers are the values stored above. For example, the name added with value
                // 3 routes to ReadDataColumn, and each such child appends one column.
                if (LookupTables.LookupTable031.TryGetValue(name, out tmp))
                {
                    switch (tmp)
                    {
                        case 0:
                            this.ReadAdoData();
                            break;

                        case 1:
                            this.ReadAutoLinkComparison();
                            break;

                        case 2:
                            this.ReadDataColumns();
                            break;

                        case 3:
                            this.ReadDataColumn();
                            break;

                        case 4:
                            this.ReadPrimaryKey();
                            break;

                        case 5:
                            this.ReadRefreshConflict();
                            break;

                        case 6:
                            this.ReadRowMap();
                            break;
                    }
                }
            }
        }
    }

    protected override void OnLoad()
    {
        // Each attribute call passes the property's current value along with the attribute name,
        // and the result is assigned back; the order here matches WriteHeader line for line.
        this.dataRecordSet.ID = this.GetSheet().eyo(StringTable.GetString2(-231419230), this.dataRecordSet.ID);
        this.dataRecordSet.ConnectionID = this.GetSheet().eyo(StringTable.GetString2(-231434848), this.dataRecordSet.ConnectionID);
        this.dataRecordSet.Command = this.GetSheet().eyo(StringTable.GetString2(-231434321), this.dataRecordSet.Command);
        // Options goes through int in both directions: the enum is cast to int for the call and
        // the int result is cast back to OptionsValue, which accepts any integer without a range
        // check.
        this.dataRecordSet.Options = (Aspose.Diagram.OptionsValue)this.GetSheet().eyo(StringTable.GetString2(-231434829), (int)this.dataRecordSet.Options);
        this.dataRecordSet.TimeRefreshed = this.GetSheet().eyo(StringTable.GetString2(-231434879), this.dataRecordSet.TimeRefreshed);
        this.dataRecordSet.NextRowID = this.GetSheet().eyo(StringTable.GetString2(-231435155), this.dataRecordSet.NextRowID);
        this.dataRecordSet.Name = this.GetSheet().eyo(StringTable.GetString2(-231419173), this.dataRecordSet.Name);
        this.dataRecordSet.RowOrder = this.GetSheet().eyo(StringTable.GetString2(-231435139), this.dataRecordSet.RowOrder);
        this.dataRecordSet.RefreshOverwriteAll = this.GetSheet().eyo(StringTable.GetString2(-231435188), this.dataRecordSet.RefreshOverwriteAll);
        this.dataRecordSet.RefreshNoReconciliationUI = this.GetSheet().eyo(StringTable.GetString2(-231435178), this.dataRecordSet.RefreshNoReconciliationUI);
        this.dataRecordSet.RefreshInterval = this.GetSheet().eyo(StringTable.GetString2(-231435210), this.dataRecordSet.RefreshInterval);
        this.dataRecordSet.ReplaceLinks = this.GetSheet().eyo(StringTable.GetString2(-231435236), this.dataRecordSet.ReplaceLinks);
        this.dataRecordSet.Checksum = this.GetSheet().eyo(StringTable.GetString2(-231435025), this.dataRecordSet.Checksum);
    }

    protected override void WriteHeader()
    {
        // These are the same table strings OnLoad reads, so a saved record set reloads into the
        // same properties; renaming an attribute in one place only would lose that value on
        // reload.
        this.GetList().snv(StringTable.GetString2(-231419230), this.dataRecordSet.ID);
        this.GetList().snv(StringTable.GetString2(-231434848), this.dataRecordSet.ConnectionID);
        this.GetList().snw(StringTable.GetString2(-231434321), this.dataRecordSet.Command);
        this.GetList().snw(StringTable.GetString2(-231434829), (int)this.dataRecordSet.Options);
        this.GetList().snw(StringTable.GetString2(-231434879), this.dataRecordSet.TimeRefreshed);
        this.GetList().snv(StringTable.GetString2(-231435155), this.dataRecordSet.NextRowID);
        this.GetList().snw(StringTable.GetString2(-231419173), this.dataRecordSet.Name);
        this.GetList().snw(StringTable.GetString2(-231435139), this.dataRecordSet.RowOrder);
        this.GetList().snw(StringTable.GetString2(-231435188), this.dataRecordSet.RefreshOverwriteAll);
        this.GetList().snw(StringTable.GetString2(-231435178), this.dataRecordSet.RefreshNoReconciliationUI);
        this.GetList().snv(StringTable.GetString2(-231435210), this.dataRecordSet.RefreshInterval);
        this.GetList().snw(StringTable.GetString2(-231435236), this.dataRecordSet.ReplaceLinks);
        this.GetList().snv(StringTable.GetString2(-231435025), this.dataRecordSet.Checksum);
    }

    protected override void WriteFooter()
    {
        // Each child name here equals the key the OnFinish table maps to a Read method: the keys
        // with table values 0, 2, 4, 5 and 6. The data column items use the key with value 3,
        // written inside WriteDataColumns.
        this.WriteAdoData(StringTable.GetString2(-231435266));
        this.WriteDataColumns(StringTable.GetString2(-231434484));
        this.WritePrimaryKeys(StringTable.GetString2(-231434900));
        this.WriteRefreshConflicts(StringTable.GetString2(-231434883));
        this.WriteRowMaps(StringTable.GetString2(-231434933));
    }

    public override void Validate()
    {
        // Nothing is written when the context's __na9ad7503c5e09269c9b033da() returns true.
        // Otherwise the element takes its name from the context's wom(), header attributes go
        // before footer children, and the parameterless snw() pairs with the opening snv call.
        if (!this.GetContext().__na9ad7503c5e09269c9b033da())
        {
            this.GetList().snv(this.GetContext().wom(), (WriteMode)1);
            this.WriteHeader();
            this.WriteFooter();
            this.GetList().snw();
        }
    }

    public void ReadAdoData()
    {
        // ADO data is read as a single value under the same name WriteAdoData writes, replacing
        // any earlier ADOData.
        this.dataRecordSet.ADOData = this.GetSheet().eyt(StringTable.GetString2(-231435266));
    }

    public void ReadAutoLinkComparison()
    {
        // Fills the existing AutoLinkComparison in place rather than creating a new one;
        // ContextType round-trips through int the same way Options does.
        Aspose.Diagram.AutoLinkComparison cs = this.dataRecordSet.AutoLinkComparison;
        cs.ColumnName = this.GetSheet().eyo(StringTable.GetString2(-231435023), cs.ColumnName);
        cs.ContextType = (Aspose.Diagram.ContextTypeValue)this.GetSheet().eyo(StringTable.GetString2(-231435070), (int)cs.ContextType);
        cs.ContextTypeLabel = this.GetSheet().eyo(StringTable.GetString2(-231435092), cs.ContextTypeLabel);
    }

    public void ReadDataColumns()
    {
        // Only the collection-level sort settings are read here; the individual columns arrive as
        // separate children handled by ReadDataColumn.
        Aspose.Diagram.DataColumnCollection dc = this.dataRecordSet.DataColumns;
        dc.SortColumn = this.GetSheet().eyo(StringTable.GetString2(-231435077), dc.SortColumn);
        dc.SortAsc = this.GetSheet().eyo(StringTable.GetString2(-231435132), dc.SortAsc);
    }

    public void ReadDataColumn()
    {
        // A new column is built from the collection's adfv() result and filled with every
        // attribute WriteDataColumnItems writes. It is then appended, so columns are added in the
        // order their tokens are read.
        Aspose.Diagram.DataColumn dc = new Aspose.Diagram.DataColumn(this.dataRecordSet.DataColumns.adfv());
        dc.ColumnNameID = this.GetSheet().eyo(StringTable.GetString2(-231435110), dc.ColumnNameID);
        dc.Name = this.GetSheet().eyo(StringTable.GetString2(-231419173), dc.Name);
        dc.Label = this.GetSheet().eyo(StringTable.GetString2(-231412924), dc.Label);
        dc.OrigLabel = this.GetSheet().eyo(StringTable.GetString2(-231435419), dc.OrigLabel);
        dc.LangID = this.GetSheet().eyo(StringTable.GetString2(-231420599), dc.LangID);
        dc.Calendar = this.GetSheet().eyo(StringTable.GetString2(-231412722), dc.Calendar);
        dc.DataType = this.GetSheet().eyo(StringTable.GetString2(-231435403), dc.DataType);
        dc.UnitType = this.GetSheet().eyo(StringTable.GetString2(-231435452), dc.UnitType);
        dc.Currency = this.GetSheet().eyo(StringTable.GetString2(-231435429), dc.Currency);
        dc.Degree = this.GetSheet().eyo(StringTable.GetString2(-231435478), dc.Degree);
        dc.DisplayWidth = this.GetSheet().eyo(StringTable.GetString2(-231435457), dc.DisplayWidth);
        dc.DisplayOrder = this.GetSheet().eyo(StringTable.GetString2(-231435510), dc.DisplayOrder);
        dc.Mapped = this.GetSheet().eyo(StringTable.GetString2(-231435499), dc.Mapped);
        dc.Hyperlink = this.GetSheet().eyo(StringTable.GetString2(-231413240), dc.Hyperlink);
        this.dataRecordSet.DataColumns.Add(dc);
    }

    public void ReadPrimaryKey()
    {
        // Keys that DiagramValueConverter.IsEmptyString reports as empty are dropped, so an empty
        // primary key element leaves PrimaryKeys unchanged.
        string key = this.GetSheet().eys();
        if (!DiagramValueConverter.IsEmptyString(key))
        {
            this.dataRecordSet.PrimaryKeys.Add(key);
        }
    }

    public void ReadRefreshConflict()
    {
        // Refresh conflicts and row maps share CreateRow, so both lists hold Row objects carrying
        // the same three identifiers.
        this.dataRecordSet.RefreshConflicts.Add(this.CreateRow());
    }

    public void ReadRowMap()
    {
        this.dataRecordSet.RowMaps.Add(this.CreateRow());
    }

    public Aspose.Diagram.Row CreateRow()
    {
        // Each row is created against the record set's adhj() result and takes RowID, ShapeID and
        // PageID under the names WriteRowIds writes.
        Aspose.Diagram.Row row = new Aspose.Diagram.Row(this.dataRecordSet.adhj());
        row.RowID = this.GetSheet().eyo(StringTable.GetString2(-231435286), row.RowID);
        row.ShapeID = this.GetSheet().eyo(StringTable.GetString2(-231407714), row.ShapeID);
        row.PageID = this.GetSheet().eyo(StringTable.GetString2(-231407653), row.PageID);
        return row;
    }

    public void WriteAdoData(string e)
    {
        // Written as one element holding the ADOData value, under the name passed in by
        // WriteFooter.
        this.GetList().snw(e, this.dataRecordSet.ADOData, (WriteMode)1);
    }

    public void WriteAutoLinkComparison(string e)
    {
        Aspose.Diagram.AutoLinkComparison cs = this.dataRecordSet.AutoLinkComparison;
        // The whole element is skipped when ColumnName equals string.Empty, so a comparison with
        // an empty column name leaves nothing on save.
        if (cs.ColumnName != string.Empty)
        {
            this.GetList().snv(e, (WriteMode)1);
            this.GetList().snw(StringTable.GetString2(-231435023), cs.ColumnName);
            this.GetList().snw(StringTable.GetString2(-231435070), (int)cs.ContextType);
            this.GetList().snw(StringTable.GetString2(-231435092), cs.ContextTypeLabel);
            this.GetList().snw();
        }
    }

    public void WriteDataColumns(string e)
    {
        // A collection whose IsDefault is true writes nothing, not even its sort attributes.
        // Otherwise the sort attributes come first, then each column as a nested item element, and
        // the outer element closes last.
        if (!this.dataRecordSet.DataColumns.IsDefault)
        {
            this.GetList().snv(e, (WriteMode)1);
            Aspose.Diagram.DataColumnCollection dc = this.dataRecordSet.DataColumns;
            this.GetList().snw(StringTable.GetString2(-231435077), dc.SortColumn);
            this.GetList().snw(StringTable.GetString2(-231435132), dc.SortAsc);
            this.WriteDataColumnItems(StringTable.GetString2(-231434461));
            this.GetList().snw();
        }
    }

    public void WriteDataColumnItems(string e)
    {
        // Writes one item element per column in enumeration order, carrying the attributes
        // ReadDataColumn reads back under the same names.
        foreach (Aspose.Diagram.DataColumn current in this.dataRecordSet.DataColumns)
        {
            this.GetList().snv(e, (WriteMode)1);
            this.GetList().snw(StringTable.GetString2(-231435110), current.ColumnNameID);
            this.GetList().snw(StringTable.GetString2(-231419173), current.Name);
            this.GetList().snw(StringTable.GetString2(-231412924), current.Label);
            this.GetList().snw(StringTable.GetString2(-231435419), current.OrigLabel);
            this.GetList().snw(StringTable.GetString2(-231420599), current.LangID);
            this.GetList().snv(StringTable.GetString2(-231412722), current.Calendar);
            this.GetList().snv(StringTable.GetString2(-231435403), current.DataType);
            this.GetList().snw(StringTable.GetString2(-231435452), current.UnitType);
            this.GetList().snv(StringTable.GetString2(-231435429), current.Currency);
            this.GetList().snw(StringTable.GetString2(-231435478), current.Degree);
            this.GetList().snw(StringTable.GetString2(-231435457), current.DisplayWidth);
            this.GetList().snw(StringTable.GetString2(-231435510), current.DisplayOrder);
            this.GetList().snw(StringTable.GetString2(-231435499), current.Mapped);
            this.GetList().snw(StringTable.GetString2(-231413240), current.Hyperlink);
            this.GetList().snw();
        }
    }

    public void WritePrimaryKeys(string e)
    {
        // Each key becomes its own element with the key as its value; ReadPrimaryKey later skips
        // any key that is empty.
        foreach (string current in this.dataRecordSet.PrimaryKeys)
        {
            this.GetList().snv(e, current, (WriteMode)1);
        }
    }

    public void WriteRefreshConflicts(string e)
    {
        // Each row gets its own element wrapped around WriteRowIds; an empty list writes nothing.
        foreach (Aspose.Diagram.Row current in this.dataRecordSet.RefreshConflicts)
        {
            this.GetList().snv(e, (WriteMode)1);
            this.WriteRowIds(current);
            this.GetList().snw();
        }
    }

    public void WriteRowMaps(string e)
    {
        // Same shape as WriteRefreshConflicts, so ReadRowMap can rebuild these rows with
        // CreateRow.
        foreach (Aspose.Diagram.Row current in this.dataRecordSet.RowMaps)
        {
            this.GetList().snv(e, (WriteMode)1);
            this.WriteRowIds(current);
            this.GetList().snw();
        }
    }

    public void WriteRowIds(Aspose.Diagram.Row row)
    {
        // The three identifier names match those CreateRow reads, so a written row reloads with
        // the same RowID, PageID and ShapeID.
        this.GetList().snw(StringTable.GetString2(-231435286), row.RowID);
        this.GetList().snw(StringTable.GetString2(-231407653), row.PageID);
        this.GetList().snw(StringTable.GetString2(-231407714), row.ShapeID);
    }

    /// <summary>
    /// The single record set this instance reads into and writes from; it is set once in the
    /// constructor.
    /// </summary>
    private Aspose.Diagram.DataRecordSet dataRecordSet;
}
