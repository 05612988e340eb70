/*
 * Serializes a tree of math elements to TeX bytes. A list of elements is first wrapped into one
 * composite node. The tree is then rewritten so each sized item is replaced by its transformed
 * form. Output settings are applied through static methods of ElementHandlerRegistry, which ties
 * them to the type rather than to a serializer instance. The converted result is rendered into a
 * ScriptWriter whose bytes are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TexSerializer
{
    public byte[] Serialize(List<Node5> mathMLElements, NameList2 options)
    {
        // A null list throws here before any node building.
        ValidationHelpers.ThrowIfNull((object)mathMLElements, StringDecoder2.GetString(1580710948));
        NodeBuilder2 copy = NodeBuilder2.CreateCopy();
        Node5[] mathMlElements = mathMLElements.ToArray();
        CompositeNode4 composite = copy.CreateFromElement(mathMlElements);
        return this.Serialize((Node5) composite, options);
    }

    public byte[] Serialize(Node5 element, NameList2 options)
    {
        return this.Serialize(element, (byte[]) null, options);
    }

    private Node5 PrepareCHtml(Node5 original)
    {
        // Only sized items and element nodes are accepted; any other node type throws
        // ArgumentException.
        if (!(original is SizedItem) && !(original is ElementNode6))
            throw new ArgumentException(StringDecoder2.GetString(1580710965));
        if (original is SizedItem)
        {
            PathRendering.SceneTransformVisitor visitor = new PathRendering.SceneTransformVisitor();
            return visitor.AcceptAndPop((SizedItem) original);
        }
        ElementNode6 node = (ElementNode6) original;
        int index = 0;
        while (index < node.GetChildCount())
        {
            // Every child of an element node must be a SizedItem, or this cast throws.
            SizedItem child = (SizedItem) node[index];
            Node5 converted = this.PrepareCHtml(child);
            // Inserting the converted node before removing the original leaves it at the same
            // index, so the loop advances by one per child.
            node.InsertChild(index, converted);
            node.RemoveChild(child);
            ++index;
        }
        return node;
    }

    public byte[] Serialize(Node5 element, byte[] inputBytes, NameList2 options)
    {
        Node5 element1 = this.PrepareCHtml(element);
        // Must run before conversion so the registry has its output directory and flags set; with
        // null options, earlier settings remain in effect.
        PrepareFile(options);
        ScriptWriter writer = new ScriptWriter();
        ElementHandlerRegistry registry = new ElementHandlerRegistry(writer);
        ParseResult result = ShapeConverter2.ConvertElement(element1);
        registry.Convert(result).Render(result);
        return writer.ToBytes();
    }

    internal void WriteBytes(byte[] bytes, string path)
    {
        string path1 = path;
        byte[] contents = bytes;
        ImageTools.WriteAllBytes(path1, contents);
    }

    private static void PrepareFile(NameList2 options)
    {
        if (options == null)
            return;
        // Output is enabled when no name was given or the options flag is set.
        bool enabled = options.GetName() == null || options.IsEnabled();
        ElementHandlerRegistry.SetEnabled(enabled);
        string directory = options.GetName();
        if (directory == null)
            directory = Directory.GetCurrentDirectory();
        ElementHandlerRegistry.SetCurrentName(directory);
        // Backslashes become forward slashes, and the following check ensures the path ends with
        // the required separator suffix.
        ElementHandlerRegistry.SetCurrentName(ElementHandlerRegistry.GetCurrentName().Replace('\\', '/'));
        if (!ElementHandlerRegistry.GetCurrentName().EndsWith(StringDecoder2.GetString(1580711127)))
            ElementHandlerRegistry.SetCurrentName(ElementHandlerRegistry.GetCurrentName() + StringDecoder2.GetString(1580711127));
        // The output directory is created if it does not exist yet.
        if (!System.IO.Directory.Exists(ElementHandlerRegistry.GetCurrentName()))
            System.IO.Directory.CreateDirectory(ElementHandlerRegistry.GetCurrentName());
        // The option keys, including the font encodings added by TexExporter, become the
        // registry's attribute names.
        ElementHandlerRegistry.SetAttributeNames(options.GetKeys());
    }
}
