/// <summary>
/// Holds six boolean flags and two object lists, exposed to an id-keyed accessor layer through
/// SetField, GetField and ListProperties. Each handled id maps to the same field in both
/// directions, and unrecognized ids go to the base MemberAccessor. The constructor starts every
/// flag false with two empty lists.
/// </summary>
internal sealed class PropertyBag2 : MemberAccessor
{
    public ElementList3<object> ChildItems;
    public ElementList3<object> ExtraItems;
    public bool IsEnabled;
    public bool IsVisible;
    public bool IsActive;
    public bool IsHovered;
    public bool IsFocusable;
    public bool IsChecked;

    public PropertyBag2()
    {
        InitializeDefaults(this);
    }

    protected static void InitializeDefaults(PropertyBag2 bag)
    {
        // Sets every field, so calling this on an existing bag replaces both lists with new empty
        // ones.
        bag.IsEnabled = false;
        bag.IsVisible = false;
        bag.IsActive = false;
        bag.IsHovered = false;
        bag.IsFocusable = false;
        bag.IsChecked = false;
        bag.ChildItems = new ElementList3<object>();
        bag.ExtraItems = new ElementList3<object>();
    }

    public override object SetField(string name, int id, object value, bool deepClone)
    {
        // Boolean ids store the result of ValueConverter2.ToBoolean, but the method returns the
        // original value, not the converted bool.
        switch (id)
        {
            case 200911906:
                IsVisible = ValueConverter2.ToBoolean(value);
                return value;
            case 209337520:
                IsHovered = ValueConverter2.ToBoolean(value);
                return value;
            case 721646942:
                IsChecked = ValueConverter2.ToBoolean(value);
                return value;
            case 811170342:
                // The value must implement IAttributeMap2, and Unwrap must yield an
                // ElementList3<object>; otherwise a cast throws InvalidCastException.
                ChildItems = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1684880940:
                IsFocusable = ValueConverter2.ToBoolean(value);
                return value;
            case 1716611186:
                IsActive = ValueConverter2.ToBoolean(value);
                return value;
            case 1405058752:
                IsEnabled = ValueConverter2.ToBoolean(value);
                return value;
            case 1995419992:
                ExtraItems = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            default:
                return base.SetField(name, id, value, deepClone);
        }
    }

    public override object GetField(string name, int id, bool setValue, bool setDefaultValue, bool convert)
    {
        // Returns the stored field for the same ids SetField handles, with flags boxed as bool.
        switch (id)
        {
            case 200911906:
                return IsVisible;
            case 209337520:
                return IsHovered;
            case 721646942:
                return IsChecked;
            case 811170342:
                return ChildItems;
            case 1684880940:
                return IsFocusable;
            case 1716611186:
                return IsActive;
            case 1405058752:
                return IsEnabled;
            case 1995419992:
                return ExtraItems;
            // Unrecognized ids keep the base class behaviour for both reading and writing.
            default:
                return base.GetField(name, id, setValue, setDefaultValue, convert);
        }
    }

    public override void ListProperties(ElementList3<string> properties)
    {
        // Adds eight looked-up names before the base class adds its own.
        properties.Add(StringTable5.Lookup(-843733105));
        properties.Add(StringTable5.Lookup(-843733090));
        properties.Add(StringTable5.Lookup(-843733075));
        properties.Add(StringTable5.Lookup(-843734958));
        properties.Add(StringTable5.Lookup(-843734914));
        properties.Add(StringTable5.Lookup(-843735005));
        properties.Add(StringTable5.Lookup(-843734833));
        properties.Add(StringTable5.Lookup(-844363946));
        base.ListProperties(properties);
    }
}
