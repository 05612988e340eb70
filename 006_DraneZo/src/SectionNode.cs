/*
 * Represents a section that owns CheckBoxAppearance children and writes itself as one entry
 * through StreamTableWriter, followed by each child's own output. Its description text is fixed at
 * construction from the id and GetOrdinal. AddChild must run before Render, because the child list
 * written into the entry is built from the identifiers collected up to that point.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class SectionNode : ItemBase
{
    /// <summary>
    /// Kept in step with _children by AddChild. GetLabelCount reports this list's count.
    /// </summary>
    private readonly List<string> _childIds = new List<string>();

    private readonly List<CheckBoxAppearance> _children = new List<CheckBoxAppearance>();

    private readonly string _description;

    private readonly string _phonetic;

    public SectionNode(RenderContext4 context, string id, string phonetic) : base(context)
    {
        // GetOrdinal is read once here, so later changes to the ordinal do not alter the
        // description.
        _description = string.Format(StringDecoder2.GetString(1580695684), (object)id, (object)GetOrdinal());
        _phonetic = phonetic;
    }

    internal string GetDescription()
    {
        SectionNode self = this;
        return self._description;
    }

    internal int GetLabelCount()
    {
        SectionNode self = this;
        return self._childIds.Count;
    }

    /// <summary>
    /// Duplicates are not filtered. The child also gets this node as its value source.
    /// </summary>
    public void AddChild(CheckBoxAppearance child)
    {
        SectionNode self = this;
        self._childIds.Add(child.GetIdentifier());
        SectionNode self2 = this;
        self2._children.Add(child);
        child.SetValueSource(this);
    }

    public override void Render(StreamTableWriter writer)
    {
        // The encryptor from FindNode is set before anything is written, so the entry below is
        // written with it.
        writer.SetEncryptor(FindNode());
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580292354), StringDecoder2.GetString(1580292987));
        writer.WriteNameInteger(StringDecoder2.GetString(1580292559), 49152);
        writer.WriteNameString(StringDecoder2.GetString(1580292460), _description);
        // The phonetic entry is omitted entirely when the value is null or empty.
        bool flag = !string.IsNullOrEmpty(_phonetic);
        if (flag)
        {
            writer.WriteNameString(StringDecoder2.GetString(1580292455), _phonetic);
        }
        writer.WriteNameValue(StringDecoder2.GetString(1580292876), BuildChildList());
        writer.WriteEndArray();
        writer.WriteEnd();
        // Children are rendered only after this node's entry is closed, in the order they were
        // added.
        foreach (CheckBoxAppearance child in _children)
        {
            child.Render(writer);
        }
    }

    /// <summary>
    /// Wraps the identifiers between two decoded strings, each identifier followed by a space. For
    /// example, ids "5" and "7" give the prefix, then "5 7 ", then the suffix. With no children,
    /// only the prefix and suffix appear.
    /// </summary>
    private string BuildChildList()
    {
        StringBuilder sb = new StringBuilder(StringDecoder2.GetString(1580293795));
        foreach (string text in _childIds)
        {
            sb.Append(text).Append(' ');
        }
        sb.Append(StringDecoder2.GetString(1580293818));
        return sb.ToString();
    }
}
