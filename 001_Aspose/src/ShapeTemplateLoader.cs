/*
 * Applies styling from a template part inside a zip archive to shapes. Load runs from
 * ApplyShapeStyle: it parses the template tree and, when a related entry exists, resolves bindings
 * from it. A failed lookup clears templatePath, so later calls skip the lookup. ApplyShapeStyle
 * resolves a name, possibly through a property mapping, to a template node, tries drawing
 * properties first and falls back to fill and font adjustments. sharedShapes persists across
 * calls, so later shapes can use an earlier one as a color reference.
 */
using System.Collections;
using System.IO;

internal sealed class ShapeTemplateLoader {
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;

    [FieldFlag]
    private ZipArchive archive;
    /// <summary>
    /// Set to null when no index can be parsed or the entry is missing, which stops further load
    /// attempts.
    /// </summary>
    private string templatePath;
    private ChartSheetTree templateTree;
    private Hashtable bindings;
    private bool option;
    /// <summary>
    /// Maps a template attribute value to the first shape registered under it, for as long as this
    /// loader lives.
    /// </summary>
    private Hashtable sharedShapes = new Hashtable();

    internal ShapeTemplateLoader(Aspose.Cells.Workbook book, ZipArchive zip, string path, bool flag) {
        workbook = book;
        archive = zip;
        templatePath = path;
        option = flag;
    }

    internal void Load() {
        if ((this.templatePath != null) && (this.templateTree == null)) {
            // A result of -1 means no index could be read from the path.
            int num = EnumStringConverter.ParseDottedIndex(this.templatePath);
            if (num == -1) {
                this.templatePath = null;
            }
            else {
                string str = ExtensionParser.amcc(this.templatePath)
                                 .Replace('\\', '/');
                // The part name joins the directory of templatePath, with backslashes turned into
                // '/', and the parsed index; path names a related entry derived from that part
                // name.
                string text = str + StringTable.xjd(-301151973) + NumberFormatter.aped(num) + StringTable.xjd(-301373174);
                string path = str + StringTable.xjd(-301431851) + ExtensionParser.amca(text) + StringTable.xjd(-301383580);
                ArchiveEntry entry = this.archive.GetEntry(text);
                Stream stream = this.archive.OpenEntryStream(entry);
                if (entry == null) {
                    this.templatePath = null;
                }
                else {
                    try {
                        this.templateTree = DocumentHelpers.ParseStream(stream, null, true);
                    } finally {
                        stream.Close();
                    }
                    // Bindings stay null when the related entry is absent, and ApplyDrawing passes
                    // them on either way.
                    if (this.archive.EntryExists(path, false) != -1) {
                        XmlTokenReader reader;
                        reader = StreamHelper.OpenEntry(this.archive, path, true);
                        this.bindings = ChartBindingResolver.bajv(reader, null, this.workbook, this.archive, str + StringTable.xjd(-301357307), path);
                        reader.Close();
                    }
                }
            }
        }
    }

    internal void ApplyShapeStyle(string name, Aspose.Cells.Drawing.Shape shape) {
        this.Load();
        if (this.templateTree != null) {
            NamedValueNode node = null;
            // The name is stored on the shape before any lookup, even when no node matches.
            shape.cego = name;
            // A property stored under a fixed key for this name redirects the lookup to another
            // node name.
            string str = (string)ReadProperties(this.templateTree.bumx(), name)[StringTable.xjd(-301355666)];
            if (str == null) {
                node = FindNode(this.templateTree.bumx(), name);
            }
            else {
                node = FindNode(this.templateTree.bumx(), str);
            }

            // ApplyFillAndFont runs only when a node exists but no drawing was applied. It gets
            // the same resolved name, so its own FindNode succeeds.
            if ((node != null) && !this.ApplyDrawing(shape, node)) {
                ApplyFillAndFont(shape, this.sharedShapes, this.templateTree.bumx(), (str == null) ? name : str);
            }
        }
    }

    private bool ApplyDrawing(Aspose.Cells.Drawing.Shape shape, NamedValueNode node) {
        node = DocumentHelpers.FindElement(node, StringTable.xjd(-301125070));
        if (node == null) {
            return false;
        }

        // The first matching child that holds the nested element is applied and the rest are
        // ignored.
        for (Node child = node.bcpq(); child != null; child = child.bcps()) {
            if ((child.bcpe == NodeKind2.Element) && (child.bcpg == StringTable.xjd(-301125075))) {
                NamedValueNode drawing;
                drawing = DocumentHelpers.FindElement(child, StringTable.xjd(-301151977));
                if (drawing != null) {
                    DrawingLoader.ApplyNonVisualProperties(drawing, shape, null, this.bindings);
                    return true;
                }
            }
        }

        return false;
    }

