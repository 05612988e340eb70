/*
 * A registry of ContentWriterBase writers keyed by format string; writers whose GetFormat returns
 * null are filed under one default key. Find tries the writers for the requested format in
 * registration order and returns the first whose CanWrite accepts the target. If none does, it
 * repeats the search in the default list and returns null when that also fails. The constructor
 * registers a DefaultHandler3 for each executing-assembly type whose name matches a decoded
 * string.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class PathCollection
{
    public PathCollection()
    {
        this.RegisterBuiltIns();
    }

    private void RegisterDefault(ContentWriterBase writer)
    {
        this.Register(StringDecoder2.GetString(1580707054), writer);
    }

    /// <summary>
    /// Loads the type by name and calls its parameterless constructor. Any failure is rethrown as
    /// an ArgumentException naming the type, without the inner exception: an unknown type, a
    /// missing constructor, or a type that is not a ContentWriterBase.
    /// </summary>
    public void RegisterByTypeName(string typeName)
    {
        try
        {
            ContentWriterBase writer = (ContentWriterBase)System.Type.GetType(typeName).GetConstructor(System.Type.EmptyTypes).Invoke(null);
            this.Register(writer);
        }
        catch (System.Exception)
        {
            throw new System.ArgumentException(typeName + StringDecoder2.GetString(1579535581) + typeof(ContentWriterBase).FullName);
        }
    }

    public void Register(ContentWriterBase writer)
    {
        string format = writer.GetFormat();
        if (format == null)
        {
            this.RegisterDefault(writer);
            return;
        }
        this.Register(format, writer);
    }

    /// <summary>
    /// The list is created on the first use of a format and then appended to, so the same writer
    /// can be listed twice.
    /// </summary>
    private void Register(string format, ContentWriterBase writer)
    {
        System.Collections.Generic.List<ContentWriterBase> list = null;
        if (this.writersByFormat.ContainsKey(format))
        {
            list = this.writersByFormat[format];
        }
        if (list == null)
        {
            list = new System.Collections.Generic.List<ContentWriterBase>();
            this.writersByFormat.Add(format, list);
        }
        list.Add(writer);
    }

    /// <summary>
    /// format must not be null, because Dictionary.TryGetValue throws on a null key. A missing key
    /// leaves list null, which FindIn treats as empty.
    /// </summary>
    public ContentWriterBase Find(IDocumentWriter2 target, string format)
    {
        System.Collections.Generic.List<ContentWriterBase> list;
        this.writersByFormat.TryGetValue(format, out list);
        ContentWriterBase result = PathCollection.FindIn(target, list);
        if (result == null)
        {
            this.writersByFormat.TryGetValue(StringDecoder2.GetString(1580707054), out list);
            result = PathCollection.FindIn(target, list);
        }
        return result;
    }

    private static ContentWriterBase FindIn(IDocumentWriter2 target, System.Collections.Generic.List<ContentWriterBase> writers)
    {
        if (writers != null)
        {
            int i = 0;
            int count = writers.Count;
            while (i < count)
            {
                ContentWriterBase writer = writers[i];
                if (writer.CanWrite(target))
                {
                    return writer;
                }
                i++;
            }
        }
        return null;
    }

    private void RegisterBuiltIns()
    {
        System.Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
        foreach (System.Type type in types)
        {
            if (type.Name == StringDecoder2.GetString(1579535599))
            {
                ContentWriterBase writer = new DefaultHandler3();
                this.Register(writer);
            }
        }
    }

    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ContentWriterBase>> writersByFormat = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ContentWriterBase>>();
}
