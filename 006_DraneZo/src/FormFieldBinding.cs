/*
 * Reads a widget stream object's tab order from its state and its field name from its entries
 * during construction, and creates the widget from that state only when it is first requested. The
 * widget constructor supplies the widget directly, so GetWidget returns that widget without
 * creating one.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;

internal sealed class FormFieldBinding
{
    private readonly Document document;
    private readonly IChannelState state;
    private WidgetAnnotation widget;

    private readonly Field field;

    private readonly int? tabOrder;

    private readonly string fieldName;

    public FormFieldBinding(IStreamObject source, Document document, Field field = null)
    {
        this.document = document;
        // A null source returns before the field is stored, so state, tab order, field name and
        // field all stay null.
        if (source == null) return;

        state = source.GetWav();
        if (state != null)
        {
            tabOrder = state.__n36ed031f86baed71a7a0b0b7();
        }

        var entries = source.__na9da9eac0c02df734c1add76();
        if (entries != null)
        {
            fieldName = CommonHelpers.GetStringEntry(entries, StringDecoder2.GetString(1580565898));
        }

        this.field = field;
    }

    public FormFieldBinding(WidgetAnnotation widget, Document document)
        : this((IStreamObject)widget.heal(), document)
    {
        this.widget = widget;
    }

    public int? GetTabOrder()
    {
        return tabOrder;
    }

    public string GetFieldName()
    {
        return fieldName;
    }

    /// <summary>
    /// The widget is created on the first call and then cached; if hhqf returns null, nothing is
    /// cached and the next call tries again.
    /// </summary>
    public WidgetAnnotation GetWidget()
    {
        if (widget == null)
        {
            widget = Field.hhqf(state, document);
            if (widget != null)
            {
                widget.herj(field);
            }
        }

        return widget;
    }
}
