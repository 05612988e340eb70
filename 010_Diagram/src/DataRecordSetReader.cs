/*
 * Fills one DataRecordSet from its source. OnProcess reads the set's own attributes, passing each
 * field's current value along with its key. OnEnd then reads names through a TokenReader for as
 * long as ReaderHelper.dsr returns true. It sends each known name to one of seven readers, for
 * data source, auto-link, column sort, column, primary key, refresh conflict or row map. The
 * column, key and row readers append to the set's collections, while the others overwrite existing
 * fields. The name-to-case table is built once and stored in a static field shared by every
 * instance.
 */
using Aspose.Diagram;

internal sealed class DataRecordSetReader : ProcessorBase
{
    private Diagram diagram;

    private DataRecordSet recordSet;

    /// <summary>
    /// The base constructor receives the record set's adhj() value together with parent.
    /// </summary>
    public DataRecordSetReader(Diagram diagram, DataRecordSet recordSet, DisposableBase parent)
        : base(recordSet.adhj(), parent)
    {
        this.diagram = diagram;
        this.recordSet = recordSet;
    }

    protected override void OnEnd()
    {
        var tokenReader = new TokenReader();
        // The reader is primed with an empty string. Each pass then takes its current text and
        // skips null and any name not in the table.
        tokenReader.ooh(string.Empty);
        while (ReaderHelper.dsr(tokenReader, GetOwner().wom()))
        {
            var text = tokenReader.ooh();
            if (text == null)
            {
                continue;
            }
            // The table is built lazily and stored in LookupTables.abyd, so all readers share it.
            // Its keys are the same seven strings that RegisterHandlers registers, in the same
            // order.
            if (LookupTables.abyd == null)
            {
                var dictionary = new System.Collections.Generic.Dictionary<string, int>(7);
                dictionary.Add(StringTable.GetString2(-231434598), 0);
                dictionary.Add(StringTable.GetString2(-231421156), 1);
                dictionary.Add(StringTable.GetString2(-231434484), 2);
                dictionary.Add(StringTable.GetString2(-231434461), 3);
                dictionary.Add(StringTable.GetString2(-231434900), 4);
                dictionary.Add(StringTable.GetString2(-231434883), 5);
                dictionary.Add(StringTable.GetString2(-231434933), 6);
                LookupTables.abyd = dictionary;
            }
            int value;
            if (!LookupTables.abyd.TryGetValue(text, out value))
            {
                continue;
            }
            // The case numbers follow the order of the dictionary entries above, so adding or
            // reordering a name means changing both places.
            switch (value)
            {
                case 0:
                    ReadDataSource();
                    break;
                case 1:
                    ReadAutoLink();
                    break;
                case 2:
                    ReadDataColumnSort();
                    break;
                case 3:
                    ReadDataColumn();
                    break;
                case 4:
                    ReadPrimaryKey();
                    break;
                case 5:
                    ReadRefreshConflict();
                    break;
                case 6:
                    ReadRowMap();
                    break;
            }
        }
    }

    /// <summary>
    /// Registers a MethodInvoker on this reader under each of the seven names that OnEnd also
    /// dispatches on.
    /// </summary>
    protected void RegisterHandlers()
    {
        GetOptions().Register(StringTable.GetString2(-231434598), new[] { new MethodInvoker(this, StringTable.GetString2(-231434920)) });
        GetOptions().Register(StringTable.GetString2(-231421156), new[] { new MethodInvoker(this, StringTable.GetString2(-231434968)) });
        GetOptions().Register(StringTable.GetString2(-231434484), new[] { new MethodInvoker(this, StringTable.GetString2(-231434995)) });
        GetOptions().Register(StringTable.GetString2(-231434461), new[] { new MethodInvoker(this, StringTable.GetString2(-231434981)) });
        GetOptions().Register(StringTable.GetString2(-231434900), new[] { new MethodInvoker(this, StringTable.GetString2(-231434784)) });
        GetOptions().Register(StringTable.GetString2(-231434883), new[] { new MethodInvoker(this, StringTable.GetString2(-231434803)) });
        GetOptions().Register(StringTable.GetString2(-231434933), new[] { new MethodInvoker(this, StringTable.GetString2(-231434793)) });
    }

    protected override void OnProcess()
    {
        recordSet.ID = GetSource().dsr(StringTable.GetString2(-231419230), recordSet.ID);
        recordSet.ConnectionID = GetSource().dsr(StringTable.GetString2(-231434848), recordSet.ConnectionID);
        recordSet.Command = GetSource().dsr(StringTable.GetString2(-231434321), recordSet.Command);
        // Options is passed as an int and cast back to OptionsValue, the same round trip used for
        // ContextType in ReadAutoLink.
        recordSet.Options = (OptionsValue)GetSource().dsr(StringTable.GetString2(-231434829), (int)recordSet.Options);
        recordSet.TimeRefreshed = GetSource().dsr(StringTable.GetString2(-231434879), recordSet.TimeRefreshed);
        recordSet.NextRowID = GetSource().dsr(StringTable.GetString2(-231435155), recordSet.NextRowID);
        recordSet.Name = GetSource().dsr(StringTable.GetString2(-231419173), recordSet.Name);
        recordSet.RowOrder = GetSource().dsr(StringTable.GetString2(-231435139), recordSet.RowOrder);
        recordSet.RefreshOverwriteAll = GetSource().dsr(StringTable.GetString2(-231435188), recordSet.RefreshOverwriteAll);
        recordSet.RefreshNoReconciliationUI = GetSource().dsr(StringTable.GetString2(-231435178), recordSet.RefreshNoReconciliationUI);
        recordSet.RefreshInterval = GetSource().dsr(StringTable.GetString2(-231435210), recordSet.RefreshInterval);
        recordSet.ReplaceLinks = GetSource().dsr(StringTable.GetString2(-231435236), recordSet.ReplaceLinks);
        recordSet.Checksum = GetSource().dsr(StringTable.GetString2(-231435025), recordSet.Checksum);
    }

