/*
 * Exposes an HTML object element's attributes as read-write binding properties, registering a
 * getter and setter pair for each of nineteen names. Getters hand the current value to
 * CreateValue, except for the form, which is a node wrapped through ValueConverter with this
 * binding's context, or null when unset. Apart from the form, setters take the incoming primitive
 * and coerce it with Convert.ChangeType to the property's type: bool for the declare flag, int for
 * the tab index and the two spacing values, and string for the rest.
 */
using System;

internal sealed class HtmlObjectBindings : BindingBase<HtmlObjectElement> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-74614436);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return StringTable.Get(-74625644);
    }
    protected override void RegisterMappings(BindingContext<HtmlObjectElement>.PropertyBuilder builder) {
        // Form is the only property here that carries an object rather than a primitive, so its
        // getter goes through node conversion and its setter through a direct cast.
        builder.AddProperty(StringTable.Get(-74625957), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetForm), new Action<HtmlObjectElement, BindingValue>(this.SetForm));
        builder.AddProperty(StringTable.Get(-74899363), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetCode), new Action<HtmlObjectElement, BindingValue>(this.SetCode));
        builder.AddProperty(StringTable.Get(-74625748), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetAlign), new Action<HtmlObjectElement, BindingValue>(this.SetAlign));
        // The setter here is an inline delegate that applies the same string coercion the named
        // setters use.
        builder.AddProperty(StringTable.Get(-74625704), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetArchive), new Action<HtmlObjectElement, BindingValue>(delegate(HtmlObjectElement element, BindingValue value)
        {
            element.Archive = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
        }));
        builder.AddProperty(StringTable.Get(-74965413), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetBorder), new Action<HtmlObjectElement, BindingValue>(this.SetBorder));
        builder.AddProperty(StringTable.Get(-74625718), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetCodeBase), new Action<HtmlObjectElement, BindingValue>(this.SetCodeBase));
        builder.AddProperty(StringTable.Get(-74614460), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetCodeType), new Action<HtmlObjectElement, BindingValue>(this.SetCodeType));
        builder.AddProperty(StringTable.Get(-74614409), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetClassId), new Action<HtmlObjectElement, BindingValue>(delegate(HtmlObjectElement element, BindingValue value)
        {
            element.ClassId = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
        }));
        builder.AddProperty(StringTable.Get(-74899496), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetData), new Action<HtmlObjectElement, BindingValue>(this.SetData));
        builder.AddProperty(StringTable.Get(-74614431), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetDeclare), new Action<HtmlObjectElement, BindingValue>(this.SetDeclare));
        // Height and Hspace read through inline lambdas. Hspace is an int boxed to object before
        // CreateValue, as with the other numeric getters.
        builder.AddProperty(StringTable.Get(-74903229), ValueKind.ReadWrite, (HtmlObjectElement element) => CreateValue(element.Height), new Action<HtmlObjectElement, BindingValue>(this.SetHeight));
        builder.AddProperty(StringTable.Get(-74625723), ValueKind.ReadWrite, (HtmlObjectElement element) => CreateValue((object)element.Hspace), new Action<HtmlObjectElement, BindingValue>(this.SetHspace));
        builder.AddProperty(StringTable.Get(-74890262), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetName), new Action<HtmlObjectElement, BindingValue>(this.SetName));
        builder.AddProperty(StringTable.Get(-74614637), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetStandby), new Action<HtmlObjectElement, BindingValue>(delegate(HtmlObjectElement element, BindingValue value)
        {
            element.Standby = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
        }));
        builder.AddProperty(StringTable.Get(-74625566), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetTabIndex), new Action<HtmlObjectElement, BindingValue>(this.SetTabIndex));
        // GetType here takes an element, so it is a separate overload from the parameterless
        // object.GetType, and the Func signature picks this one.
        builder.AddProperty(StringTable.Get(-74876735), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetType), new Action<HtmlObjectElement, BindingValue>(this.SetType));
        builder.AddProperty(StringTable.Get(-74627426), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetUseMap), new Action<HtmlObjectElement, BindingValue>(this.SetUseMap));
        builder.AddProperty(StringTable.Get(-74625693), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetVspace), new Action<HtmlObjectElement, BindingValue>(this.SetVspace));
        builder.AddProperty(StringTable.Get(-74902733), ValueKind.ReadWrite, new Func<HtmlObjectElement, BindingValue>(this.GetWidth), new Action<HtmlObjectElement, BindingValue>(this.SetWidth));
    }

    private BindingValue GetForm(HtmlObjectElement element)
    {
        // An element with no form gives null. Otherwise the form node is wrapped with this
        // binding's context, so it reaches the caller as an object value.
        DomNode2 form = element.Form;
        if (form == null)
        {
            return null;
        }
        return ValueConverter.Create(form, this.GetContext()).ToValue();
    }

    private void SetForm(HtmlObjectElement element, BindingValue value)
    {
        // The object is cast directly to FormElement2: a null object clears the form, and an
        // object of any other type throws InvalidCastException.
        element.Form = (FormElement2)value.GetObject();
    }

    private BindingValue GetCode(HtmlObjectElement element)
    {
        // String getters pass the value straight to CreateValue without a null check, so any null
        // handling is left to CreateValue.
        return CreateValue(element.Code);
    }

    private void SetCode(HtmlObjectElement element, BindingValue value)
    {
        // Convert.ChangeType turns a null primitive into a null string and converts IConvertible
        // primitives to text, so a number such as 3 is stored as the text 3.
        element.Code = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetAlign(HtmlObjectElement element)
    {
        return CreateValue(element.Align);
    }

    private void SetAlign(HtmlObjectElement element, BindingValue value)
    {
        element.Align = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetArchive(HtmlObjectElement element)
    {
        return CreateValue(element.Archive);
    }

    private void SetArchive(HtmlObjectElement element, BindingValue value)
    {
        element.Archive = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetBorder(HtmlObjectElement element)
    {
        return CreateValue(element.Border);
    }

    private void SetBorder(HtmlObjectElement element, BindingValue value)
    {
        element.Border = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetCodeBase(HtmlObjectElement element)
    {
        return CreateValue(element.CodeBase);
    }

    private void SetCodeBase(HtmlObjectElement element, BindingValue value)
    {
        element.CodeBase = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetCodeType(HtmlObjectElement element)
    {
        return CreateValue(element.CodeType);
    }

    private void SetCodeType(HtmlObjectElement element, BindingValue value)
    {
        element.CodeType = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetClassId(HtmlObjectElement element)
    {
        return CreateValue(element.ClassId);
    }

    private void SetClassId(HtmlObjectElement element, BindingValue value)
    {
        element.ClassId = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetData(HtmlObjectElement element)
    {
        return CreateValue(element.Data);
    }

    private void SetData(HtmlObjectElement element, BindingValue value)
    {
        element.Data = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetDeclare(HtmlObjectElement element)
    {
        // The bool is boxed to object before CreateValue, as the int getters do.
        return CreateValue((object)element.Declare);
    }

    private void SetDeclare(HtmlObjectElement element, BindingValue value)
    {
        // Conversion to bool accepts a bool, a number (zero is false, anything else true), or the
        // strings True and False in any case. Other strings throw FormatException, and null throws
        // InvalidCastException.
        element.Declare = (bool)Convert.ChangeType(value.GetPrimitive(), typeof(bool));
    }

    private BindingValue GetHeight(HtmlObjectElement element)
    {
        return CreateValue(element.Height);
    }

    private void SetHeight(HtmlObjectElement element, BindingValue value)
    {
        // Height, unlike the spacing values, is held as a string, so text such as 50% passes
        // through unchanged.
        element.Height = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetHspace(HtmlObjectElement element)
    {
        return CreateValue((object)element.Hspace);
    }

    private void SetHspace(HtmlObjectElement element, BindingValue value)
    {
        // Conversion to int rounds a fractional number to the nearest integer with ties to even,
        // so 2.5 becomes 2 and 3.5 becomes 4. A non-numeric string throws FormatException, an
        // out-of-range number throws OverflowException, and null throws InvalidCastException.
        element.Hspace = (int)Convert.ChangeType(value.GetPrimitive(), typeof(int));
    }

    private BindingValue GetName(HtmlObjectElement element)
    {
        return CreateValue(element.Name);
    }

    private void SetName(HtmlObjectElement element, BindingValue value)
    {
        element.Name = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetStandby(HtmlObjectElement element)
    {
        return CreateValue(element.Standby);
    }

    private void SetStandby(HtmlObjectElement element, BindingValue value)
    {
        element.Standby = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetTabIndex(HtmlObjectElement element)
    {
        return CreateValue((object)element.TabIndex);
    }

    private void SetTabIndex(HtmlObjectElement element, BindingValue value)
    {
        // TabIndex uses the same int coercion as Hspace, so the same rounding and exceptions
        // apply.
        element.TabIndex = (int)Convert.ChangeType(value.GetPrimitive(), typeof(int));
    }

    private BindingValue GetType(HtmlObjectElement element)
    {
        return CreateValue(element.Type);
    }

    private void SetType(HtmlObjectElement element, BindingValue value)
    {
        // Uses the same string coercion as the other text setters, so a bool input, for example,
        // is stored as True.
        element.Type = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetUseMap(HtmlObjectElement element)
    {
        return CreateValue(element.UseMap);
    }

    private void SetUseMap(HtmlObjectElement element, BindingValue value)
    {
        element.UseMap = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }

    private BindingValue GetVspace(HtmlObjectElement element)
    {
        return CreateValue((object)element.Vspace);
    }

    private void SetVspace(HtmlObjectElement element, BindingValue value)
    {
        // Vspace mirrors Hspace: it is an int that is boxed for reading and coerced with
        // Convert.ChangeType for writing.
        element.Vspace = (int)Convert.ChangeType(value.GetPrimitive(), typeof(int));
    }

    private BindingValue GetWidth(HtmlObjectElement element)
    {
        return CreateValue(element.Width);
    }

    private void SetWidth(HtmlObjectElement element, BindingValue value)
    {
        // Width, like Height, stays a string, so the value is stored as given after conversion to
        // text.
        element.Width = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
    }
}
