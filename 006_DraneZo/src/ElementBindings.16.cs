/*
 * Registers named properties and callable methods through which a script engine reads and changes
 * an element's attributes, id, class name, inner and outer markup, child and sibling elements and
 * shadow root. RegisterMembers hands each member name, fetched from ResourceStrings.yfi, to the
 * registrar: elgc takes a getter and an optional setter, and elgb takes a handler over a
 * positional CssValue argument array. Scalar results go back through elfy, while FormInfo results
 * are wrapped by CollectionWrapperFactory.eyxp with eeiq() and then passed through eyxn, with null
 * returned directly. Handlers index the argument array directly, so each call must supply at least
 * as many arguments as its handler reads.
 */
using System;

using Aspose.Html.Dom;

/// <summary>
/// Declares no fields: every handler works only on the ScriptObject handed to it and on the
/// arguments of that one call.
/// </summary>
internal sealed class ElementBindings : StylePropertyGroupBase<ScriptObject>
{
    /// <summary>
    /// The exposed name is read from the resource table by key rather than written as a literal.
    /// </summary>
    public override string ScriptName()
    {
        return ResourceStrings.yfi(990683320);
    }

    /// <summary>
    /// Fetched the same way as ScriptName, from its own resource key.
    /// </summary>
    public override string ScriptNamespace()
    {
        return ResourceStrings.yfi(990599669);
    }

