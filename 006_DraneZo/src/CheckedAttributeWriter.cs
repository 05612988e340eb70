/// <summary>
/// Writes a checkbox's checked state as three looked-up strings passed in order to ampx on the
/// context's pool writer, with the middle string chosen by the Checked flag. It also reports that
/// an end tag is required and marks nodes as FormControl.
/// </summary>
internal sealed class CheckedAttributeWriter : CommandBase5
{
    public override bool WriteCheckedState(Element6 element, EmitContext context)
    {
        IOutputWriter writer = context.GetPool();
        writer.ampx(context, StringTable5.Lookup(-844752421));
        // The cast throws if element is not a CheckBoxElement.
        if (((CheckBoxElement)element).Checked)
        {
            context.GetPool().ampx(context, StringTable5.Lookup(-844883963));
        }
        else
        {
            context.GetPool().ampx(context, StringTable5.Lookup(-844756260));
        }
        context.GetPool().ampx(context, StringTable5.Lookup(-845068394));
        return false;
    }

    public override bool RequiresEndTag
    {
        get
        {
            return true;
        }
    }

    public override NodeFlags __nddeb90ce4190b80e476a3602
    {
        get
        {
            return NodeFlags.FormControl;
        }
    }
}
