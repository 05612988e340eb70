/*
 * Carries label, value, hint and description strings for a registered state of kind WorkbookPr;
 * Create returns a new instance whose inherited Closed flag is already true.
 */
using Aspose.Cells.Drawing;

internal sealed class ControlState : RegisteredState
{
    internal string Label = string.Empty;
    internal string Value = string.Empty;
    internal string Hint = string.Empty;
    internal string Description = string.Empty;
    internal string DefaultName = "3";

    internal ControlState()
        : base(ItemKind.WorkbookPr)
    {
    }

    internal override void Close(RegisteredState obj, bool includeRemovedObj)
    {
        if (obj == null || obj.State != ItemKind.WorkbookPr)
        {
            return;
        }
    }

    internal static ControlState Create()
    {
        return new ControlState() {Closed = true};
    }

}
