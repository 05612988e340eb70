/*
 * Exposes an AnchorElement's attributes and two of its actions to script code. RegisterMembers
 * gives builder.cxuh twelve read-write entries. Each entry pairs a name from StringTable.zlf with
 * a getter and a setter: the getter wraps the element property through base.cxub, and the setter
 * converts the incoming ScriptValue2's apuz() result with Convert.ChangeType before assigning it.
 * builder.cxug gets two argument-taking actions that call esah and esai. The accessors act only on
 * the element passed in, so the same map instance works for any AnchorElement it is handed.
 */
using System;

internal sealed class AnchorElementMap : ElementBinding<AnchorElement>
{
    public AnchorElementMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-880878091);
    }

    /// <summary>
    /// The key here is the same one OptionElementMap.SecondaryName reads, so both maps report the
    /// same secondary name.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        return StringTable.zlf(-880878109);
    }

    /// <summary>
    /// Each read-write entry needs both delegates: the getter returns a ScriptValue2 built by
    /// base.cxub, and the setter receives the raw script value.
    /// </summary>
    protected override void RegisterMembers(AttributeRegistry<AnchorElement>.Builder builder)
    {
        // The setter is an inline lambda that does the same string conversion as SetAccessKey. A
        // null apuz() result stays null, and a value that is neither a string nor IConvertible
        // raises InvalidCastException.
        builder.cxuh(StringTable.zlf(-880878115), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetAccessKey), new System.Action<AnchorElement, ScriptValue2>((AnchorElement element, ScriptValue2 value) => { element.AccessKey = (string)System.Convert.ChangeType(value.apuz(), typeof(string)); return;}));
        builder.cxuh(StringTable.zlf(-881161794), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetCharset), new System.Action<AnchorElement, ScriptValue2>(this.SetCharset));
        builder.cxuh(StringTable.zlf(-880878163), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetCoords), new System.Action<AnchorElement, ScriptValue2>(this.SetCoords));
        builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetHref), new System.Action<AnchorElement, ScriptValue2>(this.SetHref));
        builder.cxuh(StringTable.zlf(-880878152), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetHreflang), new System.Action<AnchorElement, ScriptValue2>(this.SetHreflang));
        builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetName), new System.Action<AnchorElement, ScriptValue2>(this.SetName));
        builder.cxuh(StringTable.zlf(-880878199), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetRel), new System.Action<AnchorElement, ScriptValue2>(this.SetRel));
        builder.cxuh(StringTable.zlf(-880878205), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetRev), new System.Action<AnchorElement, ScriptValue2>(this.SetRev));
        builder.cxuh(StringTable.zlf(-881150548), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetShape), new System.Action<AnchorElement, ScriptValue2>(this.SetShape));
        // TabIndex is the only entry here whose setter converts to int rather than string.
        builder.cxuh(StringTable.zlf(-880878179), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetTabIndex), new System.Action<AnchorElement, ScriptValue2>(this.SetTabIndex));
        builder.cxuh(StringTable.zlf(-880878384), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetTarget), new System.Action<AnchorElement, ScriptValue2>(this.SetTarget));
        builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, new System.Func<AnchorElement, ScriptValue2>(this.GetTypeAttribute), new System.Action<AnchorElement, ScriptValue2>(this.SetTypeAttribute));
        // Actions are registered with builder.cxug and receive the raw argument array; neither
        // handler below reads it.
        builder.cxug(StringTable.zlf(-880877974), new System.Action<AnchorElement, ScriptValue2[]>(this.InvokePrimaryAction));
        builder.cxug(StringTable.zlf(-880877977), new System.Action<AnchorElement, ScriptValue2[]>(this.InvokeSecondaryAction));
    }

    /// <summary>
    /// Every getter follows this shape: it reads the element property and hands it to base.cxub,
    /// whose ScriptValue2 is what script code receives.
    /// </summary>
    private ScriptValue2 GetAccessKey(AnchorElement element)
    {
        return base.cxub(element.AccessKey);
    }

    /// <summary>
    /// Convert.ChangeType formats numbers with the current culture, so 1.5 may be stored as "1,5"
    /// on systems that use a comma as the decimal separator.
    /// </summary>
    private void SetAccessKey(AnchorElement element, ScriptValue2 value)
    {
        element.AccessKey = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetCharset(AnchorElement element)
    {
        return base.cxub(element.Charset);
    }

    private void SetCharset(AnchorElement element, ScriptValue2 value)
    {
        element.Charset = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetCoords(AnchorElement element)
    {
        return base.cxub(element.Coords);
    }

    private void SetCoords(AnchorElement element, ScriptValue2 value)
    {
        element.Coords = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetHref(AnchorElement element)
    {
        return base.cxub(element.Href);
    }

    private void SetHref(AnchorElement element, ScriptValue2 value)
    {
        element.Href = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetHreflang(AnchorElement element)
    {
        return base.cxub(element.Hreflang);
    }

    private void SetHreflang(AnchorElement element, ScriptValue2 value)
    {
        element.Hreflang = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetName(AnchorElement element)
    {
        return base.cxub(element.Name);
    }

    private void SetName(AnchorElement element, ScriptValue2 value)
    {
        element.Name = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetRel(AnchorElement element)
    {
        return base.cxub(element.Rel);
    }

    private void SetRel(AnchorElement element, ScriptValue2 value)
    {
        element.Rel = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetRev(AnchorElement element)
    {
        return base.cxub(element.Rev);
    }

    private void SetRev(AnchorElement element, ScriptValue2 value)
    {
        element.Rev = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetShape(AnchorElement element)
    {
        return base.cxub(element.Shape);
    }

    private void SetShape(AnchorElement element, ScriptValue2 value)
    {
        element.Shape = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTabIndex(AnchorElement element)
    {
        return base.cxub(element.TabIndex);
    }

    /// <summary>
    /// Conversion to int rounds half to even, so 2.5 gives 2 and 3.5 gives 4. A null value throws
    /// InvalidCastException, and a string such as "abc" or "2.5" throws FormatException.
    /// </summary>
    private void SetTabIndex(AnchorElement element, ScriptValue2 value)
    {
        element.TabIndex = (int)System.Convert.ChangeType(value.apuz(), typeof(int));
    }

    private ScriptValue2 GetTarget(AnchorElement element)
    {
        return base.cxub(element.Target);
    }

    private void SetTarget(AnchorElement element, ScriptValue2 value)
    {
        element.Target = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTypeAttribute(AnchorElement element)
    {
        return base.cxub(element.Type);
    }

    private void SetTypeAttribute(AnchorElement element, ScriptValue2 value)
    {
        element.Type = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    /// <summary>
    /// Ignores the arguments and calls element.esah. The handler is void, so nothing is passed back
    /// to script.
    /// </summary>
    private void InvokePrimaryAction(AnchorElement element, ScriptValue2[] arguments)
    {
        element.esah();
    }

    /// <summary>
    /// Same as the primary action, but calls element.esai.
    /// </summary>
    private void InvokeSecondaryAction(AnchorElement element, ScriptValue2[] arguments)
    {
        element.esai();
    }
}
