/// <summary>
/// Exposes a document object to scripts as a set of named properties and methods, with each name
/// looked up from the resource table by numeric key. RegisterBindings pairs every name with a
/// private handler. Property getters read one member of the document. Method handlers unpack
/// positional script arguments, call the matching document method, and wrap what it returns. Scalar
/// results go through ConvertToValue, while object results are checked for null and otherwise
/// wrapped through CollectionWrapperFactory with the current script context; no handler keeps state
/// between calls.
/// </summary>
internal sealed class XmlDocumentBinder : StylePropertyGroupBase<DomDocument> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBindingName() {
        return ResourceStrings.GetString(990684288);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetBindingDescription() {
        return ResourceStrings.GetString(990599669);
    }
    /// <summary>
    /// Properties are registered first, then methods. Read-only entries pass a null setter, so only
    /// the three read-write entries below accept assignment from scripts. The node name and node
    /// type keys are the same two keys the node binder uses, so both expose those values under
    /// identical names.
    /// </summary>
    protected override void RegisterBindings(PropertyCollectionBase<DomDocument>.PropertyRegistrar registrar) {
        registrar.RegisterProperty(ResourceStrings.GetString(990684407), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetOwnerDocument), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684387), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetImplementation), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684376), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetDocumentUri), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684362), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetOrigin), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683967), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetBaseUri), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990599227), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetNodeName), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990599274), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetNodeType), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683949), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetCharacterSet), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990439713), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetCharset), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683928), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetInputEncoding), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684020), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetContentType), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684006), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetReadyState), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683991), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetDoctype), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683973), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetDocumentElement), null);
        // Each read-write entry pairs a getter with a setter that coerces the assigned script
        // value, so reads and writes go through the same document property.
        registrar.RegisterProperty(ResourceStrings.GetString(990684083), ValueKind.ReadWrite, new PropertyGetter<DomDocument, CssValue>(GetXmlStandalone), new PropertySetter<DomDocument, CssValue>(SetXmlStandalone));
        registrar.RegisterProperty(ResourceStrings.GetString(990684079), ValueKind.ReadWrite, new PropertyGetter<DomDocument, CssValue>(GetXmlVersion), new PropertySetter<DomDocument, CssValue>(SetXmlVersion));
        registrar.RegisterProperty(ResourceStrings.GetString(990684056), ValueKind.ReadWrite, new PropertyGetter<DomDocument, CssValue>(GetStrictErrorChecking), new PropertySetter<DomDocument, CssValue>(SetStrictErrorChecking));
        registrar.RegisterProperty(ResourceStrings.GetString(990684146), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetDefaultView), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684140), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetChildren), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684115), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetFirstElementChild), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990684107), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetLastElementChild), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683682), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetPreviousElementSibling), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683655), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetNextElementSibling), null);
        registrar.RegisterProperty(ResourceStrings.GetString(990683768), ValueKind.ReadOnly, new PropertyGetter<DomDocument, CssValue>(GetChildElementCount), null);
        // Methods that produce a result use a delegate that takes the document and the positional
        // argument array and returns a script value. No handler checks the array length. Too few
        // arguments throw IndexOutOfRangeException at the array access, and extra arguments are
        // ignored.
        registrar.RegisterMethod(ResourceStrings.GetString(990683728), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateElement));
        registrar.RegisterMethod(ResourceStrings.GetString(990683724), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateElementNS));
        registrar.RegisterMethod(ResourceStrings.GetString(990683834), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateDocumentFragment));
        registrar.RegisterMethod(ResourceStrings.GetString(990683807), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateTextNode));
        registrar.RegisterMethod(ResourceStrings.GetString(990683892), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateComment));
        registrar.RegisterMethod(ResourceStrings.GetString(990683872), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateCDATASection));
        registrar.RegisterMethod(ResourceStrings.GetString(990683865), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateProcessingInstruction));
        registrar.RegisterMethod(ResourceStrings.GetString(990683451), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateAttribute));
        registrar.RegisterMethod(ResourceStrings.GetString(990683409), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateAttributeNS));
        registrar.RegisterMethod(ResourceStrings.GetString(990683401), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateEntityReference));
        registrar.RegisterMethod(ResourceStrings.GetString(990684584), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateDocumentType));
        registrar.RegisterMethod(ResourceStrings.GetString(990683501), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallGetElementsByTagName));
        registrar.RegisterMethod(ResourceStrings.GetString(990683456), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallGetElementsByTagNameNS));
        registrar.RegisterMethod(ResourceStrings.GetString(990683557), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallGetElementById));
        registrar.RegisterMethod(ResourceStrings.GetString(990683546), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallImportNode));
        // Write and its line variant are registered as setters over the argument array because
        // they hand nothing back to the script.
        registrar.RegisterMethod(ResourceStrings.GetString(990481896), new PropertySetter<DomDocument, CssValue[]>(CallWrite));
        registrar.RegisterMethod(ResourceStrings.GetString(990683531), new PropertySetter<DomDocument, CssValue[]>(CallWriteLn));
        registrar.RegisterMethod(ResourceStrings.GetString(990683641), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateNodeIterator));
        registrar.RegisterMethod(ResourceStrings.GetString(990683602), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateTreeWalker));
        registrar.RegisterMethod(ResourceStrings.GetString(990683593), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateExpression));
        registrar.RegisterMethod(ResourceStrings.GetString(990683168), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateNSResolver));
        registrar.RegisterMethod(ResourceStrings.GetString(990683167), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallEvaluate));
        registrar.RegisterMethod(ResourceStrings.GetString(990683150), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallCreateEvent));
        registrar.RegisterMethod(ResourceStrings.GetString(990683256), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallQuerySelector));
        registrar.RegisterMethod(ResourceStrings.GetString(990683220), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallQuerySelectorAll));
        registrar.RegisterMethod(ResourceStrings.GetString(990683203), new MethodDelegate<DomDocument, CssValue[], CssValue>(CallGetElementsByClassName));
    }
    /// <summary>
    /// Every object-valued getter has one shape. It reads the member and returns null when the
    /// member is absent, so the script sees null. Otherwise it wraps the member through the factory
    /// with the current script context, so the factory is never called with null.
    /// </summary>
    private CssValue GetOwnerDocument(DomDocument document) {
        FormInfo result = document.OwnerDocument;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetImplementation(DomDocument document) {
        // Implementation is taken with as rather than assigned directly, so a value that is not a
        // FormInfo also comes back as null instead of throwing.
        FormInfo result = document.Implementation as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    /// <summary>
    /// Scalar getters apply no null check; the raw member value goes straight to ConvertToValue.
    /// </summary>
    private CssValue GetDocumentUri(DomDocument document) {
        return ConvertToValue(document.DocumentURI);
    }
    private CssValue GetOrigin(DomDocument document) {
        return ConvertToValue(document.Origin);
    }
    private CssValue GetBaseUri(DomDocument document) {
        return ConvertToValue(document.BaseURI);
    }
    private CssValue GetNodeName(DomDocument document) {
        return ConvertToValue(document.NodeName);
    }
    private CssValue GetNodeType(DomDocument document) {
        return ConvertToValue(document.NodeType);
    }
    private CssValue GetCharacterSet(DomDocument document) {
        return ConvertToValue(document.CharacterSet);
    }
    private CssValue GetCharset(DomDocument document) {
        return ConvertToValue(document.Charset);
    }
    private CssValue GetInputEncoding(DomDocument document) {
        return ConvertToValue(document.InputEncoding);
    }
    private CssValue GetContentType(DomDocument document) {
        return ConvertToValue(document.ContentType);
    }
    private CssValue GetReadyState(DomDocument document) {
        return ConvertToValue(document.ReadyState);
    }
    private CssValue GetDoctype(DomDocument document) {
        FormInfo result = document.Doctype;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetDocumentElement(DomDocument document) {
        FormInfo result = document.DocumentElement;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetXmlStandalone(DomDocument document) {
        return ConvertToValue(document.XmlStandalone);
    }
    /// <summary>
    /// The assigned value is unwrapped with GetPrimitiveValue and coerced by Convert.ChangeType.
    /// The string "true" or the number 1 gives true, and 0 gives false. A null primitive throws
    /// InvalidCastException because bool is a value type, and the property is then left unchanged.
    /// </summary>
    private void SetXmlStandalone(DomDocument document, CssValue value) {
        document.XmlStandalone = (bool)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(bool));
    }
    private CssValue GetXmlVersion(DomDocument document) {
        return ConvertToValue(document.XmlVersion);
    }
    /// <summary>
    /// Coercion to string goes through Convert.ChangeType, so a numeric version such as 1.1 becomes
    /// text formatted with the current culture. A null primitive stays null because string is a
    /// reference type.
    /// </summary>
    private void SetXmlVersion(DomDocument document, CssValue value) {
        document.XmlVersion = (string)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
    }
    private CssValue GetStrictErrorChecking(DomDocument document) {
        return ConvertToValue(document.StrictErrorChecking);
    }
    /// <summary>
    /// Uses the same coercion as the standalone setter. A non-boolean string such as "yes" makes
    /// ChangeType throw FormatException before the assignment, so the flag keeps its old value.
    /// </summary>
    private void SetStrictErrorChecking(DomDocument document, CssValue value) {
        document.StrictErrorChecking = (bool)System.Convert.ChangeType(value.GetPrimitiveValue(), typeof(bool));
    }
    private CssValue GetDefaultView(DomDocument document) {
        // As with Implementation, a view that is not a FormInfo yields null.
        FormInfo result = document.DefaultView as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    /// <summary>
    /// Children and the element-navigation getters below return wrapped objects, while the child
    /// element count is converted as a plain value.
    /// </summary>
    private CssValue GetChildren(DomDocument document) {
        FormInfo result = document.Children;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetFirstElementChild(DomDocument document) {
        FormInfo result = document.FirstElementChild;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetLastElementChild(DomDocument document) {
        FormInfo result = document.LastElementChild;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetPreviousElementSibling(DomDocument document) {
        FormInfo result = document.PreviousElementSibling;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetNextElementSibling(DomDocument document) {
        FormInfo result = document.NextElementSibling;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue GetChildElementCount(DomDocument document) {
        return ConvertToValue(document.ChildElementCount);
    }
    private CssValue CallCreateElement(DomDocument document, CssValue[] args) {
        // Every string argument is unpacked with a direct cast. An underlying object that is not a
        // string throws InvalidCastException, while an underlying null passes through to the
        // document method as a null string.
        string tagName = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateElement(tagName);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateElementNS(DomDocument document, CssValue[] args) {
        // The namespace URI is read from position 0 and the qualified name from position 1,
        // matching the order of the document method's parameters.
        string namespaceUri = (string)args[0].GetUnderlyingObject();
        string qualifiedName = (string)args[1].GetUnderlyingObject();
        FormInfo result = document.CreateElementNS(namespaceUri, qualifiedName);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateDocumentFragment(DomDocument document, CssValue[] args) {
        FormInfo result = document.CreateDocumentFragment();
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateTextNode(DomDocument document, CssValue[] args) {
        string data = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateTextNode(data);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateComment(DomDocument document, CssValue[] args) {
        string data = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateComment(data);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateCDATASection(DomDocument document, CssValue[] args) {
        string data = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateCDATASection(data);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateProcessingInstruction(DomDocument document, CssValue[] args) {
        // The target is read from position 0 and the data from position 1; a script that swaps
        // them swaps them here too.
        string target = (string)args[0].GetUnderlyingObject();
        string data = (string)args[1].GetUnderlyingObject();
        FormInfo result = document.CreateProcessingInstruction(target, data);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateAttribute(DomDocument document, CssValue[] args) {
        string name = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateAttribute(name);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateAttributeNS(DomDocument document, CssValue[] args) {
        string namespaceUri = (string)args[0].GetUnderlyingObject();
        string qualifiedName = (string)args[1].GetUnderlyingObject();
        FormInfo result = document.CreateAttributeNS(namespaceUri, qualifiedName);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateEntityReference(DomDocument document, CssValue[] args) {
        string name = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateEntityReference(name);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateDocumentType(DomDocument document, CssValue[] args) {
        FormInfo result;
        // All four arguments are required and go to CreateDocumentType in the order the script
        // supplies them.
        string first = (string)args[0].GetUnderlyingObject();
        string second = (string)args[1].GetUnderlyingObject();
        string third = (string)args[2].GetUnderlyingObject();
        string fourth = (string)args[3].GetUnderlyingObject();
        result = document.CreateDocumentType(first, second, third, fourth);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    /// <summary>
    /// Lookup handlers wrap whatever the document returns in the same way. A null result, such as
    /// no match from GetElementById, reaches the script as null.
    /// </summary>
    private CssValue CallGetElementsByTagName(DomDocument document, CssValue[] args) {
        string tagName = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.GetElementsByTagName(tagName);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallGetElementsByTagNameNS(DomDocument document, CssValue[] args) {
        string namespaceUri = (string)args[0].GetUnderlyingObject();
        string localName = (string)args[1].GetUnderlyingObject();
        FormInfo result = document.GetElementsByTagNameNS(namespaceUri, localName);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallGetElementById(DomDocument document, CssValue[] args) {
        string id = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.GetElementById(id);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallImportNode(DomDocument document, CssValue[] args) {
        // The node argument must unwrap to a DomNode3; any other object throws
        // InvalidCastException before the import starts.
        DomNode3 node = (DomNode3)args[0].GetUnderlyingObject();
        // The deep flag is coerced rather than cast, so a script may pass a number. For example, 0
        // gives false, and 1 or any other non-zero value gives true.
        bool deep = (bool)System.Convert.ChangeType(args[1].GetUnderlyingObject(), typeof(bool));
        FormInfo result = document.ImportNode(node, deep);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private void CallWrite(DomDocument document, CssValue[] args) {
        // Each argument is unwrapped and cast to string in order, so write(a, b) passes a
        // two-element array with a first. A call with no arguments passes an empty array. A
        // non-string argument throws InvalidCastException before Write runs, so nothing is
        // written.
        string[] texts = new string[args.Length];
        for (int index = 0; index < args.Length; index++) {
            texts[index] = (string)args[index].GetUnderlyingObject();
        }
        document.Write(texts);
    }
    private void CallWriteLn(DomDocument document, CssValue[] args) {
        // Builds the array exactly as CallWrite does; only the document method called differs.
        string[] texts = new string[args.Length];
        for (int index = 0; index < args.Length; index++) {
            texts[index] = (string)args[index].GetUnderlyingObject();
        }
        document.WriteLn(texts);
    }
    private CssValue CallCreateNodeIterator(DomDocument document, CssValue[] args) {
        DomNode3 root = (DomNode3)args[0].GetUnderlyingObject();
        // The show mask is coerced to long by Convert.ChangeType. A fractional script number is
        // rounded to the nearest integer with ties going to even, so 2.5 gives 2 and 3.5 gives 4.
        long whatToShow = (long)System.Convert.ChangeType(args[1].GetUnderlyingObject(), typeof(long));
        // The filter is cast directly. A null filter passes through as null, while an object of
        // any other type throws InvalidCastException.
        NodeFilter filter = (NodeFilter)args[2].GetUnderlyingObject();
        // The iterator is taken with as, so a returned object that is not a FormInfo reaches the
        // script as null.
        FormInfo result = document.CreateNodeIterator(root, whatToShow, filter) as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateTreeWalker(DomDocument document, CssValue[] args) {
        // Root, mask and filter are unpacked exactly as in CallCreateNodeIterator, with the same
        // rounding of the mask.
        DomNode3 root = (DomNode3)args[0].GetUnderlyingObject();
        long whatToShow = (long)System.Convert.ChangeType(args[1].GetUnderlyingObject(), typeof(long));
        NodeFilter filter = (NodeFilter)args[2].GetUnderlyingObject();
        FormInfo result = document.CreateTreeWalker(root, whatToShow, filter) as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateExpression(DomDocument document, CssValue[] args) {
        string expression = (string)args[0].GetUnderlyingObject();
        // The resolver argument is cast directly to XPathNamespaceResolver. A null resolver passes
        // through unchanged, and any other object throws.
        XPathNamespaceResolver resolver = (XPathNamespaceResolver)args[1].GetUnderlyingObject();
        FormInfo result = document.CreateExpression(expression, resolver) as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateNSResolver(DomDocument document, CssValue[] args) {
        // The node argument goes through the same direct DomNode3 cast as in import, and the
        // resolver is returned only when it is a FormInfo.
        DomNode3 node = (DomNode3)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateNSResolver(node) as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallEvaluate(DomDocument document, CssValue[] args) {
        FormInfo result;
        string expression = (string)args[0].GetUnderlyingObject();
        DomNode3 contextNode = (DomNode3)args[1].GetUnderlyingObject();
        XPathNamespaceResolver resolver = (XPathNamespaceResolver)args[2].GetUnderlyingObject();
        // The result kind is converted to int, narrowed to ushort, then cast to the enum. A
        // fractional number is rounded first, so 2.5 becomes 2. In the default unchecked context
        // the narrowing wraps, so 65537 becomes 1 and -1 becomes 65535.
        XPathResultKind resultKind = (XPathResultKind)(ushort)(int)System.Convert.ChangeType(args[3].GetUnderlyingObject(), typeof(int));
        // The previous-result argument is passed on as the raw underlying object with no cast. Any
        // value, including null, is accepted here and left for Evaluate to interpret.
        object previousResult = args[4].GetUnderlyingObject();
        // The evaluation result is taken with as, so a value that is not a FormInfo reaches the
        // script as null.
        result = document.Evaluate(expression, contextNode, resolver, resultKind, previousResult) as FormInfo;
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallCreateEvent(DomDocument document, CssValue[] args) {
        // Event creation has the same shape as the node factories: a string in and a wrapped
        // object or null out.
        string eventType = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.CreateEvent(eventType);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallQuerySelector(DomDocument document, CssValue[] args) {
        // The selector string is forwarded without parsing here; a null result from QuerySelector
        // reaches the script as null.
        string selectors = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.QuerySelector(selectors);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallQuerySelectorAll(DomDocument document, CssValue[] args) {
        // Unpacks its argument as QuerySelector does. The returned collection is wrapped whatever
        // it holds, so only a null reference becomes null.
        string selectors = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.QuerySelectorAll(selectors);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
    private CssValue CallGetElementsByClassName(DomDocument document, CssValue[] args) {
        // The class names arrive as one string and are passed on whole; any splitting into
        // separate names is left to the document.
        string classNames = (string)args[0].GetUnderlyingObject();
        FormInfo result = document.GetElementsByClassName(classNames);
        if (result == null) {
            return null;
        }
        return CollectionWrapperFactory.Create(result, GetScriptContext()).AsValue();
    }
}
