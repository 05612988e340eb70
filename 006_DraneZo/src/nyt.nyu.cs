/*
 * Serializes an element tree, or a list that is first wrapped into one sequence, into bytes.
 * ConvertToLogicalTreeIfNeeded renders boxes into a tree, and ValidateFilePathSupplied writes the
 * options into static Serializer2 settings. ShapeConverter then converts the tree, and a
 * Serializer2 writer writes the result into a ScriptWriter, whose bytes are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ModelSerializer
{
    /// <summary>
    /// Serializes the supplied list of elements into a byte array.
    /// </summary>
    /// <param name="logicalObjects">The list of elements to serialize.</param>
    /// <param name="options">The serializer options.</param>
    /// <returns>The serialized elements.</returns>
    public byte[] SerializeList(List<Element4> logicalObjects, SerializerOptions options)
    {
        // A null list is rejected before any work. The elements are wrapped by the shared
        // GeometryFactory instance into one sequence, which then goes through the single-element
        // path.
        Guard3.ArgumentNotNull(logicalObjects, StringTable5.Lookup(-844751411));

        GeometryFactory result = GeometryFactory.GetInstance();
        Element4[] array = logicalObjects.ToArray();
        Container3 logicalObjects1 = result.CreateSequence(array);
        return this.Serialize((Element4)logicalObjects1, options);
    }

    /// <summary>
    /// Serializes the supplied element into a byte array.
    /// </summary>
    /// <param name="logicalObjects">The element to serialize.</param>
    /// <param name="options">The serializer options.</param>
    /// <returns>The serialized element.</returns>
    public byte[] Serialize(Element4 logicalObjects, SerializerOptions options)
    {
        // Passes null document data, which SerializeToBytes never reads.
        return this.SerializeToBytes(logicalObjects, null, options);
    }

    /// <summary>
    /// Accepts only a ResizableBox or an AncestorNode, and throws ArgumentException for anything
    /// else. A box is rendered by a MatrixRenderer. A collection has each item cast to ResizableBox
    /// and converted by a recursive call, so an item of any other class throws
    /// InvalidCastException.
    /// </summary>
    private Element4 ConvertToLogicalTreeIfNeeded(Element4 logicalObjects)
    {
        if (!(logicalObjects is ResizableBox) &&
            !(logicalObjects is AncestorNode))
        {
            throw new ArgumentException(StringTable5.Lookup(-844751394));
        }

        if (logicalObjects is ResizableBox)
        {
            VectorRenderer.MatrixRenderer renderer = new VectorRenderer.MatrixRenderer();
            return renderer.Render((ResizableBox)logicalObjects);
        }
        AncestorNode logicalObjectsCollection = (AncestorNode)logicalObjects;

        int i = 0;
        while (i < logicalObjectsCollection.Count())
        {
            ResizableBox logicalObj = (ResizableBox)logicalObjectsCollection[i];

            Element4 res = ConvertToLogicalTreeIfNeeded(logicalObj);
            // The converted item is inserted at position i, and then the original item is removed
            // from the collection.
            logicalObjectsCollection.Insert(i, res);
            logicalObjectsCollection.Remove(logicalObj);
            i++;
        }

        return logicalObjectsCollection;
    }

    /// <summary>
    /// Serializes the supplied element into a byte array.
    /// </summary>
    /// <param name="logicalObjects">The element to serialize.</param>
    /// <param name="documentDataStream">Unused document data.</param>
    /// <param name="options">The serializer options.</param>
    /// <returns>The serialized element.</returns>
    public byte[] SerializeToBytes(Element4 logicalObjects, byte[] documentDataStream, SerializerOptions options)
    {
        // The element is converted before the options are applied, so an unsupported element
        // throws before any static setting or directory is touched.
        logicalObjects = ConvertToLogicalTreeIfNeeded(logicalObjects);
        ValidateFilePathSupplied(options);

        ScriptWriter writer = new ScriptWriter();
        Serializer2 serializer = new Serializer2(writer);
        CommandResult shape = ShapeConverter.ConvertShape(logicalObjects);
        SerializerWriter output = serializer.CreateWriter(shape);
        output.Write(shape);
        return writer.ToBytes();
    }

    /// <summary>
    /// Writes the bytes to the given path through GraphicsUtilities. The returned FileInfo is not
    /// used.
    /// </summary>
    internal void WriteFile(byte[] documentContent, string path)
    {
        FileInfo fileInfo = GraphicsUtilities.WriteFileBytes(path, documentContent);
    }

    /// <summary>
    /// Null options return at once, which leaves any static Serializer2 settings from an earlier
    /// call in place.
    /// </summary>
    private static void ValidateFilePathSupplied(SerializerOptions options)
    {
        if (options == null)
        {
            return;
        }

        // In-memory mode is on when no resource directory is given or when the options ask for it.
        bool inMemory = options.GetResourceDirectory() == null || options.IsInMemory();
        Serializer2.SetInMemory(inMemory);

        // When no resource directory is given, the current working directory is used instead.
        string temporarilyResourcesStorageDirectory = options.GetResourceDirectory() ?? Directory.GetCurrentDirectory();

        Serializer2.SetResourceDirectory(temporarilyResourcesStorageDirectory);
        // Backslashes become forward slashes, and the looked-up suffix is added only if it is
        // missing. Example: a directory of C:\res becomes C:/res followed by that suffix.
        Serializer2.SetResourceDirectory(Serializer2.GetResourceDirectory().Replace('\\', '/'));

        if (!Serializer2.GetResourceDirectory().EndsWith(StringTable5.Lookup(-844751364)))
        {
            Serializer2.SetResourceDirectory(Serializer2.GetResourceDirectory() + StringTable5.Lookup(-844751364));
        }

        // The directory is created when it does not exist. This runs even in in-memory mode.
        if (!Directory.Exists(Serializer2.GetResourceDirectory()))
        {
            Directory.CreateDirectory(Serializer2.GetResourceDirectory());
        }

        // The output path is copied as given, including null.
        Serializer2.SetOutputPath(options.GetOutputPath());
    }
}
