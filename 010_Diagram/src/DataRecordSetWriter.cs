using System;
using Aspose.Diagram;
using System.Collections.Specialized;

/// <summary>
/// This class is reponsible for writing DataRecordSets element and other child elements
/// in the VDX.
/// </summary>
internal sealed class DataRecordSetWriter
{
    private DataRecordSetCollection dataRecordSets;
    private XmlStreamWriter writer;
    private AttributeWriter handler;

    /// <summary>
    /// Creates an instance of DataRecordSetWriter
    /// </summary>
    /// <param name="dataRecordSets">the DataRecordSets to write.</param>
    /// <param name="writer">the instance of Writer to write in the export data.</param>
    internal DataRecordSetWriter(DataRecordSetCollection dataRecordSets, XmlStreamWriter writer)
    {
        this.dataRecordSets = dataRecordSets;
        this.writer = writer;
        this.handler = new AttributeWriter(writer);
    }

    /// <summary>
    /// This methods writes the DataRecordSets Element and other child elements
    /// in the export data.
    /// </summary>
    internal void WriteDocument()
    {
        // The root carries the next-ID and active-set counters before the shared header, then one
        // child per record set in collection order.
        writer.WriteBoolLiteral(false);
        writer.StartElement(StringTable.GetString2(-231434611));
        writer.WriteAttribute2(StringTable.GetString2(-231434630), dataRecordSets.NextId);
        writer.WriteAttribute2(StringTable.GetString2(-231435308), dataRecordSets.ActiveRecordsetId);
        AttributeWriter.WriteHeader(writer);
        writeDataRecordSetElements();
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the DataRecordSet elements in the export data.
    /// </summary>
    private void writeDataRecordSetElements()
    {
        for (int i = 0; i < dataRecordSets.Count; i++)
        {
            DataRecordSet drs = dataRecordSets[i];
            writeDataRecordSetElement(drs, i);
        }
    }

    /// <summary>
    /// This methods writes the DataRecordSet elements in the export data.
    /// </summary>
    /// <param name="drs">the DataRecordSet element to be written.</param>
    /// <param name="drsIndex">index of the DataRecordSet element.</param>
    private void writeDataRecordSetElement(DataRecordSet drs, int drsIndex)
    {
        writer.StartElement(StringTable.GetString2(-231434559));
        writeDataRecordSetAttributes(drs);

        // Child order is fixed: definition, columns, primary keys, then row maps.
        writeDefinition(drs, drsIndex);
        WriteColumns(drs.DataColumns);
        WritePrimaryKeys(drs.PrimaryKeys);
        WriteRowMaps(drs.RowMaps);

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the DataRecordSet attributes in the export data.
    /// </summary>
    /// <param name="drs">the DataRecordSet element whos attribute should be written.</param>
    private void writeDataRecordSetAttributes(DataRecordSet drs)
    {
        writer.WriteAttribute(StringTable.GetString2(-231419230), (long)drs.ID);
        writer.WriteAttribute(StringTable.GetString2(-231434848), (long)drs.ConnectionID);
        writer.WriteAttribute(StringTable.GetString2(-231434879), drs.TimeRefreshed);
        writer.WriteAttribute(StringTable.GetString2(-231435155), (long)drs.NextRowID);
        writer.WriteAttribute(StringTable.GetString2(-231435025), (long)drs.Checksum);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231434321), drs.Command);
    }

    /// <summary>
    /// This methods writes the Definition element in the export data.
    /// </summary>
    /// <param name="drs">the DataRecordSet element whos definition should be written.</param>
    /// <param name="drsIndex">the index of the DataRecordSet element.</param>
    private void writeDefinition(DataRecordSet drs, int drsIndex)
    {
        writer.StartElement(StringTable.GetString2(-231434598));

        // A missing definition gets a generated name from the 1-based index, so the second set
        // gets suffix 2. This writes it back to the record set.
        if (drs.GetDefinition() == null)
        {
            drs.SetDefinition(StringTable.GetString2(-231451488) + (drsIndex + 1));
        }
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435010), drs.GetDefinition());
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the DataColumn elements in the export data.
    /// </summary>
    /// <param name="dcs">the DataColumns of the DataRecordSet.</param>
    internal void WriteColumns(DataColumnCollection dcs)
    {
        writer.StartElement(StringTable.GetString2(-231434484));
        foreach (DataColumn dc in dcs)
        {
            WriteColumn(dc);
        }

        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the DataColumn element in the export data.
    /// </summary>
    /// <param name="dc">the DataColumn to be written.</param>
    internal void WriteColumn(DataColumn dc)
    {
        writer.StartElement(StringTable.GetString2(-231434461));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435110), dc.ColumnNameID);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), dc.Name);
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231412924), dc.Label);
        // The numeric language ID is converted to a language code, and an empty code is not
        // written.
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231420599), ValueChecks.ToLanguageCode((int)dc.LangID));
        writer.WriteAttribute(StringTable.GetString2(-231435403), (int)dc.DataType);
        writer.WriteAttribute(StringTable.GetString2(-231435429), (int)dc.Currency);
        writer.WriteAttribute(StringTable.GetString2(-231435457), dc.DisplayWidth);
        writer.WriteAttribute(StringTable.GetString2(-231435510), dc.DisplayOrder);
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the PrimaryKey elements in the export data.
    /// </summary>
    /// <param name="pks">the PrimaryKey collection.</param>
    internal void WritePrimaryKeys(StringCollection pks)
    {
        writer.StartElement(StringTable.GetString2(-231434900));
        // Every key is written as an attribute of the same name on one element, so only the last
        // value can survive in well-formed output.
        foreach (String pk in pks)
        {
            writer.WriteNonEmptyAttribute(StringTable.GetString2(-231435110), pk);
        }
        writer.EndEmptyOrFullElement();
    }

    /// <summary>
    /// This methods writes the RowMap collection in the exportdata.
    /// </summary>
    /// <param name="rows">the RowMap collection.</param>
    internal void WriteRowMaps(RowCollection rows)
    {
        // Row maps are written directly inside the record set with no wrapper, one element per
        // row.
        foreach (Row row in rows)
        {
            writer.StartElement(StringTable.GetString2(-231434933));
            writer.WriteAttribute(StringTable.GetString2(-231435286), row.RowID);
            writer.WriteAttribute(StringTable.GetString2(-231407653), row.PageID);
            writer.WriteAttribute(StringTable.GetString2(-231407714), row.ShapeID);
            writer.EndEmptyOrFullElement();
        }
    }
}