    /// <summary>
    /// Each name must stay paired with the handler beside it, because the name text comes only from
    /// the resource key and nothing else links the two.
    /// </summary>
    protected override void RegisterMembers(PropertyCollectionBase<ScriptObject>.PropertyRegistrar a)
    {
        // Read-only properties pass null as the setter, so no handler here takes a script write to
        // them.
        a.elgc(ResourceStrings.yfi(990683310), ValueKind.Read, GetAttributes, null);
        a.elgc(ResourceStrings.yfi(990599194), ValueKind.Read, GetLocalName, null);
        a.elgc(ResourceStrings.yfi(990599178), ValueKind.Read, GetNamespaceUri, null);
        a.elgc(ResourceStrings.yfi(990599269), ValueKind.Read, GetPrefix, null);
        a.elgc(ResourceStrings.yfi(990599227), ValueKind.Read, GetNodeName, null);
        a.elgc(ResourceStrings.yfi(990599274), ValueKind.Read, GetNodeType, null);
        a.elgc(ResourceStrings.yfi(990683295), ValueKind.Read, GetTagName, null);
        // Id, class name and both markup properties are ReadWrite and supply a setter that takes a
        // single CssValue.
        a.elgc(ResourceStrings.yfi(990430977), ValueKind.ReadWrite, GetId, SetId);
        a.elgc(ResourceStrings.yfi(990683277), ValueKind.ReadWrite, GetClassName, SetClassName);
        a.elgc(ResourceStrings.yfi(990599643), ValueKind.Read, GetSchemaTypeInfo, null);
        a.elgc(ResourceStrings.yfi(990683389), ValueKind.ReadWrite, GetInnerHtml, SetInnerHtml);
        a.elgc(ResourceStrings.yfi(990683373), ValueKind.ReadWrite, GetOuterHtml, SetOuterHtml);
        a.elgc(ResourceStrings.yfi(990683357), ValueKind.Read, GetShadowRoot, null);
        a.elgc(ResourceStrings.yfi(990684140), ValueKind.Read, GetChildren, null);
        a.elgc(ResourceStrings.yfi(990684115), ValueKind.Read, GetFirstElementChild, null);
        a.elgc(ResourceStrings.yfi(990684107), ValueKind.Read, GetLastElementChild, null);
        a.elgc(ResourceStrings.yfi(990683682), ValueKind.Read, GetPreviousElementSibling, null);
        a.elgc(ResourceStrings.yfi(990683655), ValueKind.Read, GetNextElementSibling, null);
        a.elgc(ResourceStrings.yfi(990683768), ValueKind.Read, GetChildElementCount, null);

        // Handlers that return a value are wrapped in MethodDelegate and those that return nothing
        // in PropertySetter; both take the element and the argument array.
        a.elgb(ResourceStrings.yfi(990683342), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetAttributeValue));
        a.elgb(ResourceStrings.yfi(990691129), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetAttributeValueNs));
        a.elgb(ResourceStrings.yfi(990691094), new PropertySetter<ScriptObject, CssValue[]>(SetAttributeValue));
        // This inline handler does the same work as SetAttributeValueNs: three string arguments go
        // to atlt in the order key, value, namespace URI. Edits to SetAttributeValueNs do not
        // reach this registration.
        a.elgb(ResourceStrings.yfi(990691073), delegate(ScriptObject id, CssValue[] b)
            {
                string key = (string) b[0].aalw();
                string value = (string) b[1].aalw();
                string nsuri = (string) b[2].aalw();

                id.atlt(key, value, nsuri);
            }
        );
        a.elgb(ResourceStrings.yfi(990691198), new PropertySetter<ScriptObject, CssValue[]>(RemoveAttribute));
        a.elgb(ResourceStrings.yfi(990691156), new PropertySetter<ScriptObject, CssValue[]>(RemoveAttributeNs));
        a.elgb(ResourceStrings.yfi(990691148), new MethodDelegate<ScriptObject, CssValue[], CssValue>(HasAttribute));
        // Inline equivalent of HasAttributeNs: the two strings go to atlx in call order, and the
        // bool result is converted by elfy.
        a.elgb(ResourceStrings.yfi(990691263), delegate(ScriptObject on, CssValue[] b)
            {
                string op = (string) b[0].aalw();
                string ore = (string) b[1].aalw();
                bool re = on.atlx(op, ore);

                return elfy(re);
            }
        );
        a.elgb(ResourceStrings.yfi(990691220), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetAttributeNode));
        a.elgb(ResourceStrings.yfi(990691203), new MethodDelegate<ScriptObject, CssValue[], CssValue>(SetAttributeNode));
        // Inline equivalent of SetAttributeNodeNs; the first argument must already hold a
        // DomAttribute, or the cast throws InvalidCastException.
        a.elgb(ResourceStrings.yfi(990691322), delegate(ScriptObject rg, CssValue[] b)
            {
                DomAttribute list = (DomAttribute) b[0].aalw();
                FormInfo collection = rg.atma(list);
                if (collection == null)
                {
                    return null;
                }

                return CollectionWrapperFactory.eyxp(collection, eeiq()).eyxn();
            }
        );
        a.elgb(ResourceStrings.yfi(990691292), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetAttributeNodeNs));
        a.elgb(ResourceStrings.yfi(990690869), new MethodDelegate<ScriptObject, CssValue[], CssValue>(RemoveAttributeNode));
        a.elgb(ResourceStrings.yfi(990683501), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetElementsByTagName));
        a.elgb(ResourceStrings.yfi(990683456), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetElementsByTagNameNs));
        a.elgb(ResourceStrings.yfi(990690862), new PropertySetter<ScriptObject, CssValue[]>(CallWithNameAndFlag));
        a.elgb(ResourceStrings.yfi(990690843), new PropertySetter<ScriptObject, CssValue[]>(CallWithNamespaceNameAndFlag));
        a.elgb(ResourceStrings.yfi(990690930), new PropertySetter<ScriptObject, CssValue[]>(CallWithAttributeAndFlag));
        a.elgb(ResourceStrings.yfi(990690923), new MethodDelegate<ScriptObject, CssValue[], CssValue>(AttachShadow));
        a.elgb(ResourceStrings.yfi(990683557), new MethodDelegate<ScriptObject, CssValue[], CssValue>(GetElementsByClassName));
        // Inline equivalent of QuerySelector: it calls atmg with the first argument and wraps a
        // non-null result.
        a.elgb(ResourceStrings.yfi(990683256), delegate(ScriptObject sh, CssValue[] b)
            {
                string id = (string) b[0].aalw();
                FormInfo result = sh.atmg(id);
                if (result == null)
                {
                    return null;
                }

                return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
            }
        );
        a.elgb(ResourceStrings.yfi(990683220), new MethodDelegate<ScriptObject, CssValue[], CssValue>(QuerySelectorAll));
        // Inline equivalent of RemoveElement; it calls aabx and ignores any arguments.
        a.elgb(ResourceStrings.yfi(990690886), delegate(ScriptObject ty, CssValue[] b)
            {
                ty.aabx();
            }
        );
    }

    /// <summary>
    /// Every FormInfo getter below follows the same wrapping. A null result is returned as null
    /// without reaching CollectionWrapperFactory; otherwise eyxp builds a wrapper using eeiq() and
    /// eyxn yields the CssValue.
    /// </summary>
    private CssValue GetAttributes(ScriptObject a)
    {
        FormInfo result = a.Attributes;
        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetLocalName(ScriptObject a)
    {
        return elfy(a.LocalName);
    }

    private CssValue GetNamespaceUri(ScriptObject a)
    {
        return elfy(a.NamespaceURI);
    }

    private CssValue GetPrefix(ScriptObject a)
    {
        return elfy(a.Prefix);
    }

    private CssValue GetNodeName(ScriptObject a)
    {
        return elfy(a.NodeName);
    }

    private CssValue GetNodeType(ScriptObject a)
    {
        return elfy(a.NodeType);
    }

    private CssValue GetTagName(ScriptObject a)
    {
        return elfy(a.TagName);
    }

    private CssValue GetId(ScriptObject a)
    {
        return elfy(a.Id);
    }

    /// <summary>
    /// Convert.ChangeType accepts any IConvertible value from ajoz, so a script number 5 is stored
    /// as the id "5". A null value gives a null id, and a value that is not IConvertible throws
    /// InvalidCastException.
    /// </summary>
    private void SetId(ScriptObject a, CssValue b)
    {
        a.Id = (string) Convert.ChangeType(b.ajoz(), typeof (string));
    }

    private CssValue GetClassName(ScriptObject a)
    {
        return elfy(a.ClassName);
    }

    private void SetClassName(ScriptObject a, CssValue b)
    {
        a.ClassName = (string) Convert.ChangeType(b.ajoz(), typeof (string));
    }

    private CssValue GetSchemaTypeInfo(ScriptObject a)
    {
        FormInfo result = a.SchemaTypeInfo;

        if (result == null)
        {
            return null;
        }
        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetInnerHtml(ScriptObject a)
    {
        return elfy(a.InnerHTML);
    }

    /// <summary>
    /// This setter converts the value to a string in the same way as SetId, then assigns the text
    /// to InnerHTML as it stands.
    /// </summary>
    private void SetInnerHtml(ScriptObject a, CssValue b)
    {
        a.InnerHTML = (string) Convert.ChangeType(b.ajoz(), typeof (string));
    }

    private CssValue GetOuterHtml(ScriptObject a)
    {
        return elfy(a.OuterHTML);
    }

    /// <summary>
    /// Converted to a string in the same way as SetInnerHtml, then assigned to OuterHTML.
    /// </summary>
    private void SetOuterHtml(ScriptObject a, CssValue b)
    {
        a.OuterHTML = (string) Convert.ChangeType(b.ajoz(), typeof (string));
    }

    private CssValue GetShadowRoot(ScriptObject a)
    {
        FormInfo result = a.ShadowRoot;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetChildren(ScriptObject a)
    {
        FormInfo result = a.Children;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetFirstElementChild(ScriptObject a)
    {
        FormInfo result = a.FirstElementChild;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetLastElementChild(ScriptObject a)
    {
        FormInfo result = a.LastElementChild;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetPreviousElementSibling(ScriptObject a)
    {
        FormInfo result = a.PreviousElementSibling;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetNextElementSibling(ScriptObject a)
    {
        FormInfo result = a.NextElementSibling;

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetChildElementCount(ScriptObject a)
    {
        return elfy(a.ChildElementCount);
    }

    /// <summary>
    /// Method arguments are read with aalw and cast directly, unlike the property setters. A
    /// non-string argument throws InvalidCastException, and an empty argument array throws
    /// IndexOutOfRangeException.
    /// </summary>
    private CssValue GetAttributeValue(ScriptObject a, CssValue[] b)
    {
        string mode = (string) b[0].aalw();
        string result = a.atlq(mode);

        return elfy(result);
    }
    
    /// <summary>
    /// Reads b[0] and then b[1], passing them to atlr in that order, so a call with a single
    /// argument fails at b[1].
    /// </summary>
    private CssValue GetAttributeValueNs(ScriptObject a, CssValue[] b)
    {
        string mode = (string) b[0].aalw();
        string result = (string) b[1].aalw();
        
        string resultStr = a.atlr(mode, result);

        return elfy(resultStr);
    }
    
    /// <summary>
    /// Returns nothing to the script; the two strings are passed to atls in call order.
    /// </summary>
    private void SetAttributeValue(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();

        a.atls(opt, opt2);
    }

    /// <summary>
    /// Takes three string arguments for atlt; the delegate registered inline above does the same
    /// work.
    /// </summary>
    private void SetAttributeValueNs(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        string opt3 = (string) b[2].aalw();

        a.atlt(opt, opt2, opt3);
    }

    private void RemoveAttribute(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        a.atlu(opt);
    }

    /// <summary>
    /// Reads two strings, passed to atlv in call order.
    /// </summary>
    private void RemoveAttributeNs(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        a.atlv(opt, opt2);
    }

    /// <summary>
    /// The bool from atlw is turned into a script value by elfy.
    /// </summary>
    private CssValue HasAttribute(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        bool re = a.atlw(opt);

        return elfy(re);
    }

    private CssValue HasAttributeNs(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        bool re = a.atlx(opt, opt2);

        return elfy(re);
    }

    /// <summary>
    /// A null from atly reaches the script as null rather than as a wrapper.
    /// </summary>
    private CssValue GetAttributeNode(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        FormInfo result = a.atly(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// The argument must already be a DomAttribute object, not a name string; any other value makes
    /// the cast throw InvalidCastException.
    /// </summary>
    private CssValue SetAttributeNode(ScriptObject a, CssValue[] b)
    {
        DomAttribute opt = (DomAttribute) b[0].aalw();
        FormInfo result = a.atlz(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue SetAttributeNodeNs(ScriptObject a, CssValue[] b)
    {
        DomAttribute opt = (DomAttribute) b[0].aalw();
        FormInfo result = a.atma(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetAttributeNodeNs(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        FormInfo result = a.atmb(opt, opt2);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// Takes the same DomAttribute argument as SetAttributeNode; whatever atmc returns is wrapped
    /// unless it is null.
    /// </summary>
    private CssValue RemoveAttributeNode(ScriptObject a, CssValue[] b)
    {
        DomAttribute opt = (DomAttribute) b[0].aalw();
        FormInfo result = a.atmc(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// Takes a single tag-name argument, whereas GetElementsByTagNameNs passes two strings to atme.
    /// </summary>
    private CssValue GetElementsByTagName(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        FormInfo result = a.atmd(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetElementsByTagNameNs(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        FormInfo result = a.atme(opt, opt2);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// The flag goes through Convert.ChangeType, so script values such as 1 or "true" become true,
    /// and 0 or "false" become false. A null flag throws InvalidCastException, and other text
    /// throws FormatException.
    /// </summary>
    private void CallWithNameAndFlag(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        bool opt2 = (bool) Convert.ChangeType(b[1].aalw(), typeof (bool));
        a.atmh(opt, opt2);
    }

    /// <summary>
    /// Same as CallWithNameAndFlag, but with a second string before the flag, so the flag is read
    /// from b[2].
    /// </summary>
    private void CallWithNamespaceNameAndFlag(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        string opt2 = (string) b[1].aalw();
        bool opt3 = (bool) Convert.ChangeType(b[2].aalw(), typeof (bool));
        a.atmi(opt, opt2, opt3);
    }

    /// <summary>
    /// The first argument must be a DomAttribute; the flag is converted as in CallWithNameAndFlag.
    /// </summary>
    private void CallWithAttributeAndFlag(ScriptObject a, CssValue[] b)
    {
        DomAttribute opt = (DomAttribute) b[0].aalw();
        bool opt2 = (bool) Convert.ChangeType(b[1].aalw(), typeof (bool));
        a.atmj(opt, opt2);
    }

    private CssValue AttachShadow(ScriptObject a, CssValue[] b)
    {
        // The mode is first converted to int and then cast to ShadowRootMode. A fractional script
        // number is rounded, so 2.6 gives 3, and because an enum cast does no range check, any int
        // reaches atmk.
        ShadowRootMode opt = (ShadowRootMode) (int) Convert.ChangeType(b[0].aalw(), typeof (int));
        FormInfo result = a.atmk(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue GetElementsByClassName(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        FormInfo result = a.atml(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    private CssValue QuerySelector(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        FormInfo result = a.atmg(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// Uses atmf, while QuerySelector uses atmg for the same single-string argument.
    /// </summary>
    private CssValue QuerySelectorAll(ScriptObject a, CssValue[] b)
    {
        string opt = (string) b[0].aalw();
        FormInfo result = a.atmf(opt);

        if (result == null)
        {
            return null;
        }

        return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
    }

    /// <summary>
    /// Reads nothing from b and calls aabx on the element.
    /// </summary>
    private void RemoveElement(ScriptObject a, CssValue[] b)
    {
        a.aabx();
    }
}
