/*
 * Holds an ordered list of CSS values and serializes it as the prefix, then the values joined by a
 * looked-up separator, then the suffix. The suffix is set only when the prefix equals one
 * particular looked-up string. Otherwise it stays null, and writing a null string adds nothing.
 * The values array is copied into a list at construction, and enumeration yields the values in
 * that order.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class CssValueList3 : ComputedValue, IEnumerable<CssValue>
{
    private string prefix;
    private string suffix;
    private List<CssValue> items;

    internal CssValueList3(string prefix, params CssValue[] values)
        : base(3)
    {
        this.prefix = prefix;
        if (this.prefix == StringTable5.Lookup(-844752421))
        {
            suffix = StringTable5.Lookup(-844753667);
        }
        items = values.ToList();
    }

    public override string CSSText
    {
        get
        {
            using (StringWriter writer = new StringWriter())
            {
                CssSerializer serializer = new CssSerializer();
                writer.Write(prefix);
                // With no values, only the prefix and suffix are written; the separator goes only
                // between values.
                if (items.Count != 0)
                {
                    serializer.Write(items[0], writer);
                    for (int index = 1; index < items.Count; index++)
                    {
                        writer.Write(StringTable5.Lookup(-844756260));
                        serializer.Write(items[index], writer);
                    }
                }
                writer.Write(suffix);
                return writer.GetStringBuilder().ToString();
            }
        }
        set
        {
            // CSSText is read-only: an assignment calls the error helper instead of storing
            // anything.
            ErrorHelper.ThrowErrorCode9();
        }
    }

    public IEnumerator<CssValue> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
