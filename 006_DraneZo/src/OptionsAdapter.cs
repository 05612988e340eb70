/*
 * Adapts a select-type FormControl. Value, label and hint map to the Value, Name and Id of the
 * object GetValue3 returns, and Type and Multiple read through to it as well. The options are
 * wrapped once, in the constructor, as an AttributeCollection of OptionElementAdapter items. Both
 * selection methods clear every option before selecting the requested ones.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Select)]
internal sealed class OptionsAdapter : ValueHolder11<FormControl>
{
    private AttributeCollection options;

    internal OptionsAdapter(FormControl control)
        : base(control, ComponentInfo3.Select)
    {
        SetOptions(new AttributeCollection(control, (ItemList10)control.Options));
    }

    public override string GetValue()
    {
        return GetValue3().Value;
    }

    public override void SetValue(string value)
    {
        GetValue3().Value = value;
    }

    public override string GetLabel()
    {
        return GetValue3().Name;
    }

    public override void SetLabel(string value)
    {
        GetValue3().Name = value;
    }

    public override string GetHint()
    {
        return GetValue3().Id;
    }

    public override void SetHint(string value)
    {
        GetValue3().Id = value;
    }

    public string Type
    {
        get { return GetValue3().Type; }
    }

    public bool Multiple
    {
        get { return GetValue3().Multiple; }
        set { GetValue3().Multiple = value; }
    }

    /// <summary>
    /// Returns the values, not the labels, of the selected options in collection order; the list is
    /// empty when nothing is selected.
    /// </summary>
    public IList<string> GetItemNames()
    {
        List<string> names = new List<string>();
        foreach (OptionElementAdapter item in GetItems())
        {
            if (item.GetSelected())
            {
                names.Add(item.GetValue());
            }
        }
        return names;
    }

    public AttributeCollection GetItems()
    {
        return options;
    }

    private void SetOptions(AttributeCollection value)
    {
        options = value;
    }

    /// <summary>
    /// An empty array, or more than one index on a control without Multiple, returns with the
    /// selection untouched. Otherwise every option is cleared before the listed indices are
    /// selected, so the call replaces the selection rather than adding to it.
    /// </summary>
    public void SelectByIndices(int[] indices)
    {
        if (indices.Length == 0)
        {
            return;
        }
        if (indices.Length > 1 && !Multiple)
        {
            return;
        }
        foreach (OptionElementAdapter item in GetItems())
        {
            item.SetSelected(false);
        }
        foreach (int index in indices)
        {
            GetItems()[index].SetSelected(true);
        }
    }

    public void SelectByNames(string[] values)
    {
        if (values.Length == 0)
        {
            return;
        }
        if (values.Length > 1 && !Multiple)
        {
            return;
        }
        foreach (OptionElementAdapter item in GetItems())
        {
            item.SetSelected(false);
        }
        // Matches option values, not labels. Names with no matching option are ignored, and every
        // option whose value appears in the array is selected.
        foreach (OptionElementAdapter item in GetItems())
        {
            if (Array.IndexOf(values, item.GetValue()) != -1)
            {
                item.SetSelected(true);
            }
        }
    }
}
