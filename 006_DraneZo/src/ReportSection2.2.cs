/*
 * Adds report-specific lines to a line buffer just before it is written: a line built from the
 * item list, a block of key/value entries and an optional title line. The base class then writes
 * the whole buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class ReportSection2 : LineBuffer
{
    private readonly string sectionName;
    private IList<string> items;
    private Dictionary<string, string> entries;
    private string title;

    internal void SetItems(IList<string> list)
    {
        items = list;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal void AddEntry(string key, string value)
    {
        // A repeated key overwrites its earlier value.
        entries[key] = value;
    }

    private void InsertEntries()
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (var item in entries)
        {
            stringBuilder.AppendFormat(StringTable5.Lookup(-844749730), item.Key, item.Value).AppendLine();
        }

        if (stringBuilder.Length > 0)
        {
            // TrimEnd with an empty array strips trailing whitespace, which drops the last line
            // break; no block is inserted when there are no entries.
            Lines.Insert(5, stringBuilder.ToString().TrimEnd(new char[0]));
        }
    }

    private void InsertItems()
    {
        string text = string.Empty;
        StringBuilder stringBuilder = new StringBuilder();
        if (items != null)
        {
            if (items.Count > 0)
            {
                // Every item is followed by a comma, so ["a", "b"] gives "a,b,"; a null or empty
                // list puts an empty string into the template.
                foreach (string item in items)
                {
                    text = item;
                    stringBuilder.Append(text).Append(',');
                }
            }
        }

        InsertLine(5, StringTable5.Lookup(-844749823).Replace(StringTable5.Lookup(-844749783), stringBuilder.ToString()), false);
    }

    internal override void WriteTo(StringBuilder output)
    {
        // Both inserts target index 5, items first and entries second, and each call to WriteTo
        // inserts these lines again.
        InsertItems();
        InsertEntries();
        if (!string.IsNullOrEmpty(title))
        {
            AppendLine2(string.Format(StringTable5.Lookup(-844749767), title), false);
        }

        base.WriteTo(output);
    }
}
