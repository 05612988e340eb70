/*
 * Stores key/value entries in a PDF-style dictionary. The constructor adds two entries: one built
 * from a looked-up constant string, and one from the source ConfigPath converted by
 * MathHelper.apdk. GetStyles returns the first entry's value, or null when that key is absent.
 * GetItems turns the second entry back into a ConfigPath through its string form. A third reader
 * returns the entry under another key, unwrapped to text when the value reports so.
 */
using System.Collections;
using System.Collections.Generic;

abstract class ConfigSection2 : PdfDictionary, IStyledCollection, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    protected ConfigSection2(INodeContainer parent, ConfigPath sourceObject) : base(parent)
    {
        // GetStyles looks for this same key.
        Add(StringTable5.Lookup(-844737472), PdfObjectFactory.fpxp(StringTable5.Lookup(-844181783)));
        // GetItems reads this key without a Contains check, so it depends on the constructor
        // having added it.
        Add(StringTable5.Lookup(-844883875), PdfObjectFactory.fpxp(MathHelper.apdk(sourceObject)));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public INamedValue GetStyles()
    {
        {
            if (Contains(StringTable5.Lookup(-844737472)))
            {
                return Get(StringTable5.Lookup(-844737472)).__n487f7410cdcd3a7db89440b4();
            }

            return null;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ConfigPath GetItems()
    {
        {
            return MathHelper.apdd(Get(StringTable5.Lookup(-844883875)).__n487f7410cdcd3a7db89440b4().ToString());
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PdfObject __n84f68ebde76891510eb00ffd()
    {
        if (Contains(StringTable5.Lookup(-845035878)))
        {
            var value = Get(StringTable5.Lookup(-845035878));
            // When the first call on the value returns true, the text of the nested object is
            // returned instead of the stored object.
            return value.__na9ba3e4f7fefeb85a82d1be0()
                ? value.__nbad25f458777881a9093bb20().GetText()
                : value;
        }

        return null;
    }
}
