/*
 * Exposes properties of an HtmlBody node through a BindingBase subclass, registered once in aamc
 * on the builder it is given. Fifty entries go through AddEventProperty and fazi. Each one pairs a
 * key with an event name, both read from StringTable. The add and remove actions for an entry
 * reach the node's detm or detn through the HostBridge of the active document. After them come six
 * fazh entries: five string properties with getters and setters, and Style, which has only a
 * getter. Getters wrap node values with fazb, and setters coerce the incoming value to string. The
 * class keeps no fields and reads shared context only through bybm().
 */
using System;

internal sealed class HtmlBodyBinding : BindingBase<HtmlBody>
{
    /// <summary>
    /// The text is looked up from StringTable on every call and is not cached, so each call repeats
    /// the xmn lookup for this fixed key.
    /// </summary>
    public override string zzf()
    {
        return StringTable.xmn(-74625644);
    }

    public override string aamb()
    {
        return StringTable.xmn(-74623466);
    }

    /// <summary>
    /// attrs is only a second name for builder, so every registration below lands on the same
    /// builder instance.
    /// </summary>
    protected override void aamc(BindingContext<HtmlBody>.PropertyBuilder builder)
    {
        BindingContext<HtmlBody>.PropertyBuilder attrs = builder;
        // The first argument is the key the entry is registered under, and the second is the event
        // name that both of its actions later pass to the node.
        AddEventProperty(attrs, StringTable.xmn(-74625197), StringTable.xmn(-74628327));
        AddEventProperty(attrs, StringTable.xmn(-74625203), StringTable.xmn(-74625763));
        AddEventProperty(attrs, StringTable.xmn(-74625154), StringTable.xmn(-74628331));
        AddEventProperty(attrs, StringTable.xmn(-74625175), StringTable.xmn(-74628346));
        AddEventProperty(attrs, StringTable.xmn(-74625383), StringTable.xmn(-74628304));
        AddEventProperty(attrs, StringTable.xmn(-74625408), StringTable.xmn(-74628315));
        AddEventProperty(attrs, StringTable.xmn(-74625357), StringTable.xmn(-74628266));
        AddEventProperty(attrs, StringTable.xmn(-74625363), StringTable.xmn(-74628286));
        AddEventProperty(attrs, StringTable.xmn(-74625325), StringTable.xmn(-74628238));
        AddEventProperty(attrs, StringTable.xmn(-74625344), StringTable.xmn(-74628243));
        AddEventProperty(attrs, StringTable.xmn(-74625301), StringTable.xmn(-74628458));
        AddEventProperty(attrs, StringTable.xmn(-74625509), StringTable.xmn(-74628480));
        AddEventProperty(attrs, StringTable.xmn(-74625515), StringTable.xmn(-74626176));
        AddEventProperty(attrs, StringTable.xmn(-74625529), StringTable.xmn(-74625784));
        AddEventProperty(attrs, StringTable.xmn(-74625487), StringTable.xmn(-74777000));
        AddEventProperty(attrs, StringTable.xmn(-74625501), StringTable.xmn(-74628420));
        AddEventProperty(attrs, StringTable.xmn(-74625453), StringTable.xmn(-74628434));
        AddEventProperty(attrs, StringTable.xmn(-74625469), StringTable.xmn(-74628392));
        AddEventProperty(attrs, StringTable.xmn(-74625424), StringTable.xmn(-74628405));
        AddEventProperty(attrs, StringTable.xmn(-74625438), StringTable.xmn(-74950764));
        AddEventProperty(attrs, StringTable.xmn(-74628705), StringTable.xmn(-74628409));
        AddEventProperty(attrs, StringTable.xmn(-74628734), StringTable.xmn(-74628364));
        AddEventProperty(attrs, StringTable.xmn(-74628683), StringTable.xmn(-74628583));
        AddEventProperty(attrs, StringTable.xmn(-74628645), StringTable.xmn(-74628599));
        AddEventProperty(attrs, StringTable.xmn(-74628663), StringTable.xmn(-74628551));
        AddEventProperty(attrs, StringTable.xmn(-74628612), StringTable.xmn(-74628562));
        AddEventProperty(attrs, StringTable.xmn(-74628637), StringTable.xmn(-74628513));
        AddEventProperty(attrs, StringTable.xmn(-74628847), StringTable.xmn(-74628529));
        AddEventProperty(attrs, StringTable.xmn(-74628858), StringTable.xmn(-74628482));
        AddEventProperty(attrs, StringTable.xmn(-74628812), StringTable.xmn(-74628498));
        AddEventProperty(attrs, StringTable.xmn(-74628828), StringTable.xmn(-74627688));
        AddEventProperty(attrs, StringTable.xmn(-74628789), StringTable.xmn(-74912698));
        AddEventProperty(attrs, StringTable.xmn(-74628795), StringTable.xmn(-74627703));
        AddEventProperty(attrs, StringTable.xmn(-74628746), StringTable.xmn(-74627708));
        AddEventProperty(attrs, StringTable.xmn(-74628762), StringTable.xmn(-74627658));
        AddEventProperty(attrs, StringTable.xmn(-74628969), StringTable.xmn(-74627679));
        AddEventProperty(attrs, StringTable.xmn(-74628934), StringTable.xmn(-74627626));
        AddEventProperty(attrs, StringTable.xmn(-74628940), StringTable.xmn(-74627646));
        AddEventProperty(attrs, StringTable.xmn(-74628953), StringTable.xmn(-74967984));
        AddEventProperty(attrs, StringTable.xmn(-74628906), StringTable.xmn(-74627585));
        AddEventProperty(attrs, StringTable.xmn(-74628927), StringTable.xmn(-74627608));
        AddEventProperty(attrs, StringTable.xmn(-74628879), StringTable.xmn(-74627814));
        AddEventProperty(attrs, StringTable.xmn(-74628896), StringTable.xmn(-74956285));
        AddEventProperty(attrs, StringTable.xmn(-74629091), StringTable.xmn(-74627817));
        AddEventProperty(attrs, StringTable.xmn(-74629107), StringTable.xmn(-74627839));
        AddEventProperty(attrs, StringTable.xmn(-74629060), StringTable.xmn(-74627790));
        AddEventProperty(attrs, StringTable.xmn(-74629076), StringTable.xmn(-74627796));
        AddEventProperty(attrs, StringTable.xmn(-74629037), StringTable.xmn(-74627747));
        AddEventProperty(attrs, StringTable.xmn(-74629054), StringTable.xmn(-74627762));
        AddEventProperty(attrs, StringTable.xmn(-74629001), StringTable.xmn(-74627715));
        // fazh gets a key, a value kind, a getter and a setter; the five string entries below
        // follow the same shape and differ only in the HtmlBody property they touch.
        attrs.fazh(StringTable.xmn(-74894929), ValueKind.String, new Func<HtmlBody, BindingValue>(GetId), new Action<HtmlBody, BindingValue>(SetId));
        attrs.fazh(StringTable.xmn(-74895048), ValueKind.String, new Func<HtmlBody, BindingValue>(GetTitle), new Action<HtmlBody, BindingValue>(SetTitle));
        attrs.fazh(StringTable.xmn(-74897457), ValueKind.String, new Func<HtmlBody, BindingValue>(GetLang), new Action<HtmlBody, BindingValue>(SetLang));
        attrs.fazh(StringTable.xmn(-74889929), ValueKind.String, new Func<HtmlBody, BindingValue>(GetDir), new Action<HtmlBody, BindingValue>(SetDir));
        attrs.fazh(StringTable.xmn(-74623453), ValueKind.String, new Func<HtmlBody, BindingValue>(GetClassName), new Action<HtmlBody, BindingValue>(SetClassName));
        // Style is registered with a null setter and ValueKind.Object, so only reading is wired
        // for it here.
        attrs.fazh(StringTable.xmn(-74876776), ValueKind.Object, new Func<HtmlBody, BindingValue>(GetStyle), (Action<HtmlBody, BindingValue>)null);
    }

