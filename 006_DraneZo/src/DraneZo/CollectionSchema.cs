/*
 * Maps each field name in a schema dictionary to a CollectionField built from that entry's
 * dictionary. The constructor fills the map eagerly and skips one key. A null dictionary, or the
 * internal parameterless constructor, gives an empty schema. GetCollectionField reads only the
 * built map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DraneZo;
public class CollectionSchema
{
    private INamedNodeCollection primitive;

    private Dictionary<string, CollectionField> schemaFields = new Dictionary<string, CollectionField>();

    internal CollectionSchema()
    {
    }

    internal CollectionSchema(INamedNodeCollection primitive)
    {
        this.primitive = primitive;
        if (this.primitive == null)
        {
            return;
        }
        foreach (KeyValuePair<string, PdfObject> entry in this.primitive)
        {
            if (entry.Key != StringTable5.Lookup(-844737472))
            {
                // Every remaining entry is turned into a dictionary by CreateField, so each field
                // must be stored as a dictionary.
                schemaFields[entry.Key] = CreateField(entry.Key);
            }
        }
    }

    public ICollection<CollectionField> AllFields
    {
        get
        {
            return schemaFields.Values;
        }
    }

    public ICollection<string> AllNames
    {
        get
        {
            return schemaFields.Keys;
        }
    }

    private CollectionField CreateField(string name)
    {
        return new CollectionField(primitive[name].ToDictionary());
    }

    /// <summary>
    /// Checks the raw dictionary rather than the built map, so it can return true for the key the
    /// constructor skipped, for which GetCollectionField returns null.
    /// </summary>
    public bool HasName(string name)
    {
        return primitive != null && primitive.Contains(name);
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public CollectionField GetCollectionField(string name)
    {
        if (!schemaFields.TryGetValue(name, out var value))
        {
            return null;
        }
        return value;
    }
}
