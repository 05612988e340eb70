/*
 * Turns a text section into XML and applies what it finds. The section's fixed-length prefix and a
 * string-table suffix are cut off, and the remaining body is wrapped in string-table markup.
 * Entity strings are then replaced and the result is loaded as a document. ParseSection and
 * ParseSectionLegacy differ only in the prefix length, 16 versus 15. The children of the root
 * element's first child are walked, and each recognised element either builds a PendingItem from
 * two attributes and the loader's base directory, or copies custom properties into the root
 * diagram's document properties.
 */
using System.Text;
using System.Xml;

internal sealed class CustomPropertyLoader {
    internal DiagramLoader sourcePart;
    internal VisioImporter targetDocument;

    internal CustomPropertyLoader(DiagramLoader loader, VisioImporter importer) {
        sourcePart = loader;
        targetDocument = importer;
    }

    internal void ParseSection(string section) {
        int prefixLength = 16;
        string suffix = StringTable.GetString2(-231469557);
        // Sections without the suffix are ignored. A section that ends with the suffix but is
        // shorter than prefix plus suffix gives Substring a negative length, and Substring throws
        // ArgumentOutOfRangeException.
        if (section.EndsWith(suffix)) {
            // Example: a 40-character section with a 5-character suffix gives a body that starts
            // at index 16 and is 19 characters long.
            string body = section.Substring(prefixLength, section.Length - suffix.Length - prefixLength);
            string xml = WrapFragment(body);
            ContainerNode document = ObjectHelper.LoadFile(ReplaceEntities(xml), (IConverter)null, false);
            // Parsing starts below the wrapper: the first child of the document element is taken,
            // and ParseNodes walks that node's children.
            TreeNode2 root = document.AsElement().GetFirstChild();
            ParseNodes(root);
        }
    }

    internal void ParseSectionLegacy(string section) {
        int prefixLength = 15;
        string suffix = StringTable.GetString2(-231469557);
        if (section.EndsWith(suffix)) {
            // Same cut as ParseSection, but the prefix is one character shorter.
            string body = section.Substring(prefixLength, section.Length - suffix.Length - prefixLength);
            string xml = WrapFragment(body);
            ContainerNode document = ObjectHelper.LoadFile(ReplaceEntities(xml), (IConverter)null, false);
            TreeNode2 root = document.AsElement().GetFirstChild();
            ParseNodes(root);
        }
    }

    private string WrapFragment(string body) {
        StringBuilder builder = new StringBuilder(StringTable.GetString2(-231471421));
        return builder.Append(StringTable.GetString2(-231471408)).Append(body).Append(StringTable.GetString2(-231471452)).ToString();
    }

    private void ParseNodes(TreeNode2 parent) {
        for (TreeNode2 node = parent.GetFirstChild(); node != null; node = node.GetNextSibling()) {
            // Only element nodes are considered. Text, comments and other node kinds are skipped,
            // as are elements whose local name is null.
            if (node.NodeKind == XmlNodeType.Element) {
                string name;
                AttributeNode element = (AttributeNode)node;
                if ((name = node.LocalName) != null) {
                    if (name == StringTable.GetString2(-231428200)) {
                        string baseDirectory = sourcePart.GetBaseDirectory();
                        PendingItem item = new PendingItem();
                        item.ptl(element.GetValue(StringTable.GetString2(-231419561)));
                        item.pto(baseDirectory);
                        item.ptl(element.GetValue(StringTable.GetString2(-231430618)), -100000);
                    } else if (name == StringTable.GetString2(-231471461)) {
                        Aspose.Diagram.CustomPropCollection customProps = targetDocument.GetRootDiagram().DocumentProps.CustomProps;
                        ShapeMetadataImporter.ApplyCustomProperties(node, customProps);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The five replacements run in sequence, so each one sees the output of the one before. Two
    /// different search strings map to the same replacement.
    /// </summary>
    private string ReplaceEntities(string xml) {
        return xml.Replace(StringTable.GetString2(-231447016), StringTable.GetString2(-231431409)).Replace(StringTable.GetString2(-231471750), StringTable.GetString2(-231431227)).Replace(StringTable.GetString2(-231471795), StringTable.GetString2(-231471783)).Replace(StringTable.GetString2(-231471831), StringTable.GetString2(-231471783)).Replace(StringTable.GetString2(-231471823), StringTable.GetString2(-231471870));
    }
}
