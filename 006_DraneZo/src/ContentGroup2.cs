/*
 * Holds an id, a label, an owner matrix, a Margins8 value and a list of child boxes. AddItem and
 * OnAttached both append to that one child list, and ToString extends the base text with the
 * label, id and owner.
 */
using System.Collections.Generic;
using System.Text;

internal class ContentGroup2 : LayoutBox7
{
    private int id;

    private string label;

    private AffineMatrix5 owner;

    protected Margins8 content;

    private List<LayoutBox7> children = new List<LayoutBox7>();

    public ContentGroup2(int a, string b, Margins8 c)
    {
        id = a;
        label = b;
        SetProperty(TypeRegistry5.Slot31, true);
        content = c;
    }

    public override void OnAttached(LayoutBox7 a)
    {
        children.Add(a);
    }

    public void SetOwner(AffineMatrix5 a)
    {
        owner = a;
    }

    public Margins8 GetContent()
    {
        return content;
    }

    public AffineMatrix5 GetOwner()
    {
        return owner;
    }

    public List<LayoutBox7> GetChildren()
    {
        // The live list is returned rather than a copy, so anything a caller adds or removes
        // changes this group's children directly.
        return children;
    }

    public int GetId()
    {
        return id;
    }

    public string GetLabel()
    {
        return label;
    }

    public void AddItem(ItemLayout a)
    {
        OnAttached(a);
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(base.ToString());
        // Each field is preceded by its own decoded separator text, and a closing brace is
        // appended after the last one.
        stringBuilder.Append(StringDecoder2.DecodeString(1579568700)).Append(label);
        stringBuilder.Append(StringDecoder2.DecodeString(1579568840)).Append(id);
        stringBuilder.Append(StringDecoder2.DecodeString(1579568855)).Append(owner);
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }
}