    /// <summary>
    /// Hands the text, with an empty-string fallback, to adhn on the record set.
    /// </summary>
    public void ReadDataSource()
    {
        recordSet.adhn(GetSource().dsr(StringTable.GetString2(-231435010), string.Empty));
    }

    /// <summary>
    /// Updates the existing AutoLinkComparison object in place rather than replacing it.
    /// </summary>
    public void ReadAutoLink()
    {
        var autoLinkComparison = recordSet.AutoLinkComparison;
        autoLinkComparison.ColumnName = GetSource().dsr(StringTable.GetString2(-231435023), autoLinkComparison.ColumnName);
        autoLinkComparison.ContextType = (ContextTypeValue)GetSource().dsr(StringTable.GetString2(-231435070), (int)autoLinkComparison.ContextType);
        autoLinkComparison.ContextTypeLabel = GetSource().dsr(StringTable.GetString2(-231435092), autoLinkComparison.ContextTypeLabel);
    }

    /// <summary>
    /// Sets the sort column and sort direction on the existing DataColumns collection.
    /// </summary>
    public void ReadDataColumnSort()
    {
        var dataColumns = recordSet.DataColumns;
        dataColumns.SortColumn = GetSource().dsr(StringTable.GetString2(-231435077), dataColumns.SortColumn);
        dataColumns.SortAsc = GetSource().dsr(StringTable.GetString2(-231435132), dataColumns.SortAsc);
    }

    /// <summary>
    /// The new column is built from DataColumns.adfv() and appended only after every field has been
    /// read. LangID is the only field read with an empty-string fallback and passed through
    /// ValueChecks.xcx, instead of keeping the column's current value.
    /// </summary>
    public void ReadDataColumn()
    {
        var dataColumn = new DataColumn(recordSet.DataColumns.adfv());
        dataColumn.ColumnNameID = GetSource().dsr(StringTable.GetString2(-231435110), dataColumn.ColumnNameID);
        dataColumn.Name = GetSource().dsr(StringTable.GetString2(-231419173), dataColumn.Name);
        dataColumn.Label = GetSource().dsr(StringTable.GetString2(-231412924), dataColumn.Label);
        dataColumn.OrigLabel = GetSource().dsr(StringTable.GetString2(-231435419), dataColumn.OrigLabel);
        dataColumn.LangID = ValueChecks.xcx(GetSource().dsr(StringTable.GetString2(-231420599), string.Empty));
        dataColumn.Calendar = GetSource().dsr(StringTable.GetString2(-231412722), dataColumn.Calendar);
        dataColumn.DataType = GetSource().dsr(StringTable.GetString2(-231435403), dataColumn.DataType);
        dataColumn.UnitType = GetSource().dsr(StringTable.GetString2(-231435452), dataColumn.UnitType);
        dataColumn.Currency = GetSource().dsr(StringTable.GetString2(-231435429), dataColumn.Currency);
        dataColumn.Degree = GetSource().dsr(StringTable.GetString2(-231435478), dataColumn.Degree);
        dataColumn.DisplayWidth = GetSource().dsr(StringTable.GetString2(-231435457), dataColumn.DisplayWidth);
        dataColumn.DisplayOrder = GetSource().dsr(StringTable.GetString2(-231435510), dataColumn.DisplayOrder);
        dataColumn.Mapped = GetSource().dsr(StringTable.GetString2(-231435499), dataColumn.Mapped);
        dataColumn.Hyperlink = GetSource().dsr(StringTable.GetString2(-231413240), dataColumn.Hyperlink);
        recordSet.DataColumns.Add(dataColumn);
    }

    /// <summary>
    /// Reads the same key as a column's ColumnNameID. The value is added only when
    /// DiagramValueConverter.IsEmptyString says it is not empty, so a blank value adds nothing.
    /// </summary>
    public void ReadPrimaryKey()
    {
        var text = GetSource().dsr(StringTable.GetString2(-231435110), string.Empty);
        if (!DiagramValueConverter.IsEmptyString(text))
        {
            recordSet.PrimaryKeys.Add(text);
        }
    }

    /// <summary>
    /// Refresh conflicts and row maps both go through ReadRow and differ only in the collection
    /// they are added to.
    /// </summary>
    public void ReadRefreshConflict()
    {
        recordSet.RefreshConflicts.Add(ReadRow());
    }

    public void ReadRowMap()
    {
        recordSet.RowMaps.Add(ReadRow());
    }

    /// <summary>
    /// Creates a Row from the record set's adhj() value and fills RowID, ShapeID and PageID,
    /// passing each field's initial value with its key.
    /// </summary>
    public Row ReadRow()
    {
        var row = new Row(recordSet.adhj());
        row.RowID = GetSource().dsr(StringTable.GetString2(-231435286), row.RowID);
        row.ShapeID = GetSource().dsr(StringTable.GetString2(-231407714), row.ShapeID);
        row.PageID = GetSource().dsr(StringTable.GetString2(-231407653), row.PageID);
        return row;
    }
}
