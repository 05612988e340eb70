/*
 * Loads the XML maps part into the workbook's XmlMaps collection. ReadXmlMaps checks the root
 * element and copies two root attributes into the selection namespaces and the schema namespace.
 * It then walks the children: schema elements are added to the schemas list as XML text, and map
 * elements go to ReadXmlMap. ReadXmlMap creates and registers an XmlMap, fills it from its
 * attributes, and creates an XmlDataBinding for a binding child, which ReadDataBinding fills. The
 * readBindingAsText flag decides whether one binding attribute is stored as a source URL string or
 * as a file-binding boolean.
 */
using System.Text;
using Aspose.Cells;

internal sealed class XmlMapsReader
{
    private WorkbookLoadContext context;
    private bool readBindingAsText;
    internal XmlMapsReader(WorkbookLoadContext context, bool readBindingAsText)
    {
        this.context = context;
        this.readBindingAsText = readBindingAsText;
    }
    internal void ReadXmlMaps(XmlTokenReader reader)
    {
        // ReadRootElement throws CellsException with ExceptionType.InvalidData when the first
        // content node is not an element with the expected name, so nothing is added for such a
        // document.
        this.ReadRootElement(reader);
        // An empty root has no children, so the method returns here, before the root's attributes
        // are read.
        if (reader.IsEmptyElement())
        {
            return;
        }
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301380479))
                {
                    this.context.SourceWorkbook.Worksheets.XmlMaps.SetSelectionNamespaces(reader.ReadValueString());
                }
                else if (name == StringTable.GetString(-301139755))
                {
                    this.context.SourceWorkbook.Worksheets.XmlMaps.SetSchemaNamespace(reader.ReadValueString());
                }
            }
        }
        // Moves past the root start tag to its first child node.
        reader.Read();
        // Any exception while the children are read is caught and dropped, so schemas and maps
        // added before it stay in the collection.
        try
        {
            // The loop ends at the root's end element, so each branch must leave the reader past
            // the node it handled or the loop would not advance.
            while (reader.GetNodeType() != NodeKind2.EndElement)
            {
                reader.MoveToContent();
                if (reader.GetNodeType() != NodeKind2.Element)
                {
                    reader.SkipElementContent();
                    continue;
                }
                if (reader.GetQualifiedName() == StringTable.GetString(-301191697))
                {
                    this.context.SourceWorkbook.Worksheets.XmlMaps.GetSchemas().Add(reader.ToXmlString());
                    continue;
                }
                if (reader.GetQualifiedName() == StringTable.GetString(-301139917))
                {
                    this.ReadXmlMap(reader);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
        catch
        {
        }
    }
    internal void ReadXmlMap(XmlTokenReader reader)
    {
        // The map is registered before its attributes are read, so a map element without
        // attributes, or one whose later reading fails, still leaves an entry.
        Aspose.Cells.XmlMap map = new Aspose.Cells.XmlMap(this.context.SourceWorkbook.Worksheets);
        this.context.SourceWorkbook.Worksheets.XmlMaps.AddMap(map);
        // With no attributes the element is skipped with its content and the method returns.
        if (!reader.HasAttributes())
        {
            reader.SkipElementContent();
            return;
        }
        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301405704))
            {
                map.SetId(reader.ReadValueInt(1));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301357869))
            {
                map.Name = reader.ReadValueString();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139927))
            {
                map.SetRootElementName(reader.ReadValueString());
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139937))
            {
                map.SetSchemaId(reader.ReadValueString());
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139960))
            {
                map.SetShowImportExportErrors(reader.ReadValueBool(false));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139871))
            {
                map.SetAutoFit(reader.ReadValueBool(false));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139885))
            {
                map.SetAppend(reader.ReadValueBool(false));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139890))
            {
                map.SetPreserveSortLayout(reader.ReadValueBool(false));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139541))
            {
                map.SetPreserveFormat(reader.ReadValueBool(false));
            }
        }
        // The reader is reset after the attribute loop and before the element checks below; an
        // empty map element is skipped without reading any children.
        reader.ResetToRoot();
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139554))
            {
                // Each binding child gets a new XmlDataBinding tied to this map, which is set on
                // the map before ReadDataBinding fills its fields; all other children are skipped.
                Aspose.Cells.XmlDataBinding binding = new Aspose.Cells.XmlDataBinding(this.context.SourceWorkbook.Worksheets, map);
                map.SetDataBinding(binding);
                this.ReadDataBinding(reader, binding);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // SkipNode moves past the map's end element so the caller's loop continues at the next
        // sibling.
        reader.SkipNode();
    }
    private void ReadDataBinding(XmlTokenReader reader, XmlDataBinding binding)
    {
        // Without attributes the method returns without resetting the reader, and the caller's
        // SkipElementContent then passes over the element.
        if (!reader.HasAttributes())
        {
            return;
        }
        while (reader.MoveToNextAttribute())
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301139572))
            {
                // The same attribute is kept either as text through SetSourceUrl or as a boolean
                // through SetFileBinding, depending on readBindingAsText.
                if (this.readBindingAsText)
                {
                    binding.SetSourceUrl(reader.ReadValueString());
                }
                else
                {
                    binding.SetFileBinding(reader.ReadValueBool(true));
                }
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139507))
            {
                binding.SetBindingName(reader.ReadValueString());
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139470))
            {
                binding.SetConnectionId(reader.ReadValueInt(1));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139481))
            {
                binding.SetLoadMode(EnumStringConverter.ParseUnderlineStyle(reader.GetValue()));
            }
            else if (reader.GetQualifiedName() == StringTable.GetString(-301139657))
            {
                binding.SetFileBindingName(reader.ReadValueString());
            }
            else
            {
                // Other attributes are ignored.
            }
        }
        reader.ResetToRoot();
    }
    private void ReadRootElement(XmlTokenReader reader)
    {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.GetString(-301139749))
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301191718));
        }
    }
}