    internal static Hashtable ReadProperties(NamedValueNode node, string name)
    {
        Hashtable properties = new Hashtable();
        NamedValueNode list = DocumentHelpers.FindElement(node, StringTable.xjd(-301151997));
        if (list != null) {
            for (Node child = list.bcpq(); child != null; child = child.bcps()) {
                if ((child.bcpe == NodeKind2.Element) && (child.bcpg == StringTable.xjd(-301151874))) {
                    NamedValueNode entry = (NamedValueNode)child;
                    string text = entry.GetAttributeValue(StringTable.xjd(-301357884));
                    string text2;
                    text2 = entry.GetAttributeValue(StringTable.xjd(-301151884));
                    // Only entries whose first attribute equals a fixed value and whose second
                    // equals name count. A later entry with the same key overwrites an earlier
                    // one.
                    if ((text == StringTable.xjd(-301151897)) && (text2 == name)) {
                        string text3;
                        text3 = entry.GetAttributeValue(StringTable.xjd(-301151918));
                        properties[text3] = entry.GetAttributeValue(StringTable.xjd(-301151924));
                    }
                }
            }
        }

        return properties;
    }

    internal static NamedValueNode FindNode(NamedValueNode node, string name) {
        NamedValueNode list = DocumentHelpers.FindElement(node, StringTable.xjd(-301137812));
        if (list != null) {
            for (Node child = list.bcpq(); child != null; child = child.bcps()) {
                if ((child.bcpe == NodeKind2.Element) && (child.bcpg == StringTable.xjd(-301412079))) {
                    // Returns the first element whose attribute equals name, or null when the list
                    // or a match is missing.
                    if (((NamedValueNode)child).GetAttributeValue(StringTable.xjd(-301137836)) == name) {
                        return (NamedValueNode)child;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Expects name to resolve to a node, as ApplyShapeStyle ensures; with a null node the first
    /// child access throws.
    /// </summary>
    internal static void ApplyFillAndFont(Aspose.Cells.Drawing.Shape shape, Hashtable shapes, NamedValueNode root, string name) {
        Aspose.Cells.Drawing.Shape source = shape;
        NamedValueNode node = FindNode(root, name);
        string text = null;
        string str2 = null;
        for (Node child = node.bcpq(); child != null; child = child.bcps()) {
            if ((child.bcpe == NodeKind2.Element) && (child.bcpg == StringTable.xjd(-301137850))) {
                text = ((NamedValueNode)child).GetAttributeValue(StringTable.xjd(-301150536));
                str2 = ((NamedValueNode)child).GetAttributeValue(StringTable.xjd(-301150546));
                break;
            }
        }

        // Without a key nothing changes. The first shape for a key whose second attribute has a
        // known prefix becomes the reference, and later shapes with that key compare against it.
        if (text != null) {
            if (shapes[text] != null) {
                source = (Aspose.Cells.Drawing.Shape)shapes[text];
            } else if ((str2 != null) && IsKnownPrefix(str2)) {
                shapes[text] = shape;
            }

            int num = 0;
            int num2 = 16777215;
            System.Drawing.Color color = source.Fill.cdqu();
            // Masking with 16777215 drops alpha and keeps RGB: opaque white, ARGB -1, becomes
            // 16777215, and opaque black becomes 0.
            int num3 = color.ToArgb() & 16777215;
            color = shape.Fill.cdqu();
            int num4 = color.ToArgb() & 16777215;
            // Text is recolored only when both the reference fill and this shape's fill are pure
            // black or pure white.
            if (((num3 == num) || (num3 == num2)) && ((num4 == num) || (num4 == num2))) {
                Aspose.Cells.Drawing.Texts.FontSettingCollection text2 = shape.TextBody;
                int i = 0;
                while (i < text2.Count) {
                    Aspose.Cells.FontSetting setting = text2[i];
                    color = setting.Font.Color;
                    // Fonts whose RGB bits are all set, which is white, turn black; all others
                    // keep their color.
                    if ((color.ToArgb() & num2) == num2) {
                        setting.Font.Color =
                                    System.Drawing.Color.Black;
                    }

                    i++;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when text starts with any of five table strings.
    /// </summary>
    internal static bool IsKnownPrefix(string text) {
        return ((((text.StartsWith(StringTable.xjd(-301408503)) ||
                  text.StartsWith(StringTable.xjd(-301273690))) ||
                 text.StartsWith(StringTable.xjd(-301150561))) ||
                text.StartsWith(StringTable.xjd(-301107324))) ||
                text.StartsWith(StringTable.xjd(-301426464)));
    }
}