    /// <summary>
    /// eventName is a method parameter, so each of the fifty calls captures its own value, and the
    /// add and remove actions of one entry always share the same event name.
    /// </summary>
    private void AddEventProperty(BindingContext<HtmlBody>.PropertyBuilder builder, string name, string eventName)
    {
        builder.fazi(name,
            new Action<HtmlBody, BindingValue>((node, value) => AddListener(node, eventName, value)),
            new Action<HtmlBody, BindingValue>((node, value) => RemoveListener(node, eventName, value)));
    }

    private void AddListener(HtmlBody node, string eventName, BindingValue value)
    {
        // The HostBridge is fetched again on every call instead of being stored; the direct cast
        // throws InvalidCastException if the active document's Implementation is not a HostBridge.
        HostBridge host = (HostBridge)bybm().ActiveDocument.Implementation;
        // cdlz turns the node and the bound value into the argument detm receives, together with
        // the event name captured for this entry.
        node.detm(eventName, host.cdlz((ElementContext)node, value));
    }

    private void RemoveListener(HtmlBody node, string eventName, BindingValue value)
    {
        HostBridge host = (HostBridge)bybm().ActiveDocument.Implementation;
        // Removal calls cdlz again on the same node and value and passes the result to detn;
        // nothing produced at add time is kept for it to reuse.
        node.detn(eventName, host.cdlz((ElementContext)node, value));
    }

    private BindingValue GetId(HtmlBody node)
    {
        // Each getter passes the node's current string straight to fazb, with no conversion or
        // null check of its own.
        return fazb(node.Id);
    }

    private void SetId(HtmlBody node, BindingValue value)
    {
        // Convert.ChangeType returns null when abdk() yields null, because string is a reference
        // type. It hands a string through unchanged and formats IConvertible values with the
        // current culture, so an int 42 becomes "42". Any other object throws
        // InvalidCastException.
        node.Id = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetTitle(HtmlBody node)
    {
        return fazb(node.Title);
    }

    private void SetTitle(HtmlBody node, BindingValue value)
    {
        node.Title = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetLang(HtmlBody node)
    {
        return fazb(node.Lang);
    }

    private void SetLang(HtmlBody node, BindingValue value)
    {
        node.Lang = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetDir(HtmlBody node)
    {
        return fazb(node.Dir);
    }

    private void SetDir(HtmlBody node, BindingValue value)
    {
        node.Dir = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetClassName(HtmlBody node)
    {
        return fazb(node.ClassName);
    }

    private void SetClassName(HtmlBody node, BindingValue value)
    {
        node.ClassName = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }

    private BindingValue GetStyle(HtmlBody node)
    {
        // The as-cast yields null both when Style is null and when it is not a DomNode2.
        var style = node.Style as DomNode2;
        // In either case the getter returns a null BindingValue and does not wrap anything through
        // fazb.
        if (style == null) return null;
        // A non-null style goes through ValueConverter.cill together with the bybm() context, and
        // cilj produces the returned BindingValue.
        return ValueConverter.cill(style, bybm()).cilj();
    }
}
