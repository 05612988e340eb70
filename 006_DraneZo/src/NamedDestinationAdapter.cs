/*
 * Presents a node collection as named destinations. Reading a name accepts either a bare array
 * entry or a dictionary holding a destination under a fixed key. Writing always wraps the
 * converted destination in a new dictionary that has that key plus a second name entry. Add goes
 * through the same setter.
 */
using DraneZo;
using DraneZo.Annotations;

internal sealed class NamedDestinationAdapter : INamedDestinationCollection
{
    private INamedNodeCollection entries;

    public NamedDestinationAdapter(INamedNodeCollection collection)
    {
        this.entries = collection;
    }

    public void Remove(string name)
    {
        this.entries.Remove(name);
    }

    public void Add(string name, IAppointment appointment)
    {
        this[name] = appointment;
    }

    public string[] Names
    {
        get
        {
            // The keys are copied into a new array, so a caller who changes the array does not
            // change the collection.
            string[] array = new string[this.entries.Keys().Count];
            this.entries.Keys().CopyTo(array, 0);
            return array;
        }
    }

    public int Count
    {
        get
        {
            return this.entries.Keys().Count;
        }
    }

    public IAppointment this[string name]
    {
        get
        {
            if (this.entries.Contains(name))
            {
                PdfObject entry = this.entries[name];
                // An array entry is converted as is. A dictionary is converted only through its
                // destination key. Any other entry, or a missing name, yields null.
                if (entry.GetArray() != null)
                {
                    return ActionFactory.Convert(entry);
                }
                if (entry.GetDictionary() != null && entry.GetDictionary().Contains(StringTable5.Lookup(-844728932)))
                {
                    return ActionFactory.Convert(entry.GetDictionary()[StringTable5.Lookup(-844728932)]);
                }
            }
            return null;
        }
        set
        {
            PdfObject destination = ActionFactory.Convert((INodeContainer)this.entries, value);
            INamedNodeCollection dictionary = new PdfDictionary((INodeContainer)this.entries);
            dictionary.Set(StringTable5.Lookup(-844728932), destination);
            dictionary.Set(StringTable5.Lookup(-844883875), (PdfObject)new PdfName(StringTable5.Lookup(-844186968)));
            this.entries.Set(name, (PdfObject)dictionary);
        }
    }
}
