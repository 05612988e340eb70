using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class Document3
{
    private readonly List<ResultFilter> items;

    /// <summary>
    /// Initializes a new instance of the class.  
    /// </summary>
    internal Document3(IList<ResultFilter> items)
    {
        // The input list is copied, so later changes to the caller's list are not seen here.
        this.items = new List<ResultFilter>(items);
    }

    /// <summary>
    /// Returns true if all members of the list are valid.  
    /// </summary>
    public bool AllValid()
    {
        // An empty list counts as valid.
        return items.All(jsonValue => jsonValue.AllValid());
    }

    /// <summary>
    /// Returns the members of this array.  
    /// </summary>
    public IList<ResultFilter> AsReadOnlyView()
    {
        // This is a read-only wrapper over the internal list, not a copy.
        return items.AsReadOnly();
    }

    /// <summary>
    /// Serializes the object to a string.  
    /// </summary>
    public string Serialize()
    {
        return DocumentWriter3.ToText(this);
    }

    /// <param name="writer">The writer to which this object is serialized to.</param>
    /// <param name="options">Flags that control certain aspects of the serialization.</param>
    public void WriteTo(TextWriter writer, OutputMode2 options)
    {
        new DocumentWriter3().Write(this, writer, options);
    }

    /// <param name="writer">The writer to which this object is serialized to.</param>
    public void WriteTo(TextWriter writer)
    {
        // Same as the other overload with OutputMode2.Disabled.
        new DocumentWriter3().Write(this, writer, OutputMode2.Disabled);
    }
}
