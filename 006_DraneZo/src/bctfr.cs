/*
 * Exposes properties of host element objects to script through ElementBinding subclasses. Each
 * subclass reports an element name, and most also report a namespace, by looking up StringTable
 * entries. In RegisterAttributes each subclass pairs a property name with a getter delegate, plus
 * a setter delegate for read-write entries. Getters turn plain values into ScriptValue2 through
 * CreateValue, or pass element-valued members through ValueConverter.Wrap with the binding's
 * context. Setters unwrap the incoming script value and coerce it with Convert.ChangeType to the
 * member's CLR type before assigning. EventTypeRegistration takes a different approach: it gives
 * ScriptElement a fixed list of names marked NotSupported, with HostObjectBridge.objectType as its
 * base type.
 */
using System;

/// <summary>
/// Binds an animated boolean with a writable base value and a read-only animated value. There is no
/// NamespaceUri override, so whatever the base ElementBinding supplies applies here.
/// </summary>
internal sealed class SvgBooleanAttributeBinding : ElementBinding<SvgAnimatedBoolean>
{
    public SvgBooleanAttributeBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880876219);
        }
    }
    /// <summary>
    /// Only the first entry gets a setter. The second is registered as MemberKind.ReadOnly with a
    /// null setter, so a script assignment has no delegate to run.
    /// </summary>
    protected override void RegisterAttributes(AttributeRegistry<SvgAnimatedBoolean>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880876167), MemberKind.ReadWrite, new Func<SvgAnimatedBoolean, ScriptValue2>(GetBaseVal), new Action<SvgAnimatedBoolean, ScriptValue2>(SetBaseVal));
        a.AddProperty(StringTable.GetString(-880876169), MemberKind.ReadOnly, new Func<SvgAnimatedBoolean, ScriptValue2>(GetAnimVal), null);
    }
    private ScriptValue2 GetBaseVal(SvgAnimatedBoolean a)
    {
        // The bool is cast to object, so the object overload of CreateValue is chosen. The
        // string-valued getters elsewhere pass their value without a cast.
        return CreateValue((object)a.BaseVal);
    }
    private void SetBaseVal(SvgAnimatedBoolean a, ScriptValue2 b)
    {
        // Convert.ChangeType coerces the unwrapped value to bool: a non-zero number gives true,
        // and the text "False" gives false. Text that is not a boolean literal throws
        // FormatException, and a null object throws InvalidCastException because bool is a value
        // type.
        a.BaseVal = (global::System.Boolean)global::System.Convert.ChangeType(b.ToObject(), typeof(bool));
    }
    private ScriptValue2 GetAnimVal(SvgAnimatedBoolean a)
    {
        return CreateValue((object)a.AnimVal);
    }
}
/// <summary>
/// Binds a single read-write string property for an alignable element. The namespace id it uses is
/// shared with the applet, table, horizontal rule and break bindings.
/// </summary>
internal sealed class AlignAttributeBinding : ElementBinding<AlignableElement2>
{
    public AlignAttributeBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880874389);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880878109);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<AlignableElement2>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new Func<AlignableElement2, ScriptValue2>(GetAlign), new Action<AlignableElement2, ScriptValue2>(SetAlign));
    }
    private ScriptValue2 GetAlign(AlignableElement2 a)
    {
        return CreateValue(a.Align);
    }
    private void SetAlign(AlignableElement2 a, ScriptValue2 b)
    {
        // ChangeType to string formats numbers using the current culture, so 12 becomes "12". A
        // null object stays null, because string is a reference type.
        a.Align = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
}
/// <summary>
/// Binds a sized SVG element whose properties are all read-only object references. None of them has
/// a setter, so scripts can read these members but not replace them.
/// </summary>
internal sealed class SvgElementBinding : ElementBinding<SvgSizedElement>
{
    public SvgElementBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880872601);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880875790);
        }
    }
    /// <summary>
    /// RequiredFeatures is registered with an inline lambda instead of a named getter. It follows
    /// the same null check and wrap steps as the other entries.
    /// </summary>
    protected override void RegisterAttributes(AttributeRegistry<SvgSizedElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880872630), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetMaskUnits), null);
        a.AddProperty(StringTable.GetString(-880872614), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetMaskContentUnits), null);
        a.AddProperty(StringTable.GetString(-881148683), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetX), null);
        a.AddProperty(StringTable.GetString(-881148712), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetY), null);
        a.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetWidth), null);
        a.AddProperty(StringTable.GetString(-881163022), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetHeight), null);
        // The lambda captures the binding instance. GetContext is therefore called each time the
        // property is read, not once when the property is registered.
        a.AddProperty(StringTable.GetString(-880875863), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>((SvgSizedElement b) =>
        {
            ElementReference c = b.RequiredFeatures;
            if (c == null)
            {
                return null;
            }
            return ValueConverter.Wrap(c, GetContext()).ToScriptValue();
        }
        ), null);
        a.AddProperty(StringTable.GetString(-880875842), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetRequiredExtensions), null);
        a.AddProperty(StringTable.GetString(-880875879), MemberKind.ReadOnly, new Func<SvgSizedElement, ScriptValue2>(GetSystemLanguage), null);
    }
    /// <summary>
    /// Each of these getters reads the member once, returns null when it is null, and otherwise
    /// wraps it with the binding's current context. This means ValueConverter.Wrap is only ever
    /// handed a non-null reference.
    /// </summary>
    private ScriptValue2 GetMaskUnits(SvgSizedElement a)
    {
        ElementReference b = a.MaskUnits;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetMaskContentUnits(SvgSizedElement a)
    {
        ElementReference b = a.MaskContentUnits;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetX(SvgSizedElement a)
    {
        ElementReference b = a.X;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetY(SvgSizedElement a)
    {
        ElementReference b = a.Y;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetWidth(SvgSizedElement a)
    {
        ElementReference b = a.Width;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetHeight(SvgSizedElement a)
    {
        ElementReference b = a.Height;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetRequiredExtensions(SvgSizedElement a)
    {
        ElementReference b = a.RequiredExtensions;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSystemLanguage(SvgSizedElement a)
    {
        ElementReference b = a.SystemLanguage;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
}
/// <summary>
/// Registers ScriptElement with five names, each marked RegistrationKind.NotSupported. The last two
/// ids in the list recur in every other TypeRegistrationBase subclass in this code.
/// </summary>
internal sealed class EventTypeRegistration : TypeRegistrationBase
{
    private static readonly Type targetType;

    public EventTypeRegistration()
    {
    }
    /// <summary>
    /// The static constructor runs once, before the type is first used. That guarantees TargetType
    /// never returns an unset field.
    /// </summary>
    static EventTypeRegistration()
    {
        targetType = typeof(ScriptElement);
    }
    public override void RegisterEntries()
    {
        RegisterProperty(StringTable.GetString(-881742984), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881736985), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881744585), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-880829839), RegistrationKind.NotSupported);
        RegisterProperty(StringTable.GetString(-881743377), RegistrationKind.NotSupported);
    }
    public override Type TargetType
    {
        get
        {
            return targetType;
        }
    }
    protected override Type BaseType
    {
        get
        {
            return HostObjectBridge.objectType;
        }
    }
}
/// <summary>
/// Binds an animation element in the same namespace as the SVG binding, with four read-only
/// reference properties. Three of its property-name ids match those used by the SVG binding.
/// </summary>
internal sealed class AnimationElementBinding : ElementBinding<AnimationElement>
{
    public AnimationElementBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880876343);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880875790);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<AnimationElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880875835), MemberKind.ReadOnly, new Func<AnimationElement, ScriptValue2>(GetTargetElement), null);
        a.AddProperty(StringTable.GetString(-880875863), MemberKind.ReadOnly, new Func<AnimationElement, ScriptValue2>((AnimationElement b) =>
        {
            ElementReference c = b.RequiredFeatures;
            if (c == null)
            {
                return null;
            }
            return ValueConverter.Wrap(c, GetContext()).ToScriptValue();
        }
        ), null);
        a.AddProperty(StringTable.GetString(-880875842), MemberKind.ReadOnly, new Func<AnimationElement, ScriptValue2>(GetRequiredExtensions), null);
        a.AddProperty(StringTable.GetString(-880875879), MemberKind.ReadOnly, new Func<AnimationElement, ScriptValue2>(GetSystemLanguage), null);
    }
    private ScriptValue2 GetTargetElement(AnimationElement a)
    {
        ElementReference b = a.TargetElement;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetRequiredExtensions(AnimationElement a)
    {
        ElementReference b = a.RequiredExtensions;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
    private ScriptValue2 GetSystemLanguage(AnimationElement a)
    {
        ElementReference b = a.SystemLanguage;
        if (b == null)
        {
            return null;
        }
        return ValueConverter.Wrap(b, GetContext()).ToScriptValue();
    }
}
/// <summary>
/// Binds an applet element with eleven read-write properties. Hspace and Vspace are coerced to int;
/// every other property is coerced to string.
/// </summary>
internal sealed class AppletElementBinding : ElementBinding<AppletElement>
{
    public AppletElementBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880877965);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-880878109);
        }
    }
    /// <summary>
    /// The registration order fixes the order in which these names enter the builder. Getter and
    /// setter pairs are matched here by delegate, not by name.
    /// </summary>
    protected override void RegisterAttributes(AttributeRegistry<AppletElement>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880877989), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetAlign), new Action<AppletElement, ScriptValue2>(SetAlign));
        a.AddProperty(StringTable.GetString(-881120540), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetAlt), new Action<AppletElement, ScriptValue2>(SetAlt));
        a.AddProperty(StringTable.GetString(-880877993), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetArchive), new Action<AppletElement, ScriptValue2>(SetArchive));
        a.AddProperty(StringTable.GetString(-881150496), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetCode), new Action<AppletElement, ScriptValue2>(SetCode));
        a.AddProperty(StringTable.GetString(-880878043), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetCodeBase), new Action<AppletElement, ScriptValue2>(SetCodeBase));
        a.AddProperty(StringTable.GetString(-881163022), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetHeight), new Action<AppletElement, ScriptValue2>(SetHeight));
        a.AddProperty(StringTable.GetString(-880878030), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetHspace), new Action<AppletElement, ScriptValue2>(SetHspace));
        a.AddProperty(StringTable.GetString(-881142247), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetName), new Action<AppletElement, ScriptValue2>(SetName));
        a.AddProperty(StringTable.GetString(-880878079), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetObject), new Action<AppletElement, ScriptValue2>(SetObject));
        a.AddProperty(StringTable.GetString(-880878052), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetVspace), new Action<AppletElement, ScriptValue2>(SetVspace));
        a.AddProperty(StringTable.GetString(-881162750), MemberKind.ReadWrite, new Func<AppletElement, ScriptValue2>(GetWidth), new Action<AppletElement, ScriptValue2>(SetWidth));
    }
    private ScriptValue2 GetAlign(AppletElement a)
    {
        return CreateValue(a.Align);
    }
    private void SetAlign(AppletElement a, ScriptValue2 b)
    {
        a.Align = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetAlt(AppletElement a)
    {
        return CreateValue(a.Alt);
    }
    private void SetAlt(AppletElement a, ScriptValue2 b)
    {
        a.Alt = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetArchive(AppletElement a)
    {
        return CreateValue(a.Archive);
    }
    private void SetArchive(AppletElement a, ScriptValue2 b)
    {
        a.Archive = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetCode(AppletElement a)
    {
        return CreateValue(a.Code);
    }
    private void SetCode(AppletElement a, ScriptValue2 b)
    {
        a.Code = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetCodeBase(AppletElement a)
    {
        return CreateValue(a.CodeBase);
    }
    private void SetCodeBase(AppletElement a, ScriptValue2 b)
    {
        a.CodeBase = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetHeight(AppletElement a)
    {
        return CreateValue(a.Height);
    }
    private void SetHeight(AppletElement a, ScriptValue2 b)
    {
        a.Height = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetHspace(AppletElement a)
    {
        return CreateValue((object)a.Hspace);
    }
    private void SetHspace(AppletElement a, ScriptValue2 b)
    {
        // Converting to int rounds doubles to the nearest integer, with halves going to the even
        // neighbour: 2.5 gives 2 and 3.5 gives 4. Text such as "7" parses to 7, while text that is
        // not numeric throws FormatException.
        a.Hspace = (int)global::System.Convert.ChangeType(b.ToObject(), typeof(int));
    }
    private ScriptValue2 GetName(AppletElement a)
    {
        return CreateValue(a.Name);
    }
    private void SetName(AppletElement a, ScriptValue2 b)
    {
        a.Name = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetObject(AppletElement a)
    {
        return CreateValue(a.Object);
    }
    private void SetObject(AppletElement a, ScriptValue2 b)
    {
        a.Object = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
    private ScriptValue2 GetVspace(AppletElement a)
    {
        return CreateValue((object)a.Vspace);
    }
    private void SetVspace(AppletElement a, ScriptValue2 b)
    {
        a.Vspace = (int)global::System.Convert.ChangeType(b.ToObject(), typeof(int));
    }
    private ScriptValue2 GetWidth(AppletElement a)
    {
        return CreateValue(a.Width);
    }
    private void SetWidth(AppletElement a, ScriptValue2 b)
    {
        a.Width = (global::System.String)global::System.Convert.ChangeType(b.ToObject(), typeof(string));
    }
}

/// <summary>
/// Binds a document type node with four read-only properties. NodeType is boxed before it goes to
/// CreateValue, in the same way as the other value-typed getters.
/// </summary>
internal sealed class DocumentTypeBinding : ElementBinding<DocumentTypeNode>
{
    public DocumentTypeBinding(BindingContext a)
        : base(a)
    {
    }

    public override string ElementName
    {
        get
        {
            return StringTable.GetString(-880874874);
        }
    }
    public override string NamespaceUri
    {
        get
        {
            return StringTable.GetString(-881248172);
        }
    }
    protected override void RegisterAttributes(AttributeRegistry<DocumentTypeNode>.Builder a)
    {
        a.AddProperty(StringTable.GetString(-880884588), MemberKind.ReadOnly, new Func<DocumentTypeNode, ScriptValue2>(GetPublicId), null);
        a.AddProperty(StringTable.GetString(-880884379), MemberKind.ReadOnly, new Func<DocumentTypeNode, ScriptValue2>(GetSystemId), null);
        a.AddProperty(StringTable.GetString(-881248030), MemberKind.ReadOnly, new Func<DocumentTypeNode, ScriptValue2>(GetNodeName), null);
        a.AddProperty(StringTable.GetString(-881248077), MemberKind.ReadOnly, new Func<DocumentTypeNode, ScriptValue2>(GetNodeType), null);
    }
    private ScriptValue2 GetPublicId(DocumentTypeNode a)
    {
        return CreateValue(a.PublicId);
    }
    private ScriptValue2 GetSystemId(DocumentTypeNode a)
    {
        return CreateValue(a.SystemId);
    }
    private ScriptValue2 GetNodeName(DocumentTypeNode a)
    {
        return CreateValue(a.NodeName);
    }
    private ScriptValue2 GetNodeType(DocumentTypeNode a)
    {
        return CreateValue((object)a.NodeType);
    }
}
