/*
 * Tree node that writes its own entry through a StringTableWriter and then writes its child nodes
 * after it. Children sit in one untyped list that mixes SectionNode objects and plain strings.
 * Nodes appear in this node's bracketed child list by their index key, and strings appear as their
 * text. Adding or inserting an ElementNode child stores this node's index key as that child's
 * value.
 */
using System.Collections;
using System.Text;

internal class ElementNode : SectionNode
{
    private string name;
    private string value;
    private string label;
    /// <summary>
    /// Holds SectionNode objects and strings; only the SectionNode entries are written recursively
    /// by WriteChildren.
    /// </summary>
    private ArrayList children;
    private string id;
    public ElementNode(BlockContext e, string f) : base(e)
    {
        this.name = f;
        this.children = new ArrayList();
    }

    public override void Write(StringTableWriter e)
    {
        e.AddEntry(this);
        e.mow();
        // The id entry is written only when it is set, while value and name are written even when
        // null.
        if (!string.IsNullOrEmpty(this.id))
        {
            e.mot(StringTable.GetString2(-231343602), this.id);
        }
        // The list text is the opening string, then each entry followed by a space, then ']';
        // children keyed 3 and 5 plus the string "7" give the opener followed by "3 5 7 ]".
        StringBuilder builder = new StringBuilder(StringTable.GetString2(-231352439));
        foreach (object obj2 in this.children)
        {
            if (obj2 is SectionNode)
            {
                SectionNode node = (SectionNode)obj2;
                builder.Append(node.GetIndexKey());
                builder.Append(' ');
                continue;
            }
            builder.Append(obj2);
            builder.Append(' ');
        }
        builder.Append(']');
        e.mov(StringTable.GetString2(-231355602), builder.ToString());
        e.mov(StringTable.GetString2(-231352631), this.value);
        if (!string.IsNullOrEmpty(this.label))
        {
            e.mov(StringTable.GetString2(-231357480), this.label);
        }
        e.mov(StringTable.GetString2(-231353312), this.name);
        e.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231343615));
        e.mox();
        e.WriteEnd();
        // Children are written only after this entry is closed with WriteEnd, so their fields
        // never interleave with this node's fields.
        this.WriteChildren(e);
    }

    private void WriteChildren(StringTableWriter e)
    {
        foreach (object obj2 in this.children)
        {
            if (obj2 is SectionNode)
            {
                SectionNode node = (SectionNode)obj2;
                node.Write(e);
            }
        }
    }

    /// <summary>
    /// Returns the index from ArrayList.Add; the child's value is overwritten with this node's key.
    /// </summary>
    public int AddChild(ElementNode e)
    {
        e.SetValue(this.GetIndexKey());
        return this.children.Add(e);
    }

    public void InsertChild(int e, ElementNode f)
    {
        f.SetValue(this.GetIndexKey());
        this.children.Insert(e, f);
    }

    /// <summary>
    /// The number is stored as its decimal string, so Write lists it as text and WriteChildren
    /// skips it.
    /// </summary>
    public int AddIntValue(int e)
    {
        return this.children.Add(e.ToString());
    }

    public int AddItem(SectionNode e)
    {
        return this.children.Add(e);
    }

    public ArrayList GetChildren()
    {
        return this.children;
    }

    public string GetValue()
    {
        return this.value;
    }

    public void SetValue(string e)
    {
        this.value = e;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string e)
    {
        this.label = e;
    }

    public string GetName()
    {
        return this.name;
    }

    public string GetId()
    {
        return this.id;
    }

    public void SetId(string e)
    {
        this.id = e;
    }
}
