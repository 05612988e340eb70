/*
 * Produces a text block from a fixed multi-line template, which the constructor reads line by line
 * into the buffer. Values, key-value entries and a title are collected through setters and merged
 * in only when the block is rendered. At that point the values line and the entries go in at index
 * 5, the title line is appended at the end, and the base class then writes everything to the
 * builder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class MetadataSection : LineBuffer
{
    private IList<string> values;
    private string title;
    private readonly string template = StringDecoder2.GetString(1580710880) + Environment.NewLine + StringDecoder2.GetString(1580710790) + Environment.NewLine + StringDecoder2.GetString(1580710827) + Environment.NewLine
        + StringDecoder2.GetString(1580710467) + Environment.NewLine + StringDecoder2.GetString(1580710503) + Environment.NewLine + StringDecoder2.GetString(1580710403) + Environment.NewLine + StringDecoder2.GetString(1580710460) + Environment.NewLine
        + StringDecoder2.GetString(1580710598) + Environment.NewLine + StringDecoder2.GetString(1580710635) + Environment.NewLine + StringDecoder2.GetString(1580710533) + Environment.NewLine + StringDecoder2.GetString(1580710573);

    private Dictionary<string, string> entries = new Dictionary<string, string>();

    internal MetadataSection()
    {
        using (TextReader reader = new StringReader(template))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                AddLine(line, false);
            }
        }
    }

    internal void SetValues(IList<string> list)
    {
        values = list;
    }

    internal void SetTitle(string text)
    {
        title = text;
    }

    internal void AddEntry(string key, string value)
    {
        // A repeated key overwrites its earlier value.
        entries[key] = value;
    }

    private void InsertEntries()
    {
        StringBuilder builder = new StringBuilder();
        foreach (KeyValuePair<string, string> entry in entries)
        {
            builder.AppendFormat(StringDecoder2.GetString(1580710581), entry.Key, entry.Value).AppendLine();
        }
        // With no entries nothing is inserted. Otherwise all entries go in as a single element,
        // with the last newline trimmed off.
        if (builder.Length > 0)
        {
            Lines.Insert(5, builder.ToString().TrimEnd());
        }
    }

    private void InsertValues()
    {
        StringBuilder builder = new StringBuilder();
        if (values != null)
        {
            if (values.Count > 0)
            {
                foreach (string value in values)
                {
                    // Each value is followed by a comma, so a and b become "a,b," with a trailing
                    // comma. A null or empty list still inserts the line, with an empty
                    // replacement.
                    builder.Append(value).Append(',');
                }
            }
        }
        InsertLine(5, StringDecoder2.GetString(1580696936).Replace(StringDecoder2.GetString(1580696832), builder.ToString()), false);
    }

    internal override void __nc8fb41e595cffe61f801d7f9(StringBuilder builder)
    {
        // Values are inserted at index 5 before the entries are, so the entries block ends up
        // ahead of the values line.
        InsertValues();
        InsertEntries();
        if (!string.IsNullOrEmpty(title))
        {
            AddLine(string.Format(StringDecoder2.GetString(1580696848), title), false);
        }

        base.__nc8fb41e595cffe61f801d7f9(builder);
    }
}
