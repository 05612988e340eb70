/// <summary>
/// Represents one option of a grouped form field, addressed by its 1-based FieldIndex in the
/// owner's list of child objects. Caption and selection are read from each child's appearance and
/// state entries. ApplyCheckedState writes the state entry of every child plus a value entry on the
/// owner. The static readers take the owner and index explicitly, so they can be used without an
/// instance.
/// </summary>
internal sealed class OptionItem : FormFieldBinding2
{
    public override string GetValue()
    {
        return base.GetValue();
    }

    public override void SetValue(string value)
    {
        base.SetValue(value);
    }

    public override string GetCaption()
    {
        return ReadSelectedValue(Owner, FieldIndex);
    }

    public override void SetCaption(string caption)
    {
    }

    public override bool IsSelected()
    {
        return HasCheckedSibling();
    }

    public override void SetSelected(bool selected)
    {
        // The flag is not read; the call marks this item as the chosen one among its siblings.
        ApplyCheckedState();
    }

    public override int GetFieldIndex()
    {
        return FieldIndex;
    }

    /// <summary>
    /// Returns the first appearance state name of the item at the given position, or an empty string
    /// </summary>
    internal static string ReadSelectedValue(INamedValueMap owner, int index)
    {
        string value = string.Empty;
        // The index is 1-based: index 3 reads the child at position 2 of the list.
        IStreamObject appearance = owner[StringDecoder2.GetString(1580231742)].GetSdl()[index - 1].GetOsu()[StringDecoder2.GetString(1580665644)];
        if (appearance != null && appearance.HasOsu())
        {
            IStreamObject normal = appearance.GetOsu()[StringDecoder2.GetString(1580565994)];
            if (normal.HasOsu())
            {
                // The first key other than the excluded name wins, so the result depends on the
                // key order of that dictionary.
                foreach (string key in normal.GetOsu().Keys())
                {
                    if (key != StringDecoder2.GetString(1581164895))
                    {
                        value = key;
                        break;
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Returns the option text of the item at the given position, or null
    /// </summary>
    internal static string ReadOptionText(INamedValueMap owner, int index)
    {
        string text = null;
        string optionsKey = StringDecoder2.GetString(1581036086);
        if (owner.ContainsKey(optionsKey))
        {
            // Two layouts are accepted: the option entry carries text directly, or it holds a list
            // whose first element carries it. Any other shape, or a missing options key, gives
            // null.
            if (owner[optionsKey].HasSdl() && owner[optionsKey].GetSdl()[index - 1].HasEpg())
            {
                text = owner[optionsKey].GetSdl()[index - 1].GetEpg().GetText();
            }
            else if (owner[optionsKey].HasSdl() && owner[optionsKey].GetSdl()[index - 1].HasSdl() && owner[optionsKey].GetSdl()[index - 1].GetSdl()[0].HasEpg())
            {
                text = owner[optionsKey].GetSdl()[index - 1].GetSdl()[0].GetEpg().GetText();
            }
        }
        return text;
    }

    internal bool HasCheckedSibling()
    {
        bool result = false;
        IMutableNodeList kids = Owner[StringDecoder2.GetString(1580231742)].GetSdl();
        // Every child is visited, but only the one at FieldIndex - 1 can set the result, and only
        // when its state value differs from the excluded name.
        for (int i = 0; i < kids.GetCount(); i++)
        {
            IStreamObject state = kids[i].GetOsu()[StringDecoder2.GetString(1581216452)];
            if (state != null && state.HasYuv() && state.GetYuv().GetValue() != StringDecoder2.GetString(1581164895) && FieldIndex - 1 == i)
            {
                result = true;
            }
        }
        return result;
    }

    internal void ApplyCheckedState()
    {
        string selected = null;
        IMutableNodeList kids = Owner[StringDecoder2.GetString(1580231742)].GetSdl();
        for (int i = 0; i < kids.GetCount(); i++)
        {
            IStreamObject kid = kids[i];
            string state = StringDecoder2.GetString(1581164895);
            // Children other than this item get the excluded name as their state, so only this
            // item's child can end up with a different state.
            if (i == FieldIndex - 1)
            {
                IStreamObject appearance = kid.GetOsu()[StringDecoder2.GetString(1580665644)];
                if (appearance != null && appearance.HasOsu())
                {
                    IStreamObject normal = appearance.GetOsu()[StringDecoder2.GetString(1580565994)];
                    if (normal.HasOsu())
                    {
                        foreach (string key in normal.GetOsu().Keys())
                        {
                            if (key != StringDecoder2.GetString(1581164895))
                            {
                                state = key;
                                selected = key;
                                break;
                            }
                        }
                    }
                }
            }
            kid.GetOsu().AddChild(StringDecoder2.GetString(1581216452), new PathReference(state));
        }
        // If this item's child has no usable appearance name, the owner receives a reference built
        // from null.
        Owner.AddChild(StringDecoder2.GetString(1580565914), new PathReference(selected));
    }
}
