/// <summary>
/// Maps attribute names of an ObjectElement to getter and setter delegates so a generic binding
/// layer can read and write them by name. BuildMappings registers each pair with the builder as
/// ReadWrite. Getters hand the raw property to the inherited elfy helper. Setters pull the incoming
/// value with ajoz and coerce it through Convert.ChangeType to the property's type. Form is the
/// exception: its getter goes through a collection wrapper factory and its setter casts the aalw
/// result directly. Names come from StringTable by numeric key, so the keys, not the method names,
/// decide which attribute each pair serves.
/// </summary>
internal sealed class ObjectElementMapper : BindingBase<ObjectElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string TagName()
    {
        return StringTable.yfi(990679026);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespacePrefix()
    {
        return StringTable.yfi(990690106);
    }

    /// <summary>
    /// Registers nineteen attribute bindings, one builder call each, pairing a getter that returns
    /// an ElementValue with a setter that receives one. Archive, Standby and TabIndex use inline
    /// lambdas for the getter, and the last two also inline their setters. They follow the same
    /// elfy and Convert.ChangeType pattern as the named methods, so keep each name key distinct
    /// when adding entries.
    /// </summary>
    protected override void BuildMappings(BindingRegistry<ObjectElement>.BindingBuilder builder)
    {
        builder.elgc(StringTable.yfi(990690037), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetForm), new ElementHandler<ObjectElement, ElementValue>(SetForm));
        builder.elgc(StringTable.yfi(990435059), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetCode), new ElementHandler<ObjectElement, ElementValue>(SetCode));
        builder.elgc(StringTable.yfi(990690178), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetAlign), new ElementHandler<ObjectElement, ElementValue>(SetAlign));
        // The Archive getter is written inline but still passes the property to elfy; its setter
        // is the named SetArchive below.
        builder.elgc(StringTable.yfi(990690294), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>((ObjectElement element) => { return elfy(element.Archive); }), new ElementHandler<ObjectElement, ElementValue>(SetArchive));
        builder.elgc(StringTable.yfi(990505205), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetBorder), new ElementHandler<ObjectElement, ElementValue>(SetBorder));
        builder.elgc(StringTable.yfi(990690276), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetCodeBase), new ElementHandler<ObjectElement, ElementValue>(SetCodeBase));
        builder.elgc(StringTable.yfi(990679018), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetCodeType), new ElementHandler<ObjectElement, ElementValue>(SetCodeType));
        builder.elgc(StringTable.yfi(990679001), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetClassId), new ElementHandler<ObjectElement, ElementValue>(SetClassId));
        builder.elgc(StringTable.yfi(990439798), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetData), new ElementHandler<ObjectElement, ElementValue>(SetData));
        builder.elgc(StringTable.yfi(990678991), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetDeclare), new ElementHandler<ObjectElement, ElementValue>(SetDeclare));
        builder.elgc(StringTable.yfi(990439405), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetHeight), new ElementHandler<ObjectElement, ElementValue>(SetHeight));
        builder.elgc(StringTable.yfi(990690283), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetHspace), new ElementHandler<ObjectElement, ElementValue>(SetHspace));
        builder.elgc(StringTable.yfi(990426436), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetName), new ElementHandler<ObjectElement, ElementValue>(SetName));
        // Standby is bound entirely with lambdas; the setter's conversion to string matches
        // SetCode.
        builder.elgc(StringTable.yfi(990678589), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>((ObjectElement element) => { return elfy(element.Standby); }), new ElementHandler<ObjectElement, ElementValue>((ObjectElement element, ElementValue value) => { element.Standby = (string)System.Convert.ChangeType(value.ajoz(), typeof(string)); }));
        // TabIndex converts to int, so an incoming "7" becomes 7 and a non-numeric string throws
        // FormatException. A null value throws InvalidCastException rather than clearing the
        // index.
        builder.elgc(StringTable.yfi(990690124), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>((ObjectElement element) => { return elfy(element.TabIndex); }), new ElementHandler<ObjectElement, ElementValue>((ObjectElement element, ElementValue value) => { element.TabIndex = (int)System.Convert.ChangeType(value.ajoz(), typeof(int)); }));
        builder.elgc(StringTable.yfi(990416495), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetTypeAttribute), new ElementHandler<ObjectElement, ElementValue>(SetTypeAttribute));
        builder.elgc(StringTable.yfi(990687280), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetUseMap), new ElementHandler<ObjectElement, ElementValue>(SetUseMap));
        builder.elgc(StringTable.yfi(990690253), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetVspace), new ElementHandler<ObjectElement, ElementValue>(SetVspace));
        builder.elgc(StringTable.yfi(990438813), BindingKind.ReadWrite, new BindingDelegate<ObjectElement, ElementValue>(GetWidth), new ElementHandler<ObjectElement, ElementValue>(SetWidth));
    }

    /// <summary>
    /// Returns null when the element has no form, so callers receive no wrapper at all; otherwise
    /// the form and the result of eeiq feed the factory, and eyxn produces the returned value.
    /// </summary>
    private ElementValue GetForm(ObjectElement element)
    {
        FormInfo form = element.Form;
        if (form == null)
        {
            return null;
        }

        CollectionWrapperFactory wrapperFactory = CollectionWrapperFactory.eyxp(form, eeiq());
        return wrapperFactory.eyxn();
    }

    /// <summary>
    /// Unlike the other setters this uses aalw and a direct cast with no Convert step. The value
    /// must already hold a FormReference, otherwise the cast throws InvalidCastException; a null
    /// underlying object assigns null.
    /// </summary>
    private void SetForm(ObjectElement element, ElementValue value)
    {
        element.Form = (FormReference)value.aalw();
    }

    private ElementValue GetCode(ObjectElement element)
    {
        return elfy(element.Code);
    }

    /// <summary>
    /// Every string setter follows this shape: ajoz supplies the raw object and Convert.ChangeType
    /// turns it into a string, so a numeric 5 is stored as "5" and null stays null.
    /// </summary>
    private void SetCode(ObjectElement element, ElementValue value)
    {
        element.Code = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetAlign(ObjectElement element)
    {
        return elfy(element.Align);
    }

    private void SetAlign(ObjectElement element, ElementValue value)
    {
        element.Align = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private void SetArchive(ObjectElement element, ElementValue value)
    {
        element.Archive = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetBorder(ObjectElement element)
    {
        return elfy(element.Border);
    }

    private void SetBorder(ObjectElement element, ElementValue value)
    {
        element.Border = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetCodeBase(ObjectElement element)
    {
        return elfy(element.CodeBase);
    }

    private void SetCodeBase(ObjectElement element, ElementValue value)
    {
        element.CodeBase = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetCodeType(ObjectElement element)
    {
        return elfy(element.CodeType);
    }

    private void SetCodeType(ObjectElement element, ElementValue value)
    {
        element.CodeType = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetClassId(ObjectElement element)
    {
        return elfy(element.ClassId);
    }

    private void SetClassId(ObjectElement element, ElementValue value)
    {
        element.ClassId = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetData(ObjectElement element)
    {
        return elfy(element.Data);
    }

    private void SetData(ObjectElement element, ElementValue value)
    {
        element.Data = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetDeclare(ObjectElement element)
    {
        return elfy(element.Declare);
    }

    /// <summary>
    /// Conversion to bool accepts "true" or "False" in any letter case and treats nonzero numbers
    /// as true; text such as "yes" throws FormatException.
    /// </summary>
    private void SetDeclare(ObjectElement element, ElementValue value)
    {
        element.Declare = (bool)System.Convert.ChangeType(value.ajoz(), typeof(bool));
    }

    private ElementValue GetHeight(ObjectElement element)
    {
        return elfy(element.Height);
    }

    /// <summary>
    /// Height stays a string, so values that are not plain integers pass through unchanged, unlike
    /// Hspace.
    /// </summary>
    private void SetHeight(ObjectElement element, ElementValue value)
    {
        element.Height = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetHspace(ObjectElement element)
    {
        return elfy(element.Hspace);
    }

    /// <summary>
    /// Hspace is converted to int: "12" gives 12, and a double such as 3.7 is rounded to 4 while
    /// 2.5 goes to 2, because Convert rounds halves to even.
    /// </summary>
    private void SetHspace(ObjectElement element, ElementValue value)
    {
        element.Hspace = (int)System.Convert.ChangeType(value.ajoz(), typeof(int));
    }

    private ElementValue GetName(ObjectElement element)
    {
        return elfy(element.Name);
    }

    private void SetName(ObjectElement element, ElementValue value)
    {
        element.Name = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetTypeAttribute(ObjectElement element)
    {
        return elfy(element.Type);
    }

    private void SetTypeAttribute(ObjectElement element, ElementValue value)
    {
        element.Type = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetUseMap(ObjectElement element)
    {
        return elfy(element.UseMap);
    }

    private void SetUseMap(ObjectElement element, ElementValue value)
    {
        element.UseMap = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }

    private ElementValue GetVspace(ObjectElement element)
    {
        return elfy(element.Vspace);
    }

    /// <summary>
    /// Vspace uses the same int conversion as Hspace, with the same rounding and exceptions.
    /// </summary>
    private void SetVspace(ObjectElement element, ElementValue value)
    {
        element.Vspace = (int)System.Convert.ChangeType(value.ajoz(), typeof(int));
    }

    private ElementValue GetWidth(ObjectElement element)
    {
        return elfy(element.Width);
    }

    /// <summary>
    /// Width, like Height, keeps the text form, so no numeric parsing or rounding happens here.
    /// </summary>
    private void SetWidth(ObjectElement element, ElementValue value)
    {
        element.Width = (string)System.Convert.ChangeType(value.ajoz(), typeof(string));
    }
}
