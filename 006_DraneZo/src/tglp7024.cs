/*
 * Defines binding maps that tie element types to named attributes, plus one registry of element
 * keys. Each map gives a tag name and a namespace string from StringTable, and its MapAttributes
 * hands the builder one entry per attribute: a key, a ValueKind, a getter and, for writable
 * entries, a setter. Getters that read a DomNode2 return null when the node is null and otherwise
 * pass it to ValueConverter.cill with bybm(), then call cilj() on the result. Applet getters wrap
 * the property value with fazb. Setters take abdk() from the incoming BindingValue, convert it
 * with Convert.ChangeType to the property's type, and assign it.
 */
using System;

/// <summary>
/// Read-only map: every attribute it registers has a null setter, so script code can read these
/// values but not assign them.
/// </summary>
internal sealed class BlendElementMap : BindingBase<BlendElement>
{
    public override string TagName
    {
        get { return StringTable.xmn(-74617960); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.xmn(-74615675); }
    }

    protected override void MapAttributes(BindingContext<BlendElement>.PropertyBuilder builder)
    {
        // Each key is paired with bokn of a different whole-number double, from 0 for the first
        // key up to 5 for the last.
        builder.fazj(StringTable.xmn(-74617984), bokn(0d));
        builder.fazj(StringTable.xmn(-74617949), bokn(1d));
        builder.fazj(StringTable.xmn(-74617907), bokn(2d));
        builder.fazj(StringTable.xmn(-74617875), bokn(3d));
        builder.fazj(StringTable.xmn(-74618097), bokn(4d));
        builder.fazj(StringTable.xmn(-74618071), bokn(5d));

        // With ValueKind.Read the setter slot is null, so only GetIn1 is supplied for this
        // attribute.
        builder.fazh(StringTable.xmn(-74618040), ValueKind.Read, GetIn1, null);
        builder.fazh(StringTable.xmn(-74618042), ValueKind.Read, GetIn2, null);
        builder.fazh(StringTable.xmn(-74617988), ValueKind.Read, GetMode, null);
    }

    #region svg accessors

