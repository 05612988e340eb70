/*
 * Exposes a document object to script by registering, in one pass, its properties through cxuh and
 * its callable methods through cxug. Property getters wrap plain values with cxub. Properties that
 * yield an ElementReference go through ValueConverter.dygb with ckio() and dyfz, and return null
 * when the reference is null. Where a value is only typed as object, they also return null when it
 * is not an ElementReference. Method handlers pull positional arguments out of the ScriptValue2
 * array, cast or convert them, call the matching Document2 method and wrap its result the same
 * way. Setters coerce with Convert.ChangeType, while method arguments are mostly cast directly.
 */
using System;

internal sealed class DocumentBindings : ElementBinding<Document2>
{
    public DocumentBindings(BindingContext a) : base(a)
    {
    }

    public override string ElementName()
    {
        // The element name is looked up through StringTable.zlf on every call, and nothing is
        // cached in this binding.
        return StringTable.zlf(-880884391);
    }

    public override string NamespaceName()
    {
        return StringTable.zlf(-881248172);
    }

    /// <summary>
    /// Properties are registered first and methods second. Each cxuh call pairs a MemberKind with a
    /// getter and either a setter or null. Only the XmlStandalone, XmlVersion and
    /// StrictErrorChecking entries register a setter.
    /// </summary>
    protected override void RegisterMembers(AttributeRegistry<Document2>.Builder a)
    {
        a.cxuh(StringTable.zlf(-880884394), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetOwnerDocument), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884422), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetImplementation), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884479), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetDocumentUri), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884461), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetOrigin), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884242), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetBaseUri), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-881248030), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetNodeName), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-881248077), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetNodeType), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884228), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetCharacterSet), (Action<Document2, ScriptValue2>)null);
        // Inline getters like this one call the binding's own instance members (cxub here, ckio in
        // later lambdas), so each lambda captures this.
        a.cxuh(StringTable.zlf(-881161794), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>((Document2 document) =>
        {
            return cxub(document.Charset);
        }), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884287), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetInputEncoding), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884267), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetContentType), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884313), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetReadyState), (Action<Document2, ScriptValue2>)null);
        // Doctype and DocumentElement are typed as ElementReference, so a plain null check decides
        // between returning null and wrapping the reference.
        a.cxuh(StringTable.zlf(-880884298), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>((Document2 document) =>
        {
            ElementReference doctype;
            doctype = document.Doctype;
            if (doctype == null)
            {
                return null;
            }
            return ValueConverter.dygb(doctype, ckio()).dyfz();
        }), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884348), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>((Document2 document) =>
        {
            ElementReference documentElement;
            documentElement = document.DocumentElement;
            if (documentElement == null)
            {
                return null;
            }
            return ValueConverter.dygb(documentElement, ckio()).dyfz();
        }), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884118), MemberKind.ReadWrite, new Func<Document2, ScriptValue2>(GetXmlStandalone), new Action<Document2, ScriptValue2>((Document2 document, ScriptValue2 value) =>
        {
            // Convert.ChangeType turns numbers into booleans by comparing with zero, so 0 gives
            // false and 2 gives true. A string must parse as true or false, and a null value
            // raises InvalidCastException because bool is a value type.
            document.XmlStandalone = (bool)Convert.ChangeType(value.apuz(), typeof(bool));
        }));
        a.cxuh(StringTable.zlf(-880884098), MemberKind.ReadWrite, new Func<Document2, ScriptValue2>((Document2 document) =>
        {
            return cxub(document.XmlVersion);
        }), new Action<Document2, ScriptValue2>(SetXmlVersion));
        a.cxuh(StringTable.zlf(-880884159), MemberKind.ReadWrite, new Func<Document2, ScriptValue2>(GetStrictErrorChecking), new Action<Document2, ScriptValue2>(SetStrictErrorChecking));
        a.cxuh(StringTable.zlf(-880884181), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetDefaultView), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884163), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetChildren), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884214), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetFirstElementChild), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884206), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetLastElementChild), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880883973), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetPreviousElementSibling), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884026), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>(GetNextElementSibling), (Action<Document2, ScriptValue2>)null);
        a.cxuh(StringTable.zlf(-880884063), MemberKind.ReadOnly, new Func<Document2, ScriptValue2>((Document2 document) =>
        {
            return cxub(document.ChildElementCount);
        }), (Action<Document2, ScriptValue2>)null);
        // Method registrations start here. Handlers that read arguments index the array without
        // checking its length, so a call with too few arguments raises IndexOutOfRangeException.
        a.cxug(StringTable.zlf(-880884087), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod1));
        a.cxug(StringTable.zlf(-880884067), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod2));
        // This handler ignores its arguments and calls euww with none, so any script arguments are
        // dropped.
        a.cxug(StringTable.zlf(-880883869), new Func<Document2, ScriptValue2[], ScriptValue2>((Document2 document, ScriptValue2[] args) =>
        {
            ElementReference element;
            element = document.euww();
            if (element == null)
            {
                return null;
            }
            return ValueConverter.dygb(element, ckio()).dyfz();
        }));
        a.cxug(StringTable.zlf(-880883890), new Func<Document2, ScriptValue2[], ScriptValue2>((Document2 document, ScriptValue2[] args) =>
        {
            string text;
            ElementReference element;
            // A direct string cast lets null through unchanged. It raises InvalidCastException for
            // a number or any other non-string value, unlike the Convert.ChangeType coercion the
            // setters use.
            text = (string)args[0].zoz();
            element = document.euwx(text);
            if (element == null)
            {
                return null;
            }
            return ValueConverter.dygb(element, ckio()).dyfz();
        }));
        a.cxug(StringTable.zlf(-880883883), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod3));
        a.cxug(StringTable.zlf(-880883911), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod4));
        a.cxug(StringTable.zlf(-880883968), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod5));
        a.cxug(StringTable.zlf(-880883742), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod6));
        a.cxug(StringTable.zlf(-880883768), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod7));
        a.cxug(StringTable.zlf(-880883760), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod8));
        a.cxug(StringTable.zlf(-880884623), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod9));
        // The euxf handler here and the later cqrl handler take the same single string argument as
        // euwx, and differ only in which Document2 method they call.
        a.cxug(StringTable.zlf(-880883780), new Func<Document2, ScriptValue2[], ScriptValue2>((Document2 document, ScriptValue2[] args) =>
        {
            string text;
            ElementReference element;
            text = (string)args[0].zoz();
            element = document.euxf(text);
            if (element == null)
            {
                return null;
            }
            return ValueConverter.dygb(element, ckio()).dyfz();
        }));
        a.cxug(StringTable.zlf(-880883815), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod10));
        a.cxug(StringTable.zlf(-880885660), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod11));
        a.cxug(StringTable.zlf(-880885693), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod12));
        // These two are registered with Action handlers instead of Func, so their handlers produce
        // no value for the caller.
        a.cxug(StringTable.zlf(-881071036), new Action<Document2, ScriptValue2[]>(InvokeMethod13));
        a.cxug(StringTable.zlf(-880885678), new Action<Document2, ScriptValue2[]>(InvokeMethod14));
        // From here to InvokeMethod19 the Document2 calls return object, so the handlers test for
        // ElementReference with a pattern rather than comparing with null.
        a.cxug(StringTable.zlf(-880885728), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod15));
        a.cxug(StringTable.zlf(-880885749), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod16));
        a.cxug(StringTable.zlf(-880885744), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod17));
        a.cxug(StringTable.zlf(-880885511), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod18));
        a.cxug(StringTable.zlf(-880885554), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod19));
        a.cxug(StringTable.zlf(-880885537), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod20));
        a.cxug(StringTable.zlf(-880885599), new Func<Document2, ScriptValue2[], ScriptValue2>((Document2 document, ScriptValue2[] args) =>
        {
            string text;
            ElementReference element;
            text = (string)args[0].zoz();
            element = document.cqrl(text);
            if (element == null)
            {
                return null;
            }
            return ValueConverter.dygb(element, ckio()).dyfz();
        }));
        a.cxug(StringTable.zlf(-880885579), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod21));
        a.cxug(StringTable.zlf(-880885606), new Func<Document2, ScriptValue2[], ScriptValue2>(InvokeMethod22));
    }

    /// <summary>
    /// GetOwnerDocument and the other reference getters below return null for a null property, so
    /// ValueConverter.dygb is never called with null from them.
    /// </summary>
    private ScriptValue2 GetOwnerDocument(Document2 a)
    {
        ElementReference ownerDocument;
        ownerDocument = a.OwnerDocument;
        if (ownerDocument == null)
        {
            return null;
        }
        return ValueConverter.dygb(ownerDocument, ckio()).dyfz();
    }

    /// <summary>
    /// Implementation is converted with as, so a value of another type is treated like null and
    /// yields null instead of throwing.
    /// </summary>
    private ScriptValue2 GetImplementation(Document2 a)
    {
        ElementReference element;
        element = (a.Implementation as ElementReference);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    /// <summary>
    /// This getter and the other plain-value getters through GetReadyState pass the property
    /// straight to cxub, with no null check of their own.
    /// </summary>
    private ScriptValue2 GetDocumentUri(Document2 a)
    {
        return cxub(a.DocumentURI);
    }

    private ScriptValue2 GetOrigin(Document2 a)
    {
        return cxub(a.Origin);
    }

    private ScriptValue2 GetBaseUri(Document2 a)
    {
        return cxub(a.BaseURI);
    }

    private ScriptValue2 GetNodeName(Document2 a)
    {
        return cxub(a.NodeName);
    }

    private ScriptValue2 GetNodeType(Document2 a)
    {
        return cxub(a.NodeType);
    }

    private ScriptValue2 GetCharacterSet(Document2 a)
    {
        return cxub(a.CharacterSet);
    }

    private ScriptValue2 GetInputEncoding(Document2 a)
    {
        return cxub(a.InputEncoding);
    }

    private ScriptValue2 GetContentType(Document2 a)
    {
        return cxub(a.ContentType);
    }

    private ScriptValue2 GetReadyState(Document2 a)
    {
        return cxub(a.ReadyState);
    }

    private ScriptValue2 GetXmlStandalone(Document2 a)
    {
        // Returns the XmlStandalone flag wrapped by cxub. The matching setter is the inline lambda
        // registered alongside it.
        return cxub(a.XmlStandalone);
    }

    /// <summary>
    /// Convert.ChangeType to string keeps null as null and formats other IConvertible values with
    /// the current culture, so 1.5 may become "1,5" under a comma-decimal culture. A
    /// non-convertible object raises InvalidCastException.
    /// </summary>
    private void SetXmlVersion(Document2 a, ScriptValue2 b)
    {
        a.XmlVersion = (string)Convert.ChangeType(b.apuz(), typeof(string));
    }

    private ScriptValue2 GetStrictErrorChecking(Document2 a)
    {
        return cxub(a.StrictErrorChecking);
    }

    private void SetStrictErrorChecking(Document2 a, ScriptValue2 b)
    {
        // Uses the same boolean coercion as the XmlStandalone setter: numeric 0 becomes false, any
        // other number becomes true, and null throws.
        a.StrictErrorChecking = (bool)Convert.ChangeType(b.apuz(), typeof(bool));
    }

    /// <summary>
    /// DefaultView is filtered with as, like Implementation, so only an ElementReference is
    /// wrapped.
    /// </summary>
    private ScriptValue2 GetDefaultView(Document2 a)
    {
        ElementReference element;
        element = (a.DefaultView as ElementReference);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 GetChildren(Document2 a)
    {
        ElementReference children;
        children = a.Children;
        if (children == null)
        {
            return null;
        }
        return ValueConverter.dygb(children, ckio()).dyfz();
    }

    /// <summary>
    /// The four element-navigation getters that follow share the null-then-wrap shape of
    /// GetOwnerDocument.
    /// </summary>
    private ScriptValue2 GetFirstElementChild(Document2 a)
    {
        ElementReference firstElementChild;
        firstElementChild = a.FirstElementChild;
        if (firstElementChild == null)
        {
            return null;
        }
        return ValueConverter.dygb(firstElementChild, ckio()).dyfz();
    }

    private ScriptValue2 GetLastElementChild(Document2 a)
    {
        ElementReference lastElementChild;
        lastElementChild = a.LastElementChild;
        if (lastElementChild == null)
        {
            return null;
        }
        return ValueConverter.dygb(lastElementChild, ckio()).dyfz();
    }

    private ScriptValue2 GetPreviousElementSibling(Document2 a)
    {
        ElementReference previousElementSibling;
        previousElementSibling = a.PreviousElementSibling;
        if (previousElementSibling == null)
        {
            return null;
        }
        return ValueConverter.dygb(previousElementSibling, ckio()).dyfz();
    }

    private ScriptValue2 GetNextElementSibling(Document2 a)
    {
        ElementReference nextElementSibling;
        nextElementSibling = a.NextElementSibling;
        if (nextElementSibling == null)
        {
            return null;
        }
        return ValueConverter.dygb(nextElementSibling, ckio()).dyfz();
    }

    /// <summary>
    /// Reads one string from the first argument, passes it to euwu and wraps the reference result.
    /// InvokeMethod3, 4, 6, 8, 11, 20, 21 and 22 repeat this pattern, each with its own Document2
    /// call.
    /// </summary>
    private ScriptValue2 InvokeMethod1(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euwu(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    /// <summary>
    /// This is the two-string form: arguments 0 and 1 are passed in order to euwv. InvokeMethod5, 7
    /// and 10 share this form.
    /// </summary>
    private ScriptValue2 InvokeMethod2(Document2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        ElementReference element;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        element = a.euwv(text, text2);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod3(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euwy(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod4(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euwz(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod5(Document2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        ElementReference element;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        element = a.euxa(text, text2);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod6(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euxb(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod7(Document2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        ElementReference element;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        element = a.euxc(text, text2);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod8(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euxd(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    /// <summary>
    /// Needs at least four arguments. All four are cast to string and forwarded in order, and a
    /// fifth or later argument is ignored.
    /// </summary>
    private ScriptValue2 InvokeMethod9(Document2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        string text3;
        string text4;
        ElementReference element;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        text3 = (string)b[2].zoz();
        text4 = (string)b[3].zoz();
        element = a.euxe(text, text2, text3, text4);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod10(Document2 a, ScriptValue2[] b)
    {
        string text;
        string text2;
        ElementReference element;
        text = (string)b[0].zoz();
        text2 = (string)b[1].zoz();
        element = a.euxg(text, text2);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod11(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.euxh(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod12(Document2 a, ScriptValue2[] b)
    {
        DomNode node;
        bool flag;
        ElementReference element;
        node = (DomNode)b[0].zoz();
        // The second argument is coerced to bool with Convert.ChangeType, so 1 counts as true. The
        // first argument is cast directly to DomNode and must already hold one.
        flag = (bool)Convert.ChangeType(b[1].zoz(), typeof(bool));
        element = a.euxi(node, flag);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private void InvokeMethod13(Document2 a, ScriptValue2[] b)
    {
        // Every argument is copied in order into a string array, so a call with no arguments
        // passes an empty array. A single non-string argument aborts the whole call with
        // InvalidCastException before euxm runs.
        string[] array = new string[b.Length];
        for (int i = 0; i < b.Length; i++)
        {
            array[i] = (string)b[i].zoz();
        }
        a.euxm(array);
    }

    private void InvokeMethod14(Document2 a, ScriptValue2[] b)
    {
        // Uses the same variadic copy as InvokeMethod13, but the finished array goes to euxn.
        string[] array = new string[b.Length];
        for (int i = 0; i < b.Length; i++)
        {
            array[i] = (string)b[i].zoz();
        }
        a.euxn(array);
    }

    /// <summary>
    /// Reads a node, a numeric value and a ResultType from positions 0, 1 and 2, in that order, and
    /// hands them to deyz.
    /// </summary>
    private ScriptValue2 InvokeMethod15(Document2 a, ScriptValue2[] b)
    {
        DomNode node;
        long num;
        ResultType resultType;
        object obj;
        node = (DomNode)b[0].zoz();
        // Convert.ChangeType to long rounds fractional numbers to the nearest integer with ties to
        // even, so 2.5 becomes 2 and 3.5 becomes 4. A value beyond the long range raises
        // OverflowException.
        num = (long)Convert.ChangeType(b[1].zoz(), typeof(long));
        resultType = (ResultType)b[2].zoz();
        obj = a.deyz(node, num, resultType);
        // deyz returns object, so the pattern test filters out anything that is not an
        // ElementReference, including null. Those calls yield a null script value.
        if (!(obj is ElementReference element))
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod16(Document2 a, ScriptValue2[] b)
    {
        DomNode node;
        long num;
        ResultType resultType;
        object obj;
        node = (DomNode)b[0].zoz();
        num = (long)Convert.ChangeType(b[1].zoz(), typeof(long));
        resultType = (ResultType)b[2].zoz();
        // Mirrors InvokeMethod15 argument for argument, but calls deza instead of deyz.
        obj = a.deza(node, num, resultType);
        if (!(obj is ElementReference element))
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod17(Document2 a, ScriptValue2[] b)
    {
        string text;
        NodeTypeKind kind;
        object obj;
        text = (string)b[0].zoz();
        kind = (NodeTypeKind)b[1].zoz();
        // corx takes the string and the NodeTypeKind from the first two arguments, and its object
        // result is filtered the same way as in InvokeMethod15.
        obj = a.corx(text, kind);
        if (!(obj is ElementReference element))
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod18(Document2 a, ScriptValue2[] b)
    {
        DomNode node;
        object obj;
        node = (DomNode)b[0].zoz();
        // Only one argument is read here, and cory's result passes through the same
        // ElementReference filter.
        obj = a.cory(node);
        if (!(obj is ElementReference element))
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    /// <summary>
    /// Takes five arguments: a string, a DomNode, a NodeTypeKind, an integer narrowed to
    /// ParameterKind and an untyped object. All five are forwarded to boad in that order.
    /// </summary>
    private ScriptValue2 InvokeMethod19(Document2 a, ScriptValue2[] b)
    {
        string text;
        DomNode node;
        NodeTypeKind kind;
        ParameterKind parameterKind;
        object obj;
        text = (string)b[0].zoz();
        node = (DomNode)b[1].zoz();
        kind = (NodeTypeKind)b[2].zoz();
        // The fourth argument goes through int, then ushort, then ParameterKind. In an unchecked
        // context the ushort cast keeps the low 16 bits, so 65537 becomes 1 and -1 becomes 65535
        // before the enum cast.
        parameterKind = (ParameterKind)(ushort)(int)Convert.ChangeType(b[3].zoz(), typeof(int));
        // The fifth argument is passed as a raw object, and the same local is reused to hold
        // boad's result.
        obj = b[4].zoz();
        obj = a.boad(text, node, kind, parameterKind, obj);
        if (!(obj is ElementReference element))
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    /// <summary>
    /// dfut returns ElementReference directly, so this handler goes back to the plain null check
    /// used by the single-string handlers.
    /// </summary>
    private ScriptValue2 InvokeMethod20(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.dfut(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod21(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.cqrm(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }

    private ScriptValue2 InvokeMethod22(Document2 a, ScriptValue2[] b)
    {
        string text;
        ElementReference element;
        text = (string)b[0].zoz();
        element = a.bzri(text);
        if (element == null)
        {
            return null;
        }
        return ValueConverter.dygb(element, ckio()).dyfz();
    }
}
