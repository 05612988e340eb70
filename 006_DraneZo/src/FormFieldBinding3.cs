/*
 * Adds option entries to a form field's "Kids" array, creating that array on first use. While no
 * dictionary is attached, AddValue and AddPair queue their arguments in pendingEntries instead.
 * Once SetDictionary supplies a dictionary, ApplyPending replays the queue through the same
 * methods. GetIndex and both FindItem overloads are virtual defaults returning 0 or null, and
 * RemoveItem relies on FindItem to locate what to remove.
 */
using System.Collections.Generic;
using DraneZo.Forms;

internal abstract class FormFieldBinding3
{
    internal FormFieldBinding3(INamedValueMap a, Field b)
    {
        this.dictionary = a;
        this.formField = b;
    }

    public virtual int GetIndex()
    {
        return 0;
    }

    public virtual FormFieldBinding2 FindItem(int a)
    {
        return null;
    }

    public virtual FormFieldBinding2 FindItem(string a)
    {
        return null;
    }

    private List<string[]> GetPendingEntries()
    {
        if (this.pendingEntries == null)
        {
            this.pendingEntries = new List<string[]>();
        }
        return this.pendingEntries;
    }

    internal void SetDictionary(INamedValueMap a)
    {
        this.dictionary = a;
    }

    /// <summary>
    /// Returns null when "Kids" is absent or does not resolve to a list; an indirect entry (HasWav)
    /// is followed through GetWav().Value() first.
    /// </summary>
    internal static IMutableNodeList GetFieldArray(INamedValueMap a)
    {
        IMutableNodeList result = null;
        if (a.ContainsKey("Kids"))
        {
            IStreamObject item = a["Kids"];
            if (item.HasWav())
            {
                item = item.GetWav().Value();
            }
            if (item.HasSdl())
            {
                result = item.GetSdl();
            }
        }
        return result;
    }

    protected internal IMutableNodeList GetFieldArray()
    {
        return FormFieldBinding3.GetFieldArray(this.dictionary);
    }

    /// <summary>
    /// Each queued entry holds {value, export[, flag]}; a null second slot means a plain value, otherwise
    /// it is replayed as a pair with its arguments swapped back.
    /// </summary>
    internal void ApplyPending()
    {
        // Nothing happens until a dictionary is attached and something was queued.
        if (this.dictionary != null && this.pendingEntries != null)
        {
            foreach (string[] array in this.pendingEntries)
            {
                // Replayed values take the flag kept in the third slot of the entry.
                if (array[1] == null)
                {
                    this.AddValue(array[0], array.Length > 2 && array[2] != null);
                }
                else
                {
                    this.AddPair(array[1], array[0]);
                }
            }
        }
    }

    internal void AddValue(string a)
    {
        this.AddValue(a, false);
    }

    internal void AddValue(string a, bool b)
    {
        if (this.dictionary == null)
        {
            // The flag is stored as "1" or null because the queue holds only strings.
            this.GetPendingEntries().Add(new string[]
            {
                a,
                null,
                b ? "1" : null
            });
            return;
        }
        if (this.GetFieldArray() == null)
        {
            IMutableNodeList value = new JsonArrayNode(this.dictionary);
            this.dictionary.AddChild("Kids", value);
        }
        // Flagged values get the extra ImageFormat2.COLORSPACE_MASK argument on their
        // EncodedText2; otherwise the two-argument form is used.
        if (b)
        {
            this.GetFieldArray().Add(new EncodedText2(this.dictionary, a, ImageFormat2.COLORSPACE_MASK));
            return;
        }
        this.GetFieldArray().Add(new EncodedText2(this.dictionary, a));
    }

    internal void AddPair(string a, string b)
    {
        if (this.dictionary == null)
        {
            this.GetPendingEntries().Add(new string[]
            {
                b,
                a
            });
            return;
        }
        if (this.GetFieldArray() == null)
        {
            IMutableNodeList value = new JsonArrayNode(this.dictionary);
            this.dictionary.AddChild("Kids", value);
        }
        // Both strings go into one nested two-element array, a then b, which is appended to "Kids"
        // as a single entry.
        JsonArrayNode pair = new JsonArrayNode(this.dictionary);
        pair.Add(new EncodedText2(this.dictionary, a));
        pair.Add(new EncodedText2(this.dictionary, b));
        this.GetFieldArray().Add(pair);
    }

    internal void RemoveItem(string a)
    {
        FormFieldBinding2 item = this.FindItem(a);
        if (item != null)
        {
            // Field indexes are taken as 1-based: an item with index 1 removes the first element
            // of "Kids".
            this.GetFieldArray().Remove(this.GetFieldArray()[item.GetFieldIndex() - 1]);
        }
    }

    /// <summary>
    /// Null until a dictionary is supplied; while null, additions are queued rather than written.
    /// </summary>
    internal INamedValueMap dictionary;

    protected Field formField;

    /// <summary>
    /// Created lazily by GetPendingEntries; each entry is a string array laid out as described at
    /// ApplyPending.
    /// </summary>
    protected List<string[]> pendingEntries;
}
