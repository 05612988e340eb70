/*
 * Saves a list of metadata properties as a spreadsheet in the chosen format, either to a stream or
 * to a file path. Both save methods build a fresh workbook, save it and dispose of it. Build
 * leaves a single worksheet and writes one row per property: the name in column 0, the value type
 * in column 1 and the formatted value in column 2. Nested packages recurse through WritePackage
 * and WritePackages, and every writer shares one row cursor passed by ref, so each call continues
 * where the previous one stopped. When the options ask for grouping, the rows of each nested
 * package become a collapsed outline group.
 */
using System.Collections.Generic;
using Aspose.Cells;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Export;

internal sealed class ExcelExporter : MetadataHolder
{
    private readonly SaveFormat format;
    private readonly ExcelExportOptions options;

    internal ExcelExporter(IEnumerable<MetadataProperty> source, SaveFormat format, ExcelExportOptions options)
        : base(source)
    {
        this.format = format;
        this.options = options;
    }

    /// <summary>
    /// Builds a new workbook from the properties and writes it into the caller's stream. The
    /// workbook is disposed once the save returns.
    /// </summary>
    internal override void LoadFrom(System.IO.Stream stream)
    {
        using (Workbook workbook = Build())
        {
            workbook.Save(stream, this.format);
        }
    }

    internal override void LoadFromPath(string filePath)
    {
        using (Workbook workbook = Build())
        {
            workbook.Save(filePath, this.format);
        }
    }

    private Workbook Build()
    {
        Workbook workbook = WorkbookLoader.CreateWorkbook();
        // we need to remove all unnecessary sheets
        // to avoid our data to be written into them
        workbook.Worksheets.Clear();

        // The sheet name comes from the string table. The default sheets were removed just before,
        // so this is the only sheet the data can land on.
        Worksheet sheet = workbook.Worksheets.Add(StringTable.GetTagName(-510276069));
        // Row cursor shared by every writer. Top-level properties are written with group set to
        // false, so they are never wrapped in an outline group.
        int row = 0;
        // common tag properties
        WriteProperties(sheet, ref row, this.Properties, false);

        // prepare the layout
        sheet.Outline.SummaryRowBelow = false;
        // Runs after all rows are written so that columns 0 to 2 are sized to the content that is
        // actually present.
        sheet.AutoFitColumns(0, 2);

        return workbook;
    }

    /// <summary>
    /// A null package writes nothing and leaves the row cursor unchanged. Otherwise a title row
    /// comes first, followed by the package's own properties.
    /// </summary>
    private void WritePackage(Worksheet sheet, ref int row, MetadataPackage package, bool group = false)
    {
        if (package != null)
        {
            WritePackageTitle(sheet, ref row, package);
            WriteProperties(sheet, ref row, (IEnumerable<MetadataProperty>)package, group);
        }
    }

    private void WritePackageTitle(Worksheet sheet, ref int row, MetadataPackage package)
    {
        // Merges the title row across the name, type and value columns. The package's runtime type
        // name then spans all three, set in italics to tell it apart from property rows.
        sheet.Cells.Merge(row, 0, 1, 3);
        Cell cell = sheet.Cells[row, 0];
        cell.PutValue(package.GetType().Name);
        Style style = cell.GetStyle();
        style.Font.IsItalic = true;
        cell.SetStyle(style);
        row++;
    }

    private void WriteProperties(Worksheet sheet, ref int row, IEnumerable<MetadataProperty> properties, bool group)
    {
        // First row of this property list, kept so WriteGroupCell can outline exactly the rows
        // written by this call.
        int start = row;

        foreach (MetadataProperty property in properties)
        {
            // Null entries are skipped without taking up a row.
            if (property == null)
                continue;

            sheet.Cells[row, 0].PutValue(property.Name);
            // A property with no value, or a value marked as null, gets only its name in column 0,
            // and the row advances.
            if (property.Value != null && !property.Value.IsNullValue())
            {
                sheet.Cells[row, 1].PutValue(property.Value.Type.ToString());
                switch (property.Value.Type)
                {
                    case MetadataPropertyType.Metadata:
                        // Advances past the property's own row so the nested package's title lands
                        // on the next row.
                        row++;
                        WritePackage(sheet, ref row, (MetadataPackage)property.Value.RawValue, true);
                        break;
                    case MetadataPropertyType.MetadataArray:
                        WritePackages(sheet, ref row, (MetadataPackage[])property.Value.RawValue);
                        break;
                    case MetadataPropertyType.PropertyValueArray:
                        // Splits the array into nested packages and other raw values. For example,
                        // [1, package, "a"] gives raw values [1, "a"], formatted together into
                        // column 2. In that case the package is not written, because raw values
                        // take precedence.
                        var propertyValues = (PropertyValue[])property.Value.RawValue;
                        if (propertyValues == null)
                            break;

                        var subPackages = new List<MetadataPackage>();
                        var subProperties = new List<object>();
                        foreach (var propertyValue in propertyValues)
                        {
                            if (propertyValue.Type == MetadataPropertyType.Metadata)
                            {
                                subPackages.Add((MetadataPackage)propertyValue.RawValue);
                                continue;
                            }

                            subProperties.Add(propertyValue.RawValue);
                        }

                        // Only when the array holds packages and no raw values are the packages
                        // written out. An empty array just moves on to the next row.
                        if (subProperties.Count > 0)
                        {
                            sheet.Cells[row, 2].PutValue(this.Container.FormatValue(subProperties.ToArray()));
                            row++;
                        }
                        // if there are packages, but no primitive values - display the packages
                        // otherwise their values will be hidden/will not be visible
                        else if (subPackages.Count > 0)
                        {
                            WritePackages(sheet, ref row, subPackages.ToArray());
                        }
                        else
                        {
                            row++;
                        }
                        break;
                    // primitives and guids
                    default:
                        // Any other type is formatted by the container into column 2 and takes
                        // exactly one row.
                        sheet.Cells[row, 2].PutValue(this.Container.FormatValue(property.Value.RawValue));
                        row++;
                        break;
                }
            }
            else
            {
                row++;
            }
        }

        // Grouping happens only when options were supplied and GroupCells is set.
        if (this.options != null && this.options.GroupCells)
        {
            WriteGroupCell(sheet, start, row, group);
        }
    }

    /// <summary>
    /// Moves past the current property row once, then writes each package as a grouped block. A
    /// null array writes nothing and leaves the cursor unchanged.
    /// </summary>
    private void WritePackages(Worksheet sheet, ref int row, MetadataPackage[] packages)
    {
        if (packages != null)
        {
            row++;
            foreach (var package in packages)
            {
                WritePackage(sheet, ref row, package, true);
            }
        }
    }

    private void WriteGroupCell(Worksheet sheet, int start, int end, bool group)
    {
        // closed grouping is important to create a grid-based
        // tree-based representation of metadata in Excel 
        const bool isClosed = true;

        // end is the next free row, so the last written row is end - 1. For start 5 and end 8,
        // rows 5 to 7 are grouped. If nothing was written, last is less than start and no group is
        // made.
        int last = end - 1;
        if (group && (last >= start))
        {
            sheet.Cells.GroupRows(start, last, isClosed);
        }
    }
}
