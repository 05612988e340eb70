/// <summary>
/// List-kind state holding a name, description, label and two item lists, where CopyFrom merges
/// another list state field by field.
/// </summary>
internal sealed class ListItem2 : RegisteredState
{
    internal string Name = string.Empty;
    internal string Description = string.Empty;
    internal string Label = StringTable.xjd(-301244120);
    internal System.Collections.ArrayList Items = new System.Collections.ArrayList();
    internal System.Collections.ArrayList ExtraItems = new System.Collections.ArrayList();
    internal ListItem2()
        : base(ItemKind.List)
    {
    }

    internal override void CopyFrom(RegisteredState source)
    {
        // A null or non-list source is ignored rather than rejected.
        if (source == null || source.State != ItemKind.List)
        {
            return;
        }

        ListItem2 value = (ListItem2)source;
        // A value is copied only if it differs from its initializer default, so a source default
        // keeps this item's value; Items and ExtraItems are not copied.
        if (value.Name != string.Empty)
        {
            Name = value.Name;
        }

        if (value.Description != string.Empty)
        {
            Description = value.Description;
        }

        if (value.Label != StringTable.xjd(-301244120))
        {
            Label = value.Label;
        }
    }
}
