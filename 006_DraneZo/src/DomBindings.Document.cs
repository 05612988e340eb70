/*
 * Registers properties and functions of DomDocument with builders, with each member's name and
 * parameter names coming from StringDecoder2.GetString and each value type paired with a
 * MessageSchema entry. Every Bind method follows the same path. It reads a shared delegate field,
 * creates and stores the delegate when that field is null, and then hands the delegate to
 * WithAccessors, WithGetter or WithHandler. A cached delegate either reads a DomDocument member
 * inline or points at a method of Instance, and those methods forward to a single DomDocument
 * member with their arguments unchanged. Because the delegate fields are shared, later Bind calls
 * reuse the delegate built by the first call instead of creating a new one.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Builds a read-write string property. The getter is a lambda that reads
        /// DomDocument.XmlVersion directly, and the setter goes through Instance.SetXmlVersion.
        /// Both delegates are typed to string, which matches the StringColumn datum.
        /// </summary>
        internal void BindXmlVersion(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448539)).WithValueDatum(MessageSchema.StringColumn);
            // Copying the field into a local lets the null check and the registration use the same
            // value. On the first call the field is null, so the lambda is created and stored in
            // both the local and the field; on later calls the stored delegate is passed along as
            // it is.
            Func<DomDocument, string> obj = XmlVersionGetter;
            if (obj == null)
            {
                obj = XmlVersionGetter = document => document.XmlVersion;
            }
            Action<DomDocument, string> action = XmlVersionSetter;
            if (action == null)
            {
                action = XmlVersionSetter = Instance.SetXmlVersion;
            }
            // The generic arguments are the receiver first and the value type second, so the
            // getter and setter must agree on string or this call will not compile.
            property.WithAccessors<DomDocument, string>(obj, action);
        }

        /// <summary>
        /// Assigns the incoming string with no check, so whatever the bound setter receives is
        /// handed straight to DomDocument.XmlVersion.
        /// </summary>
        internal void SetXmlVersion(DomDocument document, string value)
        {
            document.XmlVersion = value;
        }

        /// <summary>
        /// Has the same read-write shape as BindXmlVersion but for a bool. MessageSchema.gxty is
        /// the datum paired with bool here and with the bool parameter in BindInsertBefore.
        /// </summary>
        internal void BindStrictErrorChecking(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448554)).WithValueDatum(MessageSchema.gxty);
            Func<DomDocument, bool> obj = StrictCheckingGetter;
            if (obj == null)
            {
                obj = StrictCheckingGetter = Instance.GetStrictErrorChecking;
            }
            Action<DomDocument, bool> action = StrictCheckingSetter;
            if (action == null)
            {
                action = StrictCheckingSetter = Instance.SetStrictErrorChecking;
            }
            property.WithAccessors<DomDocument, bool>(obj, action);
        }

        /// <summary>
        /// Returns the document's StrictErrorChecking value; the cached StrictCheckingGetter
        /// delegate points here.
        /// </summary>
        internal bool GetStrictErrorChecking(DomDocument document)
        {
            return document.StrictErrorChecking;
        }

        internal void SetStrictErrorChecking(DomDocument document, bool value)
        {
            document.StrictErrorChecking = value;
        }

        /// <summary>
        /// Read-only: only WithGetter is called, so this property gets no setter and no setter
        /// field is read.
        /// </summary>
        internal void BindDefaultView(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448716)).WithValueDatum(MessageSchema.YrnColumn);
            Func<DomDocument, IWindowHost2> obj = DefaultViewGetter;
            if (obj == null)
            {
                obj = DefaultViewGetter = Instance.GetDefaultView;
            }
            property.WithGetter<DomDocument, IWindowHost2>(obj);
        }

        internal IWindowHost2 GetDefaultView(DomDocument document)
        {
            return document.DefaultView;
        }

        /// <summary>
        /// Registers a read-only collection. SchemaSlot040 is the datum this file pairs with every
        /// HtmlCollection result, here and in FindChildren, FindChildrenNs and GetNodeList.
        /// </summary>
        internal void BindChildren(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448734)).WithValueDatum(MessageSchema.SchemaSlot040);
            Func<DomDocument, HtmlCollection> obj = ChildrenGetter;
            if (obj == null)
            {
                obj = ChildrenGetter = Instance.GetChildren;
            }
            property.WithGetter<DomDocument, HtmlCollection>(obj);
        }

        internal HtmlCollection GetChildren(DomDocument document)
        {
            return document.Children;
        }

        /// <summary>
        /// The getter is a lambda that reads FirstElementChild directly rather than a method of
        /// Instance. SchemaSlot028 is the datum used for each Element6 result in this file.
        /// </summary>
        internal void BindFirstElementChild(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448751)).WithValueDatum(MessageSchema.SchemaSlot028);
            Func<DomDocument, Element6> obj = FirstChildElementGetter;
            if (obj == null)
            {
                obj = FirstChildElementGetter = document => document.FirstElementChild;
            }
            property.WithGetter<DomDocument, Element6>(obj);
        }

        /// <summary>
        /// Same shape as BindFirstElementChild, except the delegate is cached in the field bqte and
        /// routed through Instance.GetLastElementChild.
        /// </summary>
        internal void BindLastElementChild(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448759)).WithValueDatum(MessageSchema.SchemaSlot028);
            Func<DomDocument, Element6> obj = bqte;
            if (obj == null)
            {
                obj = bqte = Instance.GetLastElementChild;
            }
            property.WithGetter<DomDocument, Element6>(obj);
        }

        internal Element6 GetLastElementChild(DomDocument document)
        {
            return document.LastElementChild;
        }

        /// <summary>
        /// Registers a read-only Element6 property whose delegate is
        /// Instance.GetPreviousElementSibling, which returns document.PreviousElementSibling.
        /// </summary>
        internal void BindPreviousElementSibling(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448668)).WithValueDatum(MessageSchema.SchemaSlot028);
            Func<DomDocument, Element6> obj = PreviousSiblingGetter;
            if (obj == null)
            {
                obj = PreviousSiblingGetter = Instance.GetPreviousElementSibling;
            }
            property.WithGetter<DomDocument, Element6>(obj);
        }

        internal Element6 GetPreviousElementSibling(DomDocument document)
        {
            return document.PreviousElementSibling;
        }

        /// <summary>
        /// Returns document.NextElementSibling as it is, with no null handling of its own.
        /// </summary>
        internal Element6 GetNextElementSibling(DomDocument document)
        {
            return document.NextElementSibling;
        }

        /// <summary>
        /// Registers a read-only property whose value is the document's IStyleSheetCollection,
        /// paired with SchemaSlot084.
        /// </summary>
        internal void BindStyleSheets(PropertyDefinition.Builder2 builder)
        {
            PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580448338)).WithValueDatum(MessageSchema.SchemaSlot084);
            Func<DomDocument, IStyleSheetCollection> obj = StyleSheetsGetter;
            if (obj == null)
            {
                obj = StyleSheetsGetter = Instance.GetStyleSheets;
            }
            property.WithGetter<DomDocument, IStyleSheetCollection>(obj);
        }

        internal IStyleSheetCollection GetStyleSheets(DomDocument document)
        {
            return document.StyleSheets;
        }

        /// <summary>
        /// Registers a function that takes one string and returns an Element6. Its single rule is
        /// the only argument after the document and maps to the tagName parameter of the handler.
        /// </summary>
        internal void BindGetElementById(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448380)).WithOption(MessageSchema.SchemaSlot028).AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false);
            Func<DomDocument, string, Element6> obj = ElementByIdGetter;
            if (obj == null)
            {
                obj = ElementByIdGetter = Instance.GetElementById;
            }
            function.WithHandler<DomDocument, string, Element6>(obj);
        }

        /// <summary>
        /// Calls document.CreateElement with the given string, so each call returns whatever
        /// CreateElement builds for that string rather than a stored element.
        /// </summary>
        internal Element6 GetElementById(DomDocument document, string tagName)
        {
            return document.CreateElement(tagName);
        }

        /// <summary>
        /// Rule order must match the delegate's parameter order. The first AddRule binds
        /// namespaceUri and the second binds qualifiedName, so swapping the rules would pass the
        /// two strings to CreateElementNS in reverse order. The first rule uses the same name key
        /// as the first rule of BindFindChildrenNs.
        /// </summary>
        internal void BindGetElementByTagNameNs(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448280)).WithOption(MessageSchema.SchemaSlot028).AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false);
            Func<DomDocument, string, string, Element6> obj = ElementByTagNameNsGetter;
            if (obj == null)
            {
                obj = ElementByTagNameNsGetter = Instance.GetElementByTagNameNs;
            }
            function.WithHandler<DomDocument, string, string, Element6>(obj);
        }

        internal Element6 GetElementByTagNameNs(DomDocument document, string namespaceUri, string qualifiedName)
        {
            return document.CreateElementNS(namespaceUri, qualifiedName);
        }

        /// <summary>
        /// Has no AddRule calls, so the registered function takes no arguments beyond the document.
        /// Its result is typed DocumentFragmentNode and paired with SchemaSlot017.
        /// </summary>
        internal void BindGetAttributes(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448479)).WithOption(MessageSchema.SchemaSlot017);
            Func<DomDocument, DocumentFragmentNode> obj = AttributesGetter;
            if (obj == null)
            {
                obj = AttributesGetter = Instance.GetAttributes;
            }
            function.WithHandler<DomDocument, DocumentFragmentNode>(obj);
        }

        /// <summary>
        /// Returns a new fragment from CreateDocumentFragment on every call.
        /// </summary>
        internal DocumentFragmentNode GetAttributes(DomDocument document)
        {
            return document.CreateDocumentFragment();
        }

        /// <summary>
        /// The single rule uses the same name key as the data rule in BindGetNamedItem and the
        /// second rule in BindGetNamedItemNs. The handler passes the string to CreateTextNode.
        /// </summary>
        internal void BindLookupAttribute(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448482)).WithOption(MessageSchema.SchemaSlot085).AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false);
            Func<DomDocument, string, TextNode5> obj = AttributeLookupGetter;
            if (obj == null)
            {
                obj = AttributeLookupGetter = Instance.LookupAttribute;
            }
            function.WithHandler<DomDocument, string, TextNode5>(obj);
        }

        internal TextNode5 LookupAttribute(DomDocument document, string data)
        {
            return document.CreateTextNode(data);
        }

        /// <summary>
        /// Passes the string unchanged to document.CreateComment and returns the resulting
        /// CommentNode2.
        /// </summary>
        internal CommentNode2 GetAttributeNodeByName(DomDocument document, string data)
        {
            return document.CreateComment(data);
        }

        /// <summary>
        /// Registers a one-string function whose handler wraps the string with CreateCDATASection;
        /// the return is paired with SchemaSlot006.
        /// </summary>
        internal void BindGetNamedItem(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448405)).WithOption(MessageSchema.SchemaSlot006).AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false);
            Func<DomDocument, string, CDataSectionNode> obj = NamedNodeGetter;
            if (obj == null)
            {
                obj = NamedNodeGetter = Instance.GetNamedItem;
            }
            function.WithHandler<DomDocument, string, CDataSectionNode>(obj);
        }

        internal CDataSectionNode GetNamedItem(DomDocument document, string data)
        {
            return document.CreateCDATASection(data);
        }

        /// <summary>
        /// Has two string rules in order: the first maps to target and the second to data in
        /// CreateProcessingInstruction. The delegate is cached in the field bqua.
        /// </summary>
        internal void BindGetNamedItemNs(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580448444)).WithOption(MessageSchema.SchemaSlot074).AddRule(StringDecoder2.GetString(1580434782), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580704294), MessageSchema.StringColumn, false);
            Func<DomDocument, string, string, ProcessingInstructionNode> obj = bqua;
            if (obj == null)
            {
                obj = bqua = Instance.GetNamedItemNs;
            }
            function.WithHandler<DomDocument, string, string, ProcessingInstructionNode>(obj);
        }

        internal ProcessingInstructionNode GetNamedItemNs(DomDocument document, string target, string data)
        {
            return document.CreateProcessingInstruction(target, data);
        }

        /// <summary>
        /// The one rule reuses the name key of BindGetElementById's rule. The handler, cached in
        /// bquc, passes that string to CreateAttribute and returns a DomAttribute paired with
        /// SchemaSlot002.
        /// </summary>
        internal void BindLookupNode(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434797)).WithOption(MessageSchema.SchemaSlot002).AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false);
            Func<DomDocument, string, DomAttribute> obj = bquc;
            if (obj == null)
            {
                obj = bquc = Instance.LookupNode;
            }
            function.WithHandler<DomDocument, string, DomAttribute>(obj);
        }

        internal DomAttribute LookupNode(DomDocument document, string name)
        {
            return document.CreateAttribute(name);
        }

        /// <summary>
        /// Forwards namespaceUri and qualifiedName in that order to CreateAttributeNS.
        /// </summary>
        internal DomAttribute LookupNodeNs(DomDocument document, string namespaceUri, string qualifiedName)
        {
            return document.CreateAttributeNS(namespaceUri, qualifiedName);
        }

        /// <summary>
        /// The handler is a lambda cached in bqug. It calls CreateEntityReference with the one
        /// string argument, and the result is paired with SchemaSlot030.
        /// </summary>
        internal void BindSelectNodes(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434691)).WithOption(MessageSchema.SchemaSlot030).AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false);
            Func<DomDocument, string, EntityReferenceNode> obj = bqug;
            if (obj == null)
            {
                obj = bqug = (document, name) => document.CreateEntityReference(name);
            }
            function.WithHandler<DomDocument, string, EntityReferenceNode>(obj);
        }

        /// <summary>
        /// Passes all four strings, in the same order, to CreateDocumentType.
        /// </summary>
        internal DocumentTypeNode EvaluateXPath(DomDocument document, string name, string publicId, string systemId, string internalSubset)
        {
            return document.CreateDocumentType(name, publicId, systemId, internalSubset);
        }

        /// <summary>
        /// Registers a one-string function, cached in bquk, that returns the HtmlCollection from
        /// GetElementsByTagName.
        /// </summary>
        internal void BindFindChildren(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434939)).WithOption(MessageSchema.SchemaSlot040).AddRule(StringDecoder2.GetString(1580434844), MessageSchema.StringColumn, false);
            Func<DomDocument, string, HtmlCollection> obj = bquk;
            if (obj == null)
            {
                obj = bquk = Instance.FindChildren;
            }
            function.WithHandler<DomDocument, string, HtmlCollection>(obj);
        }

        internal HtmlCollection FindChildren(DomDocument document, string tagName)
        {
            return document.GetElementsByTagName(tagName);
        }

        /// <summary>
        /// The first rule maps to namespaceUri and the second to localName. The second rule shares
        /// its name key with BindGetElementById and BindLookupNode.
        /// </summary>
        internal void BindFindChildrenNs(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434834)).WithOption(MessageSchema.SchemaSlot040).AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false);
            Func<DomDocument, string, string, HtmlCollection> obj = bqum;
            if (obj == null)
            {
                obj = bqum = Instance.FindChildrenNs;
            }
            function.WithHandler<DomDocument, string, string, HtmlCollection>(obj);
        }

        internal HtmlCollection FindChildrenNs(DomDocument document, string namespaceUri, string localName)
        {
            return document.GetElementsByTagNameNS(namespaceUri, localName);
        }

        /// <summary>
        /// The single string is passed to GetElementsByClassName as one value, with no splitting or
        /// trimming done here.
        /// </summary>
        internal void BindGetNodeList(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434865)).WithOption(MessageSchema.SchemaSlot040).AddRule(StringDecoder2.GetString(1580434516), MessageSchema.StringColumn, false);
            Func<DomDocument, string, HtmlCollection> obj = NodeListGetter;
            if (obj == null)
            {
                obj = NodeListGetter = Instance.GetNodeList;
            }
            function.WithHandler<DomDocument, string, HtmlCollection>(obj);
        }

        internal HtmlCollection GetNodeList(DomDocument document, string classNames)
        {
            return document.GetElementsByClassName(classNames);
        }

        /// <summary>
        /// Declares two rules: a Node4 with SchemaSlot067 and a bool with gxty. The lambda maps
        /// them, in that order, to the node and deep arguments of ImportNode. For example, a call
        /// with a node n and true runs document.ImportNode(n, true). The result is paired with
        /// SchemaSlot067, the same datum as the node parameter.
        /// </summary>
        internal void BindInsertBefore(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434535)).WithOption(MessageSchema.SchemaSlot067).AddRule(StringDecoder2.GetString(1580434550), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580434435), MessageSchema.gxty, false);
            Func<DomDocument, Node4, bool, Node4> obj = InsertBeforeInvoker;
            if (obj == null)
            {
                obj = InsertBeforeInvoker = (document, node, deep) => document.ImportNode(node, deep);
            }
            function.WithHandler<DomDocument, Node4, bool, Node4>(obj);
        }

        /// <summary>
        /// Forwards the node to document.AdoptNode and returns whatever node that call yields.
        /// </summary>
        internal Node4 CloneAttribute(DomDocument document, Node4 node)
        {
            return document.AdoptNode(node);
        }

        /// <summary>
        /// Hands the whole string array to document.Write without joining or copying it here.
        /// </summary>
        internal void RemoveAttributes(DomDocument document, string[] text)
        {
            document.Write(text);
        }

        /// <summary>
        /// Same as the method above, but the array goes to document.WriteLn.
        /// </summary>
        internal void AddAttributes(DomDocument document, string[] text)
        {
            document.WriteLn(text);
        }

        /// <summary>
        /// This registration and the next two use the same decoded function name and the same
        /// return datum, SchemaSlot069. They differ only in rule count: one rule here, a long added
        /// in the next, and an INodeFilter added in the third. Each handler takes exactly as many
        /// parameters after the document as its builder has rules.
        /// </summary>
        internal void BindCreateElement(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434626)).WithOption(MessageSchema.SchemaSlot069).AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false);
            Func<DomDocument, Node4, INodeIterator2> obj = bquy;
            if (obj == null)
            {
                obj = bquy = Instance.CreateElement;
            }
            function.WithHandler<DomDocument, Node4, INodeIterator2>(obj);
        }

        /// <summary>
        /// Passes only root to document.__nfed103be51a89deb76fbf3b7; the two overloads below also
        /// pass whatToShow and then filter.
        /// </summary>
        internal INodeIterator2 CreateElement(DomDocument document, Node4 root)
        {
            return document.__nfed103be51a89deb76fbf3b7(root);
        }

        internal void BindCreateElementNs(FunctionBinding.Builder2 builder)
        {
            // The second rule is a LongColumn bound to the long whatToShow parameter, which
            // matches the delegate's third generic argument.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434626)).WithOption(MessageSchema.SchemaSlot069).AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580434661), MessageSchema.LongColumn, false);
            Func<DomDocument, Node4, long, INodeIterator2> obj = CreateElementNsInvoker;
            if (obj == null)
            {
                obj = CreateElementNsInvoker = Instance.CreateElementNs;
            }
            function.WithHandler<DomDocument, Node4, long, INodeIterator2>(obj);
        }

        internal INodeIterator2 CreateElementNs(DomDocument document, Node4 root, long whatToShow)
        {
            return document.__nfed103be51a89deb76fbf3b7(root, whatToShow);
        }

        internal void BindCreateElementNsWithFlags(FunctionBinding.Builder2 builder)
        {
            // The third rule, paired with SchemaSlot068, is bound to the INodeFilter parameter.
            // The five generic arguments of WithHandler follow the same order as the rules.
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434626)).WithOption(MessageSchema.SchemaSlot069).AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580434661), MessageSchema.LongColumn, false).AddRule(StringDecoder2.GetString(1580726249), MessageSchema.SchemaSlot068, false);
            Func<DomDocument, Node4, long, INodeFilter, INodeIterator2> obj = CreateElementNsWithFlagsInvoker;
            if (obj == null)
            {
                obj = CreateElementNsWithFlagsInvoker = Instance.CreateElementNsWithFlags;
            }
            function.WithHandler<DomDocument, Node4, long, INodeFilter, INodeIterator2>(obj);
        }

        internal INodeIterator2 CreateElementNsWithFlags(DomDocument document, Node4 root, long whatToShow, INodeFilter filter)
        {
            return document.__nfed103be51a89deb76fbf3b7(root, whatToShow, filter);
        }

        /// <summary>
        /// The registered handler is a lambda that takes only root and whatToShow and calls the
        /// two-argument CreateTreeWalker. The four-parameter CreateIterator method below, which
        /// also takes a filter, is not what this registration calls.
        /// </summary>
        internal void BindCreateIterator(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434676)).WithOption(MessageSchema.SchemaSlot086).AddRule(StringDecoder2.GetString(1580665988), MessageSchema.SchemaSlot067, false).AddRule(StringDecoder2.GetString(1580434661), MessageSchema.LongColumn, false);
            Func<DomDocument, Node4, long, ITreeWalker> obj = CreateIteratorInvoker;
            if (obj == null)
            {
                obj = CreateIteratorInvoker = (document, root, whatToShow) => document.CreateTreeWalker(root, whatToShow);
            }
            function.WithHandler<DomDocument, Node4, long, ITreeWalker>(obj);
        }

        /// <summary>
        /// Forwards root, whatToShow and filter to the three-argument CreateTreeWalker.
        /// </summary>
        internal ITreeWalker CreateIterator(DomDocument document, Node4 root, long whatToShow, INodeFilter filter)
        {
            return document.CreateTreeWalker(root, whatToShow, filter);
        }

        /// <summary>
        /// Declares two rules: a string expression with StringColumn, then an INamespaceResolver
        /// with SchemaSlot104. The EvaluatorResult return is paired with SchemaSlot102.
        /// </summary>
        internal void BindCreateEvaluator(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580434589)).WithOption(MessageSchema.SchemaSlot102).AddRule(StringDecoder2.GetString(1580434602), MessageSchema.StringColumn, false).AddRule(StringDecoder2.GetString(1580434613), MessageSchema.SchemaSlot104, false);
            Func<DomDocument, string, INamespaceResolver, EvaluatorResult> obj = CreateEvaluatorInvoker;
            if (obj == null)
            {
                obj = CreateEvaluatorInvoker = Instance.CreateEvaluator;
            }
            function.WithHandler<DomDocument, string, INamespaceResolver, EvaluatorResult>(obj);
        }

        /// <summary>
        /// Passes the expression and resolver to CreateExpression unchanged.
        /// </summary>
        internal EvaluatorResult CreateEvaluator(DomDocument document, string expression, INamespaceResolver resolver)
        {
            return document.CreateExpression(expression, resolver);
        }

        /// <summary>
        /// Forwards the node to CreateNsResolver and returns the resulting INamespaceResolver.
        /// </summary>
        internal INamespaceResolver CreateAttributeNode(DomDocument document, Node4 node)
        {
            return document.CreateNsResolver(node);
        }

        /// <summary>
        /// Passes all five arguments, in the same order, to document.Evaluate; the object result
        /// argument is handed through untouched.
        /// </summary>
        internal IXPathResult InvokeMethod(DomDocument document, string expression, Node4 contextNode, INamespaceResolver resolver, ArgumentsInfo type, object result)
        {
            return document.Evaluate(expression, contextNode, resolver, type, result);
        }

        /// <summary>
        /// Forwards eventType to document.CreateEvent and returns the new DomEvent.
        /// </summary>
        internal DomEvent GetFeatureNode(DomDocument document, string eventType)
        {
            return document.CreateEvent(eventType);
        }

        /// <summary>
        /// Registers a one-string function whose Element6 result is paired with SchemaSlot028, like
        /// the other members in this file that return an element.
        /// </summary>
        internal void BindGetElementByAlias(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 function = builder.WithName(StringDecoder2.GetString(1580435404)).WithOption(MessageSchema.SchemaSlot028).AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false);
            Func<DomDocument, string, Element6> obj = ElementByAliasGetter;
            if (obj == null)
            {
                obj = ElementByAliasGetter = Instance.GetElementByAlias;
            }
            function.WithHandler<DomDocument, string, Element6>(obj);
        }

        /// <summary>
        /// The selectors string goes unchanged to QuerySelector2, and its Element6 result is
        /// returned as it is.
        /// </summary>
        internal Element6 GetElementByAlias(DomDocument document, string selectors)
        {
            return document.QuerySelector2(selectors);
        }
    }
}
