/*
 * Flattens a metadata property tree into delimited text, with a header line first and then one
 * line per leaf property, and writes the result to a stream or a file. LoadFrom and LoadFromPath
 * both build the whole text in a StringBuilder before writing. The three WriteProperties overloads
 * recurse into each other: a package is walked as a property sequence, an array is walked package
 * by package, and nested packages found in property values feed back into the sequence walk.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Export;

internal sealed class CsvMetadataExporter : MetadataHolder
{
    private readonly CsvExportOptions options;

    internal CsvMetadataExporter(IEnumerable<MetadataProperty> properties, CsvExportOptions options) : base(properties) {
        this.options = options;
    }
    internal override void LoadFrom(Stream stream) {
        StringBuilder builder = new StringBuilder();
        // The same format string shapes the header and every data row, so its three placeholders
        // take column titles here and name, type and value later.
        string header = string.Format(StringTable.GetTagName(-510275937), StringTable.GetTagName(-510265123), StringTable.GetTagName(-510275987), StringTable.GetTagName(-510275974));
        builder.AppendLine(header);
        WriteProperties(Properties(), builder);
        StreamWriter writer = new StreamWriter(stream);
        writer.Write(builder.ToString());
        // Closing the writer also closes the caller's stream.
        writer.Close();
    }
    internal override void LoadFromPath(string path) {
        StringBuilder builder = new StringBuilder();
        string header = string.Format(StringTable.GetTagName(-510275937), StringTable.GetTagName(-510265123), StringTable.GetTagName(-510275987), StringTable.GetTagName(-510275974));
        builder.AppendLine(header);
        WriteProperties(Properties(), builder);
        System.IO.File.WriteAllText(path, builder.ToString());
    }
    private void WriteProperties(MetadataPackage package, StringBuilder builder) {
        if (package != null) {
            WriteProperties((IEnumerable<MetadataProperty>)package, builder);
        }
    }
    private void WriteProperties(IEnumerable<MetadataProperty> properties, StringBuilder builder) {
        string name = null;
        string typeName = null;
        string valueText = null;
        foreach (MetadataProperty property in properties) {
            if (property != null) {
                name = property.Name;
                typeName = null;
                valueText = null;
                // Null properties and null values produce no row, because typeName and valueText
                // stay null.
                if (property.Value != null && !property.Value.IsNullValue()) {
                    typeName = property.Value.Type.ToString();
                    if (property.Value.Type == MetadataPropertyType.Metadata) {
                        // A nested package gets no row of its own. Only its leaf properties are
                        // written, in place, after the rows already emitted.
                        WriteProperties((MetadataPackage)property.Value.RawValue, builder);
                    }
                    else if (property.Value.Type == MetadataPropertyType.MetadataArray) {
                        WriteProperties((MetadataPackage[])property.Value.RawValue, builder);
                    }
                    else if (property.Value.Type == MetadataPropertyType.PropertyValueArray) {
                        PropertyValue[] values = (PropertyValue[])property.Value.RawValue;
                        if (values != null) {
                            List<MetadataPackage> packages = new List<MetadataPackage>();
                            List<object> rawValues = new List<object>();
                            foreach (PropertyValue item in values) {
                                if (item.Type == MetadataPropertyType.Metadata) {
                                    packages.Add((MetadataPackage)item.RawValue);
                                }
                                else {
                                    rawValues.Add(item.RawValue);
                                }
                            }
                            // Raw values take precedence: when the array holds any non-package
                            // items, they become one value cell, and the nested packages in it are
                            // not written.
                            if (rawValues.Count > 0) {
                                valueText = Container().csx(rawValues.ToArray());
                            }
                            else if (packages.Count > 0) {
                                WriteProperties(packages.ToArray(), builder);
                            }
                        }
                    }
                    else {
                        valueText = Container().csx(property.Value.RawValue);
                    }
                }
                // A row is written only when all three cells are non-null.
                if (name != null && typeName != null && valueText != null) {
                    string line = string.Format(StringTable.GetTagName(-510275937), name, typeName, valueText);
                    builder.AppendLine(line);
                }
            }
        }
    }
    private void WriteProperties(MetadataPackage[] packages, StringBuilder builder) {
        if (packages != null) {
            foreach (MetadataPackage package in packages) {
                WriteProperties(package, builder);
            }
        }
    }
    private void GroupRows(Worksheet worksheet, int firstRow, int endRow, bool group) {
        // endRow is exclusive, so rows firstRow through endRow - 1 are grouped. For example, 3 and
        // 7 group rows 3 to 6, and an empty range does nothing.
        int lastRow = endRow - 1;
        if (group) {
            if (lastRow >= firstRow) {
                worksheet.Cells.GroupRows(firstRow, lastRow, true);
            }
        }
    }

}
