/*
 * Pairs a label with a dictionary of keyed entries. Equality depends on the label alone, while the
 * hash code mixes in both the label and the dictionary.
 */
using System;

internal sealed class CompositeKey7
{
    /// <summary>
    /// name
    /// </summary>
    internal string label;
    /// <summary>
    /// info
    /// </summary>
    internal NavigableDictionary<string, KeyedEntry> entries = new NavigableDictionary<string, KeyedEntry>();

    public CompositeKey7(string label)
    {
        this.label = label;
    }

    public string GetLabel()
    {
        string result = this.label;
        return result;
    }

    /// <summary>
    /// Returns the dictionary held in the field, so changes made through the returned reference are
    /// seen by this object.
    /// </summary>
    public NavigableDictionary<string, KeyedEntry> GetEntries()
    {
        NavigableDictionary<string, KeyedEntry> result = this.entries;
        return result;
    }

    public override int GetHashCode()
    {
        // Uses a multiplier of 31 per field. With a null label and null entries the result is 31 *
        // (31 * 1 + 0) + 0 = 961.
        int hash = 1;
        hash = 31 * hash + (this.label == null ? 0 : this.label.GetHashCode());
        hash = 31 * hash + (this.entries == null ? 0 : this.entries.GetHashCode());
        int result = hash;
        return result;
    }

    /// <summary>
    /// The entries dictionary takes no part in this. Two keys with the same label are equal
    /// whatever entries they hold, and so are two keys that both have null labels.
    /// </summary>
    public override bool Equals(object obj)
    {
        bool result;

        if (this == obj)
        {
            result = true;
        }
        else if (obj == null)
        {
            result = false;
        }
        else if (this.GetType() != obj.GetType())
        {
            result = false;
        }
        else
        {
            CompositeKey7 other = (CompositeKey7)obj;
            if (this.label == null)
            {
                result = other.label == null;
            }
            else
            {
                result = this.label.Equals(other.label);
            }
        }

        return result;
    }
}
