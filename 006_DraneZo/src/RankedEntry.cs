/*
 * A scriptable record with integer fields Weight and Index and two lists. The fields are reached
 * through id-keyed dispatch: SetNumberField and SetField write, GetField and GetNumberField read,
 * and InvokeMethod runs the getter and setter methods. Ids not handled here go to the
 * MemberAccessor base. GetField hands out PropertyAccessor objects carrying the same method ids
 * that InvokeMethod switches on.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class RankedEntry : MemberAccessor {
    public int Weight;
    public int Index;
    public ElementList3<int> IntValues;
    public ElementList3<object> ObjectValues;
    public RankedEntry() {
        InitializeDefaults(this);
    }
    /// <summary>
    /// Sets Index to -1 and Weight to 1. Lists stay null until assigned through SetField.
    /// </summary>
    protected static void InitializeDefaults(RankedEntry entry) {
        entry.Index = -1;
        entry.Weight = 1;
    }
    public int GetWeight() {
        return Weight;
    }
    /// <summary>
    /// Both setters return the value stored, which lets InvokeMethod return it as the call result.
    /// </summary>
    public int SetWeight(int value) {
        Weight = value;
        return value;
    }
    public int GetIndex() {
        return Index;
    }
    public int SetIndex(int value) {
        Index = value;
        return value;
    }
    /// <summary>
    /// Index has two ids, 738666 and 882882954, and so does Weight, 30369017 and 673032409. The
    /// (int) cast truncates, but the double passed in is what gets returned. Example: 2.9 stores
    /// Weight 2 and returns 2.9.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool flag) {
        switch (id) {
        case 738666:
            Index = (int)value;
            return value;
        case 30369017:
            SetWeight((int)value);
            return value;
        case 673032409:
            Weight = (int)value;
            return value;
        case 882882954:
            SetIndex((int)value);
            return value;
        default:
            return base.SetNumberField(name, id, value, flag);
        }
    }
    /// <summary>
    /// Number ids convert through ValueConverter2.cpzl. The two list ids cast value to
    /// IAttributeMap2 and unwrap it, so any other object type throws InvalidCastException. The
    /// lists can be set only here, not through SetNumberField.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag) {
        switch (id) {
        case 738666:
            Index = ValueConverter2.cpzl(value);
            return value;
        case 30369017:
            SetWeight(ValueConverter2.cpzl(value));
            return value;
        case 466054123:
            ObjectValues = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
            return value;
        case 865011433:
            IntValues = (ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)value);
            return value;
        case 673032409:
            Weight = ValueConverter2.cpzl(value);
            return value;
        case 882882954:
            SetIndex(ValueConverter2.cpzl(value));
            return value;
        default:
            return base.SetField(name, id, value, flag);
        }
    }
    /// <summary>
    /// Field ids return the boxed values. Ids 623323475, 681887687, 1273117814 and 921245954 return
    /// a PropertyAccessor bound to this object and that id, which is later run through
    /// InvokeMethod.
    /// </summary>
    public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3) {
        switch (id) {
        case 738666:
            return Index;
        case 30369017:
            return GetWeight();
        case 466054123:
            return ObjectValues;
        case 623323475:
            return new PropertyAccessor(this, StringTable5.Lookup(-843737170), 623323475);
        case 673032409:
            return Weight;
        case 681887687:
            return new PropertyAccessor(this, StringTable5.Lookup(-843737185), 681887687);
        case 1273117814:
            return new PropertyAccessor(this, StringTable5.Lookup(-843737155), 1273117814);
        case 921245954:
            return new PropertyAccessor(this, StringTable5.Lookup(-843739062), 921245954);
        case 882882954:
            return GetIndex();
        case 865011433:
            return IntValues;
        default:
            return base.GetField(name, id, flag1, flag2, flag3);
        }
    }
    public override double GetNumberField(string name, int id, bool flag1, bool flag2) {
        switch (id) {
        case 738666:
            return Index;
        case 30369017:
            return GetWeight();
        case 673032409:
            return Weight;
        case 882882954:
            return GetIndex();
        default:
            return base.GetNumberField(name, id, flag1, flag2);
        }
    }
    /// <summary>
    /// The setters read args[0] through cpzl, so calling them with no argument throws
    /// IndexOutOfRangeException.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args) {
        switch (id) {
        case 623323475:
            return GetIndex();
        case 681887687:
            return SetIndex(ValueConverter2.cpzl(args[0]));
        case 1273117814:
            return SetWeight(ValueConverter2.cpzl(args[0]));
        case 921245954:
            return GetWeight();
        default:
            return base.InvokeMethod(name, id, args);
        }
    }
    /// <summary>
    /// Adds six looked-up names, then lets the base add its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-844444630));
        names.Add(StringTable5.Lookup(-844444590));
        names.Add(StringTable5.Lookup(-843739033));
        names.Add(StringTable5.Lookup(-843739021));
        names.Add(StringTable5.Lookup(-843739121));
        names.Add(StringTable5.Lookup(-843739118));
        base.ListProperties(names);
    }
}