    /// <summary>
    /// A null In1 gives a null BindingValue rather than an error, so an element without this
    /// attribute reads as null.
    /// </summary>
    private BindingValue GetIn1(BlendElement self)
    {
        DomNode2 value = self.In1;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetIn2(BlendElement self)
    {
        DomNode2 value = self.In2;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetMode(BlendElement self)
    {
        DomNode2 value = self.Mode;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    #endregion
}

/// <summary>
/// Every attribute here is ReadWrite, so each entry has both a getter and a setter, given as named
/// methods or inline lambdas.
/// </summary>
internal sealed class AppletElementMap : BindingBase<AppletElement>
{
    public override string TagName
    {
        get { return StringTable.xmn(-74625788); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.xmn(-74625644); }
    }

    protected override void MapAttributes(BindingContext<AppletElement>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, GetAlign, SetAlign);
        // The getter is an inline lambda that does the same thing as the named getters, and SetAlt
        // is still the named setter.
        builder.fazh(StringTable.xmn(-74927994), ValueKind.ReadWrite, (AppletElement element) => this.fazb(element.Alt), SetAlt);
        // Here the getter is named and the setter is an inline lambda with the same string
        // conversion that SetAlign uses.
        builder.fazh(StringTable.xmn(-74625704), ValueKind.ReadWrite, GetArchive, (AppletElement element, BindingValue value) => element.Archive = (string)System.Convert.ChangeType(value.abdk(), typeof(string)));
        builder.fazh(StringTable.xmn(-74899363), ValueKind.ReadWrite, GetCode, SetCode);
        builder.fazh(StringTable.xmn(-74625718), ValueKind.ReadWrite, GetCodeBase, SetCodeBase);
        // The key for height is the same StringTable key that MaskElementMap uses for its height
        // attribute.
        builder.fazh(StringTable.xmn(-74903229), ValueKind.ReadWrite, (AppletElement element) => this.fazb(element.Height), SetHeight);
        builder.fazh(StringTable.xmn(-74625723), ValueKind.ReadWrite, (AppletElement element) => this.fazb(element.Hspace), SetHspace);
        builder.fazh(StringTable.xmn(-74890262), ValueKind.ReadWrite, GetName, SetName);
        builder.fazh(StringTable.xmn(-74625674), ValueKind.ReadWrite, GetObject, SetObject);
        builder.fazh(StringTable.xmn(-74625693), ValueKind.ReadWrite, GetVspace, SetVspace);
        builder.fazh(StringTable.xmn(-74902733), ValueKind.ReadWrite, GetWidth, SetWidth);
    }

    private BindingValue GetAlign(AppletElement self)
    {
        return this.fazb(self.Align);
    }

    /// <summary>
    /// Convert.ChangeType to string calls the value's ToString through IConvertible, so a number 5
    /// is stored as "5", and a null from abdk() stays null.
    /// </summary>
    private void SetAlign(AppletElement self, BindingValue value)
    {
        self.Align = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private void SetAlt(AppletElement self, BindingValue value)
    {
        self.Alt = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetArchive(AppletElement self)
    {
        return this.fazb(self.Archive);
    }

    private BindingValue GetCode(AppletElement self)
    {
        return this.fazb(self.Code);
    }

    private void SetCode(AppletElement self, BindingValue value)
    {
        self.Code = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetCodeBase(AppletElement self)
    {
        return this.fazb(self.CodeBase);
    }

    private void SetCodeBase(AppletElement self, BindingValue value)
    {
        self.CodeBase = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private void SetHeight(AppletElement self, BindingValue value)
    {
        self.Height = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    /// <summary>
    /// Converting to int fails on null or unparsable input. For example, a string "12" becomes 12,
    /// but "12.5" or "abc" throws a FormatException, and the property keeps its old value.
    /// </summary>
    private void SetHspace(AppletElement self, BindingValue value)
    {
        self.Hspace = (int)System.Convert.ChangeType(value.abdk(), typeof(int));
    }

    private BindingValue GetName(AppletElement self)
    {
        return this.fazb(self.Name);
    }

    private void SetName(AppletElement self, BindingValue value)
    {
        self.Name = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetObject(AppletElement self)
    {
        return this.fazb(self.Object);
    }

    private void SetObject(AppletElement self, BindingValue value)
    {
        self.Object = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetVspace(AppletElement self)
    {
        return this.fazb(self.Vspace);
    }

    /// <summary>
    /// Same int conversion as SetHspace, with the same exceptions on null or non-numeric input.
    /// </summary>
    private void SetVspace(AppletElement self, BindingValue value)
    {
        self.Vspace = (int)System.Convert.ChangeType(value.abdk(), typeof(int));
    }

    private BindingValue GetWidth(AppletElement self)
    {
        return this.fazb(self.Width);
    }

    private void SetWidth(AppletElement self, BindingValue value)
    {
        self.Width = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
}

/// <summary>
/// Registers four element keys with the base class and reports MappedElement as the item type and
/// FunctionRegistry.ebgj as the host type.
/// </summary>
internal sealed class ElementRegistry : TypeRegistrationBase
{
    /// <summary>
    /// Set once by the static constructor and returned by ItemType. Each access returns the same
    /// Type object.
    /// </summary>
    private static readonly Type itemType;

    static ElementRegistry()
    {
        ElementRegistry.itemType = typeof(MappedElement);
    }

    public override void RegisterMappings()
    {
        // Each of the four keys is registered with RegistrationKind.All. Adding a key means adding
        // another eyvu call here.
        eyvu(StringTable.xmn(-74894089), RegistrationKind.All);
        eyvu(StringTable.xmn(-74874223), RegistrationKind.All);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.All);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.All);
    }

    public override Type ItemType => ElementRegistry.itemType;

    protected override Type HostType => FunctionRegistry.ebgj;
}

/// <summary>
/// Read-only map for mask attributes. It uses the same namespace key as BlendElementMap, and its
/// width and height keys match the AppletElementMap entries.
/// </summary>
internal sealed class MaskElementMap : BindingBase<MaskElement>
{
    public override string TagName
    {
        get { return StringTable.xmn(-74639352); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.xmn(-74615675); }
    }

    protected override void MapAttributes(BindingContext<MaskElement>.PropertyBuilder builder)
    {
        builder.fazh(StringTable.xmn(-74639299), ValueKind.Read, GetMaskUnits, null);
        builder.fazh(StringTable.xmn(-74639315), ValueKind.Read, GetMaskContentUnits, null);
        builder.fazh(StringTable.xmn(-74897088), ValueKind.Read, GetX, null);
        builder.fazh(StringTable.xmn(-74897035), ValueKind.Read, GetY, null);
        builder.fazh(StringTable.xmn(-74902733), ValueKind.Read, GetWidth, null);
        // The height getter is written inline but uses the same null check and ValueConverter path
        // as the named getters below.
        builder.fazh(StringTable.xmn(-74903229), ValueKind.Read, self => { DomNode2 value = self.Height; return value != null ? ValueConverter.cill(value, bybm()).cilj() : null; }, null);
        builder.fazh(StringTable.xmn(-74615586), ValueKind.Read, GetRequiredFeatures, null);
        builder.fazh(StringTable.xmn(-74615615), ValueKind.Read, GetRequiredExtensions, null);
        builder.fazh(StringTable.xmn(-74615570), ValueKind.Read, GetSystemLanguage, null);
    }

    #region svg accessors

    /// <summary>
    /// Returns null when MaskUnits is null. Otherwise the node goes through ValueConverter.cill
    /// with bybm(), and cilj() produces the BindingValue.
    /// </summary>
    private BindingValue GetMaskUnits(MaskElement self)
    {
        DomNode2 value = self.MaskUnits;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetMaskContentUnits(MaskElement self)
    {
        DomNode2 value = self.MaskContentUnits;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetX(MaskElement self)
    {
        DomNode2 value = self.X;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetY(MaskElement self)
    {
        DomNode2 value = self.Y;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetWidth(MaskElement self)
    {
        DomNode2 value = self.Width;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    /// <summary>
    /// The last three getters follow the same pattern for RequiredFeatures, RequiredExtensions and
    /// SystemLanguage, so none of them throws when the node is missing.
    /// </summary>
    private BindingValue GetRequiredFeatures(MaskElement self)
    {
        DomNode2 value = self.RequiredFeatures;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetRequiredExtensions(MaskElement self)
    {
        DomNode2 value = self.RequiredExtensions;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    private BindingValue GetSystemLanguage(MaskElement self)
    {
        DomNode2 value = self.SystemLanguage;
        return value != null ? ValueConverter.cill(value, bybm()).cilj() : null;
    }

    #endregion
}

/// <summary>
/// Map with a tag name and a namespace but no attributes. Its namespace key differs from the one
/// that BlendElementMap and MaskElementMap use.
/// </summary>
internal sealed class EmptyElementMap : BindingBase<EmptyElement>
{
    public override string TagName
    {
        get { return StringTable.xmn(-74642482); }
    }

    public override string NamespaceUri
    {
        get { return StringTable.xmn(-74616705); }
    }

    /// <summary>
    /// Intentionally empty: the builder gets no entries, so this element exposes no attributes.
    /// </summary>
    protected override void MapAttributes(BindingContext<EmptyElement>.PropertyBuilder builder)
    {
    }
}
