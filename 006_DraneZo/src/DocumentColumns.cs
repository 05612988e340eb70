/*
 * Exposes a DomDocument as named entries: BuildDocumentColumns pairs each StringTable key with a
 * getter, an optional setter or an invoker defined below. Scalar getters pass the property value
 * to fazb. Node-valued getters return null for a missing node; otherwise they pass the node with
 * bybm() to ValueConverter.cill and return cilj(). Setters convert the incoming BindingValue with
 * Convert.ChangeType before assigning. Invokers unpack positional arguments from a BindingValue
 * array, call one document method and wrap any DomNode2 result the same way node getters do.
 */
using System;

/// <summary>
/// Declares no fields, so every member works only on the document passed in and on helpers such as
/// fazb and bybm that it calls without qualification.
/// </summary>
internal sealed class DocumentColumns : BindingBase<DomDocument>
{
    /// <summary>
    /// The title is looked up in StringTable by a fixed numeric key on every call, not stored in
    /// this class.
    /// </summary>
    public override string DocumentTitle()
    {
        return StringTable.xmn(-74624466);
    }

    /// <summary>
    /// Like the title, the description is fetched from StringTable on each call.
    /// </summary>
    public override string DocumentDescription()
    {
        return StringTable.xmn(-74797221);
    }

    /// <summary>
    /// Registers 24 property entries through fazh, then 26 invokable entries through fazg, each
    /// bound by delegate to a private method of this class.
    /// </summary>
    protected override void BuildDocumentColumns(BindingContext<DomDocument>.PropertyBuilder columns)
    {
        // Each fazh call takes a key, a ValueKind and a getter. The fourth argument is a setter
        // for every ReadWrite entry and null for every ReadOnly one, so keep the kind and the
        // setter in step when adding an entry.
        columns.fazh(StringTable.xmn(-74624423), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetOwnerDocument), null);
        columns.fazh(StringTable.xmn(-74624435), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetImplementation), null);
        columns.fazh(StringTable.xmn(-74624394), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetDocumentUri), null);
        columns.fazh(StringTable.xmn(-74624412), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetOrigin), null);
        columns.fazh(StringTable.xmn(-74623599), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetBaseUri), null);
        columns.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetNodeName), null);
        columns.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetNodeType), null);
        columns.fazh(StringTable.xmn(-74623613), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetCharacterSet), null);
        columns.fazh(StringTable.xmn(-74899569), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetCharset), null);
        columns.fazh(StringTable.xmn(-74623562), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetInputEncoding), null);
        columns.fazh(StringTable.xmn(-74623526), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetContentType), null);
        columns.fazh(StringTable.xmn(-74623544), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetReadyState), null);
        columns.fazh(StringTable.xmn(-74623495), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetDoctype), null);
        columns.fazh(StringTable.xmn(-74623509), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetDocumentElement), null);
        // XmlStandalone, XmlVersion and StrictErrorChecking are the only entries here that can
        // write back to the document.
        columns.fazh(StringTable.xmn(-74623715), ValueKind.ReadWrite, new Func<DomDocument, BindingValue>(GetXmlStandalone), new Action<DomDocument, BindingValue>(SetXmlStandalone));
        columns.fazh(StringTable.xmn(-74623743), ValueKind.ReadWrite, new Func<DomDocument, BindingValue>(GetXmlVersion), new Action<DomDocument, BindingValue>(SetXmlVersion));
        columns.fazh(StringTable.xmn(-74623690), ValueKind.ReadWrite, new Func<DomDocument, BindingValue>(GetStrictErrorChecking), new Action<DomDocument, BindingValue>(SetStrictErrorChecking));
        columns.fazh(StringTable.xmn(-74623652), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetDefaultView), null);
        columns.fazh(StringTable.xmn(-74623678), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetChildren), null);
        columns.fazh(StringTable.xmn(-74623619), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetFirstElementChild), null);
        columns.fazh(StringTable.xmn(-74623643), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetLastElementChild), null);
        columns.fazh(StringTable.xmn(-74623860), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetPreviousElementSibling), null);
        columns.fazh(StringTable.xmn(-74623831), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetNextElementSibling), null);
        columns.fazh(StringTable.xmn(-74623786), ValueKind.ReadOnly, new Func<DomDocument, BindingValue>(GetChildElementCount), null);
        // Each fazg call binds a key to an invoker that takes the document and its argument array;
        // all but two are Func delegates that return a BindingValue.
        columns.fazg(StringTable.xmn(-74623746), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod1));
        columns.fazg(StringTable.xmn(-74623774), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod2));
        columns.fazg(StringTable.xmn(-74623980), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod3));
        columns.fazg(StringTable.xmn(-74623951), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod4));
        columns.fazg(StringTable.xmn(-74623910), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod5));
        columns.fazg(StringTable.xmn(-74623922), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod6));
        columns.fazg(StringTable.xmn(-74623881), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod7));
        columns.fazg(StringTable.xmn(-74623083), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod8));
        columns.fazg(StringTable.xmn(-74623041), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod9));
        columns.fazg(StringTable.xmn(-74623065), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod10));
        columns.fazg(StringTable.xmn(-74624250), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod11));
        columns.fazg(StringTable.xmn(-74623037), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod12));
        columns.fazg(StringTable.xmn(-74622994), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod13));
        columns.fazg(StringTable.xmn(-74623221), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod14));
        columns.fazg(StringTable.xmn(-74623180), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod15));
        // InvokeMethod16 and InvokeMethod17 are bound as Action delegates, so these two members
        // give no return value.
        columns.fazg(StringTable.xmn(-74941626), new Action<DomDocument, BindingValue[]>(InvokeMethod16));
        columns.fazg(StringTable.xmn(-74623195), new Action<DomDocument, BindingValue[]>(InvokeMethod17));
        columns.fazg(StringTable.xmn(-74623145), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod18));
        columns.fazg(StringTable.xmn(-74623108), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod19));
        columns.fazg(StringTable.xmn(-74623129), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod20));
        columns.fazg(StringTable.xmn(-74623346), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod21));
        columns.fazg(StringTable.xmn(-74623311), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod22));
        columns.fazg(StringTable.xmn(-74623328), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod23));
        columns.fazg(StringTable.xmn(-74623274), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod24));
        columns.fazg(StringTable.xmn(-74623238), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod25));
        columns.fazg(StringTable.xmn(-74623251), new Func<DomDocument, BindingValue[], BindingValue>(InvokeMethod26));
    }

    /// <summary>
    /// A null OwnerDocument returns null before ValueConverter is reached. Any other node goes to
    /// cill with bybm() and the result of cilj() is returned. Later node getters repeat this
    /// pattern.
    /// </summary>
    private BindingValue GetOwnerDocument(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.OwnerDocument;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// Uses an as-cast, so an Implementation that is null and one that is not a DomNode2 both give
    /// null rather than an exception.
    /// </summary>
    private BindingValue GetImplementation(DomDocument document)
    {
        DomNode2 node;
        DomDocument source = document;
        DomNode2 implementation = source.Implementation as DomNode2;
        if (implementation == null)
        {
            return null;
        }

        node = implementation;
        return ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// Scalar getters make no null check, so a null DocumentURI reaches fazb unchanged; the same
    /// holds for the other fazb getters below.
    /// </summary>
    private BindingValue GetDocumentUri(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.DocumentURI);
        return value;
    }

    private BindingValue GetOrigin(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.Origin);
        return value;
    }

    private BindingValue GetBaseUri(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.BaseURI);
        return value;
    }

    private BindingValue GetNodeName(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.NodeName);
        return value;
    }

    private BindingValue GetNodeType(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.NodeType);
        return value;
    }

    private BindingValue GetCharacterSet(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.CharacterSet);
        return value;
    }

    private BindingValue GetCharset(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.Charset);
        return value;
    }

    private BindingValue GetInputEncoding(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.InputEncoding);
        return value;
    }

    private BindingValue GetContentType(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.ContentType);
        return value;
    }

    /// <summary>
    /// The delegate runs when the entry is read, so ReadyState reflects the document at that
    /// moment, not at registration.
    /// </summary>
    private BindingValue GetReadyState(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.ReadyState);
        return value;
    }

    /// <summary>
    /// Doctype is assigned to a DomNode2 without a cast, so only a null value takes the short path
    /// to null.
    /// </summary>
    private BindingValue GetDoctype(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.Doctype;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetDocumentElement(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.DocumentElement;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetXmlStandalone(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.XmlStandalone);
        return value;
    }

    /// <summary>
    /// Convert.ChangeType accepts any IConvertible payload from abdk(). A bool passes through, the
    /// string "true" becomes true and the int 0 becomes false. "yes" throws FormatException, and a
    /// null payload throws InvalidCastException because bool is a value type.
    /// </summary>
    private void SetXmlStandalone(DomDocument document, BindingValue value)
    {
        DomDocument target = document;
        BindingValue input = value;
        target.XmlStandalone = (bool)Convert.ChangeType(input.abdk(), typeof(bool));
    }

    private BindingValue GetXmlVersion(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.XmlVersion);
        return value;
    }

    /// <summary>
    /// Conversion to string uses the current culture: a null payload stays null, and the double 1.1
    /// becomes "1.1" or, in some cultures, "1,1". A payload that is not IConvertible throws
    /// InvalidCastException.
    /// </summary>
    private void SetXmlVersion(DomDocument document, BindingValue value)
    {
        DomDocument target = document;
        BindingValue input = value;
        target.XmlVersion = (string)Convert.ChangeType(input.abdk(), typeof(string));
    }

    private BindingValue GetStrictErrorChecking(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.StrictErrorChecking);
        return value;
    }

    /// <summary>
    /// Conversion finishes before the assignment, so a failed conversion leaves StrictErrorChecking
    /// unchanged.
    /// </summary>
    private void SetStrictErrorChecking(DomDocument document, BindingValue value)
    {
        DomDocument target = document;
        BindingValue input = value;
        target.StrictErrorChecking = (bool)Convert.ChangeType(input.abdk(), typeof(bool));
    }

    /// <summary>
    /// Like GetImplementation, the as-cast turns both a null DefaultView and a non-DomNode2 one
    /// into null.
    /// </summary>
    private BindingValue GetDefaultView(DomDocument document)
    {
        DomNode2 node;
        DomDocument source = document;
        DomNode2 view = source.DefaultView as DomNode2;
        if (view == null)
        {
            return null;
        }

        node = view;
        return ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// Children is wrapped as a single value through the cill/cilj path; it is not expanded element
    /// by element here.
    /// </summary>
    private BindingValue GetChildren(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.Children;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetFirstElementChild(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.FirstElementChild;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetLastElementChild(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.LastElementChild;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetPreviousElementSibling(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.PreviousElementSibling;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    private BindingValue GetNextElementSibling(DomDocument document)
    {
        DomDocument source = document;
        DomNode2 node = source.NextElementSibling;
        return node == null ? null : ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// The count goes through fazb like the other scalars and is read again on each call, not
    /// cached.
    /// </summary>
    private BindingValue GetChildElementCount(DomDocument document)
    {
        DomDocument source = document;
        BindingValue value = fazb(source.ChildElementCount);
        return value;
    }

    /// <summary>
    /// Reads arguments by position, so an args array with no entries throws
    /// IndexOutOfRangeException. The (string) cast lets null through but throws
    /// InvalidCastException for any non-string value, with no conversion attempted. A null result
    /// from apux is returned as null.
    /// </summary>
    private BindingValue InvokeMethod1(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apux(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Needs at least two entries in args; any entry after the second is ignored.
    /// </summary>
    private BindingValue InvokeMethod2(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        string second = (string)args[1].abcg();
        DomNode2 result = document.apuy(first, second);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Never reads args, so an array of any length, even an empty one, is accepted.
    /// </summary>
    private BindingValue InvokeMethod3(DomDocument document, BindingValue[] args)
    {
        DomNode2 result = document.apuz();
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod4(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apva(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod5(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvb(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod6(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvc(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Same two-string shape as InvokeMethod2: the first entry goes to apvd as its first argument
    /// and the second as its second.
    /// </summary>
    private BindingValue InvokeMethod7(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        string second = (string)args[1].abcg();
        DomNode2 result = document.apvd(first, second);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod8(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apve(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod9(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        string second = (string)args[1].abcg();
        DomNode2 result = document.apvf(first, second);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod10(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvg(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Four strings are read and forwarded to apvh in the same order, so args needs at least four
    /// entries.
    /// </summary>
    private BindingValue InvokeMethod11(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        string second = (string)args[1].abcg();
        string third = (string)args[2].abcg();
        string fourth = (string)args[3].abcg();
        DomNode2 result = document.apvh(first, second, third, fourth);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod12(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvi(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod13(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        string second = (string)args[1].abcg();
        DomNode2 result = document.apvj(first, second);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    private BindingValue InvokeMethod14(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvl(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Conversions are mixed. The first entry must already be an ElementIndex because it is cast
    /// directly. The second goes through Convert.ChangeType, so "false" and 0 both give false,
    /// while null throws.
    /// </summary>
    private BindingValue InvokeMethod15(DomDocument document, BindingValue[] args)
    {
        ElementIndex index = (ElementIndex)args[0].abcg();
        bool flag = (bool)Convert.ChangeType(args[1].abcg(), typeof(bool));
        DomNode2 result = document.apvq(index, flag);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Every entry in args is cast to string into an array of the same length. Three arguments give
    /// a three-element array, and an empty args passes an empty array to apvv. One non-string entry
    /// stops the call before apvv runs.
    /// </summary>
    private void InvokeMethod16(DomDocument document, BindingValue[] args)
    {
        string[] values = new string[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            values[i] = (string)args[i].abcg();
            continue;
        }

        document.apvv(values);
    }

    /// <summary>
    /// Built the same way as InvokeMethod16, but the array is passed to apvw.
    /// </summary>
    private void InvokeMethod17(DomDocument document, BindingValue[] args)
    {
        string[] values = new string[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            values[i] = (string)args[i].abcg();
            continue;
        }

        document.apvw(values);
    }

    /// <summary>
    /// The offset goes through Convert.ChangeType to long, so the int 5 and the string "5" both
    /// give 5L. The index and element entries are direct casts. The as-cast on apvm's result turns
    /// a non-DomNode2 result into null as well.
    /// </summary>
    private BindingValue InvokeMethod18(DomDocument document, BindingValue[] args)
    {
        ElementIndex index = (ElementIndex)args[0].abcg();
        long offset = (long)Convert.ChangeType(args[1].abcg(), typeof(long));
        IndexedElement element = (IndexedElement)args[2].abcg();
        var result = document.apvm(index, offset, element) as DomNode2;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// Same argument handling as InvokeMethod18, with the call going to apvn.
    /// </summary>
    private BindingValue InvokeMethod19(DomDocument document, BindingValue[] args)
    {
        ElementIndex index = (ElementIndex)args[0].abcg();
        long offset = (long)Convert.ChangeType(args[1].abcg(), typeof(long));
        IndexedElement element = (IndexedElement)args[2].abcg();
        var result = document.apvn(index, offset, element) as DomNode2;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// The second entry must already be a ParseOptions instance. The text is passed on as it is,
    /// with no trimming or checking here.
    /// </summary>
    private BindingValue InvokeMethod20(DomDocument document, BindingValue[] args)
    {
        DomNode2 node;
        string text = (string)args[0].abcg();
        ParseOptions options = (ParseOptions)args[1].abcg();
        var result = document.apvx(text, options) as DomNode2;
        if (result == null)
        {
            return null;
        }

        node = result;
        return ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// A single ElementIndex entry is cast directly, and apvy's result is as-cast, so a null result
    /// and a non-DomNode2 result both return null.
    /// </summary>
    private BindingValue InvokeMethod21(DomDocument document, BindingValue[] args)
    {
        DomNode2 node;
        ElementIndex index = (ElementIndex)args[0].abcg();
        var result = document.apvy(index) as DomNode2;
        if (result == null)
        {
            return null;
        }

        node = result;
        return ValueConverter.cill(node, bybm()).cilj();
    }

    /// <summary>
    /// Needs at least five entries in args, read in the order aacw takes them.
    /// </summary>
    private BindingValue InvokeMethod22(DomDocument document, BindingValue[] args)
    {
        string text = (string)args[0].abcg();
        ElementIndex index = (ElementIndex)args[1].abcg();
        ParseOptions options = (ParseOptions)args[2].abcg();
        // The fourth entry goes to int through Convert.ChangeType, which rounds the double 3.5 to
        // 4 and 2.5 to 2, and is then narrowed to ushort. In the default unchecked context 70000
        // wraps to 4464 and -1 to 65535 before becoming a ColumnIndex.
        ColumnIndex column = (ColumnIndex)(ushort)(int)Convert.ChangeType(args[3].abcg(), typeof(int));
        // The fifth entry is forwarded as a raw object with no cast or conversion, so null or a
        // value of any type reaches aacw unchanged.
        object extra = args[4].abcg();

        var result = document.aacw(text, index, options, column, extra) as DomNode2;
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// InvokeMethod23 through InvokeMethod26 share InvokeMethod1's single-string shape and differ
    /// only in the document method they call.
    /// </summary>
    private BindingValue InvokeMethod23(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvu(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// One string entry is needed, and a null result from apvp returns null.
    /// </summary>
    private BindingValue InvokeMethod24(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvp(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// One string entry is needed, and a null result from apvo returns null.
    /// </summary>
    private BindingValue InvokeMethod25(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvo(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }

    /// <summary>
    /// One string entry is needed, and a null result from apvk returns null.
    /// </summary>
    private BindingValue InvokeMethod26(DomDocument document, BindingValue[] args)
    {
        string first = (string)args[0].abcg();
        DomNode2 result = document.apvk(first);
        if (result == null)
        {
            return null;
        }

        return ValueConverter.cill(result, bybm()).cilj();
    }
}
