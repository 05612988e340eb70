/*
 * Element node that turns its string property table into bindings and into a layout box. EmitBegin
 * rebuilds the bindings from the properties when the two counts differ, and EmitEnd hands the node
 * to LoadBindings. CreateShape reads the width and height properties to size a LayoutState inset
 * from the box it is given.
 */
using System;
using System.Collections;

internal sealed class ElementNode9 : NamedObject
{
    public override string GetKind()
    {
        return StringDecoder2.GetString(1580719516);
    }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580716094);
    }

    public override void EmitEnd()
    {
        this.LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 a)
    {
        this.Painter = a;
    }

    public override string GetTypeName()
    {
        return StringDecoder2.GetString(1580716514);
    }

    public override Bounds CreateShape(int a, int b, int c, int d)
    {
        LayoutMetrics6 metrics = new LayoutMetrics6();
        int width;
        // The box given by the four arguments is shrunk by the margins of a fresh LayoutMetrics6
        // before the width and height are set.
        LayoutState layout = new LayoutState(a + metrics.Right, b - metrics.Spacing, c - metrics.Right - metrics.Bottom, d - metrics.Spacing - metrics.Top);
        int kind = Convert.ToInt32(this.Properties[StringDecoder2.GetString(1580657831)]);
        string text = this.Properties[StringDecoder2.GetString(1580719152)] as string;
        // Width starts at 1 and takes the property's number only when its text starts with a
        // digit. A null or empty text, or one like "3x" that fails to convert, throws and falls
        // back to 1; "3" gives 3.
        width = 1;
        try
        {
            if (text[0] >= '0' && text[0] <= '9')
            {
                width = Convert.ToInt32(text);
            }
        }
        catch (Exception)
        {
            width = 1;
        }
        // A kind that converts to 101 caps the width at 1, so "3" with that kind still gives 1.
        if (width > 1 && kind == 101)
        {
            width = 1;
        }
        layout.SetWidth(width);
        // A missing height property converts from null to 0.
        int height = Convert.ToInt32(this.Properties[StringDecoder2.GetString(1580719325)]);
        layout.SetHeight(height);
        return layout;
    }

    public override void EmitBegin(LayoutNode6 a)
    {
        // Bindings are rebuilt whenever their count differs from the property count. A binding
        // whose key already exists is replaced, so a partial set does not fail here.
        if (this.Properties.Count != this.Bindings.Count)
        {
            this.CreateBindings();
        }
    }

    private void CreateBindings()
    {
        BindingFactory factory = new BindingFactory();
        foreach (object obj in ((IEnumerable)this.Properties))
        {
            DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
            // Non-string keys or values become null through the as casts; each binding is
            // initialized before it is stored under its key.
            string key = dictionaryEntry.Key as string;
            string value = dictionaryEntry.Value as string;
            ModelBase binding = factory.CreateHandler(key, value, this);
            binding.Initialize();
            this.Bindings[key] = binding;
        }
    }
}
