internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Pass-through accessors like this one return the element's own member as is, with no
        /// conversion or null handling, so the caller receives exactly what Element6 reports.
        /// </summary>
        internal AttributeNodeMap GetAttributes(Element6 a) => (a . Attributes);

        internal string GetInnerHtml(Element6 a) => (a . InnerHTML);

        /// <summary>
        /// Assigns straight to the element's InnerHTML. Whatever the element does on assignment,
        /// such as parsing or replacing children, happens inside that setter.
        /// </summary>
        internal void SetInnerHtml(Element6 a, string b) => (a) . InnerHTML = (b);

        /// <summary>
        /// Registers a readable and writable string property, because WithAccessors takes both a
        /// getter and a setter. The navigation bindings below use WithGetter and so expose
        /// read-only properties. Each delegate is created on the first call and kept in its field,
        /// so binding again reuses the same instances instead of making new delegates from the
        /// method groups.
        /// </summary>
        internal void BindOuterHtml(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436908)) . WithValueDatum(MessageSchema.StringColumn) . WithAccessors <Element6, string> (OuterHtmlGetter ?? (OuterHtmlGetter = GetOuterHtml), OuterHtmlSetter ?? (OuterHtmlSetter = SetOuterHtml));
        }

        /// <summary>
        /// Paired with SetOuterHtml in BindOuterHtml. Both must keep the Element6 and string
        /// signature that WithAccessors&lt;Element6, string&gt; expects.
        /// </summary>
        internal string GetOuterHtml(Element6 a) => (a . OuterHTML);

        internal void SetOuterHtml(Element6 a, string b) => (a) . OuterHTML = (b);

        internal HtmlCollection GetChildren(Element6 a) => (a . Children);

        /// <summary>
        /// MessageSchema.SchemaSlot028 is the datum used by every binding here whose handler
        /// returns an Element6, so the child and sibling properties and the selector lookups share
        /// one result description.
        /// </summary>
        internal void BindFirstElementChild3(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448751)) . WithValueDatum(MessageSchema.SchemaSlot028) . WithGetter <Element6, Element6> (FirstElementChildGetter ?? (FirstElementChildGetter = GetFirstElementChild));
        }

        internal Element6 GetFirstElementChild(Element6 a) => (a . FirstElementChild);

        /// <summary>
        /// Unlike its neighbours, this binding caches a lambda that reads LastElementChild rather
        /// than a named method, so there is no separate getter method to call directly.
        /// </summary>
        internal void BindLastElementChild2(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448759)) . WithValueDatum(MessageSchema.SchemaSlot028) . WithGetter <Element6, Element6> (LastElementChildGetter ?? (LastElementChildGetter = (e) => (e) . LastElementChild));
        }

        internal void BindPreviousElementSibling3(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448668)) . WithValueDatum(MessageSchema.SchemaSlot028) . WithGetter <Element6, Element6> (PreviousElementSiblingGetter ?? (PreviousElementSiblingGetter = GetPreviousElementSibling));
        }

        internal Element6 GetPreviousElementSibling(Element6 a) => (a . PreviousElementSibling);

        internal void BindNextElementSibling2(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448675)) . WithValueDatum(MessageSchema.SchemaSlot028) . WithGetter <Element6, Element6> (NextElementSiblingGetter ?? (NextElementSiblingGetter = GetNextElementSibling));
        }

        internal Element6 GetNextElementSibling(Element6 a) => (a . NextElementSibling);

        /// <summary>
        /// The handler returns an int, so the datum is MessageSchema.IntColumn. The count comes
        /// from the element's ChildElementCount through a cached lambda.
        /// </summary>
        internal void BindChildElementCount(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448330)) . WithValueDatum(MessageSchema.IntColumn) . WithGetter <Element6, int> (ChildElementCountGetter ?? (ChildElementCountGetter = (e) => (e) . ChildElementCount));
        }

        /// <summary>
        /// Function bindings work differently from the property bindings above. WithOption
        /// describes the return value, and the last type argument of WithHandler is the returned
        /// type, here string[].
        /// </summary>
        internal void BindClassList(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436559)) . WithOption(MessageSchema.StringArrayColumn) . WithHandler <Element6, string[]> (ClassListGetter ?? (ClassListGetter = GetClassList2));
        }

        /// <summary>
        /// The array comes from the element's GetAttributeNames, not from any class attribute.
        /// </summary>
        internal string[] GetClassList2(Element6 a) => (a . GetAttributeNames());

        /// <summary>
        /// The return datum MessageSchema.gxty is used by every binding in this file whose handler
        /// returns bool.
        /// </summary>
        internal void BindIsEnabled(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436567)) . WithOption(MessageSchema.gxty) . WithHandler <Element6, bool> (IsEnabledGetter ?? (IsEnabledGetter = IsEnabled));
        }

        /// <summary>
        /// Reports the element's HasAttributes result. No attribute name is involved, which is why
        /// BindIsEnabled declares no rules.
        /// </summary>
        internal bool IsEnabled(Element6 a) => (a . HasAttributes());

        /// <summary>
        /// Each AddRule declares one string argument of the exposed function. The handler's type
        /// arguments list the receiver, then the arguments in AddRule order, then the return type.
        /// So &lt;Element6, string, string&gt; means one argument and a string result. Rule names
        /// are decoded by StringDecoder2 each time the binding runs.
        /// </summary>
        internal void BindAttributeValue(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436579)) . WithOption(MessageSchema.StringColumn) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string> (AttributeValueGetter ?? (AttributeValueGetter = GetAttributeValue));
        }

        internal string GetAttributeValue(Element6 a, string b) => (a . GetAttribute(b));

        /// <summary>
        /// The two rules reach GetAttributeNS as b and c in the order they are added. The same pair
        /// of rule ids appears in every namespaced binding below.
        /// </summary>
        internal void BindAttributeValueNs(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436492)) . WithOption(MessageSchema.StringColumn) . AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string, string> (AttributeValueNsGetter ?? (AttributeValueNsGetter = (g, b, c) => (g) . GetAttributeNS(b, c)));
        }

        /// <summary>
        /// There is no WithOption because the handler returns nothing. The two rules map in order
        /// to the b and c parameters of SetAttribute.
        /// </summary>
        internal void BindAttributeSetter(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436507)) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580704460), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string> (AttributeSetter ?? (AttributeSetter = SetAttribute));
        }

        internal void SetAttribute(Element6 a, string b, string c) => (a) . SetAttribute(b, c);

        internal void BindAttributeNsSetter(FunctionBinding.Builder2 a)
        {
            // Three rules. The first reuses the leading id of the namespaced pair, and the next
            // two reuse the ids of BindAttributeSetter. They reach SetAttributeNS as b, c and d in
            // that order, so reordering the AddRule calls would shift which argument lands where.
            a . WithName(StringDecoder2.GetString(1580436516)) . AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580704460), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string, string> (AttributeNsSetter ?? (AttributeNsSetter = (h, b, c, d) => {
                                                                                                                                                                                                                                    h.SetAttributeNS (b, c, d);
                                                                                                                                                                                                                                }));
        }

        /// <summary>
        /// One rule and a void handler. The cached lambda calls RemoveAttribute with that single
        /// argument.
        /// </summary>
        internal void BindAttributeRemover(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436531)) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . WithHandler <Element6, string> (AttributeRemover ?? (AttributeRemover = (f, b) => {
                                                                                                       f.RemoveAttribute (b);
                                                                                                   }));
        }

        /// <summary>
        /// The cached lambda calls RemoveAttributeNS with the two arguments, in the same rule order
        /// as BindAttributeValueNs, and returns nothing.
        /// </summary>
        internal void BindPrefixedAttributeSetter(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436697)) . AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string> (PrefixedAttributeSetter ?? (PrefixedAttributeSetter = (g, b, c) => {
                                                                                                                                                         g.RemoveAttributeNS(b, c);
                                                                                                                                                     }));
        }

        internal void BindHasAttributeTester(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436705)) . WithOption(MessageSchema.gxty) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . WithHandler <Element6, string, bool> (HasAttributeTester ?? (HasAttributeTester = HasAttribute));
        }

        /// <summary>
        /// Forwards the single rule argument to the element's HasAttribute and returns its bool
        /// unchanged.
        /// </summary>
        internal bool HasAttribute(Element6 a, string b) => (a . HasAttribute(b));

        internal bool HasAttributeNs(Element6 a, string b, string c) => (a . HasAttributeNS(b, c));

        internal void BindMatchesAttributeTester(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580436633)) . WithOption(MessageSchema.gxty) . AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false) . WithHandler <Element6, string, bool> (MatchesAttributeTester ?? (MatchesAttributeTester = MatchesAttribute));
        }

        /// <summary>
        /// Returns the bool result of the element's ToggleAttribute for the given name. That result
        /// is what BindMatchesAttributeTester exposes.
        /// </summary>
        internal bool MatchesAttribute(Element6 a, string b) => (a . ToggleAttribute(b));

        internal DomAttribute GetAttributeNode(Element6 a, string b) => (a . GetAttributeNode(b));

        /// <summary>
        /// Returns whatever DomAttribute the element's SetAttributeNode hands back for the supplied
        /// node.
        /// </summary>
        internal DomAttribute SetAttributeNode(Element6 a, DomAttribute b) => (a . SetAttributeNode(b));

        /// <summary>
        /// MessageSchema.SchemaSlot002 describes DomAttribute values. The same datum appears
        /// wherever a handler here takes or returns one.
        /// </summary>
        internal void BindAttributeNodeNs(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437251)) . WithOption(MessageSchema.SchemaSlot002) . AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string, DomAttribute> (AttributeNodeNsGetter ?? (AttributeNodeNsGetter = GetAttributeNodeNs));
        }

        internal DomAttribute GetAttributeNodeNs(Element6 a, string b, string c) => (a . GetAttributeNodeNS(b, c));

        /// <summary>
        /// The handler both takes and returns a DomAttribute, so SchemaSlot002 appears as the
        /// return option and also as the type of the single rule.
        /// </summary>
        internal void BindAttributeNodeRemover(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437290)) . WithOption(MessageSchema.SchemaSlot002) . AddRule(StringDecoder2.GetString(1580437333), MessageSchema.SchemaSlot002, false) . WithHandler <Element6, DomAttribute, DomAttribute> (AttributeNodeRemover ?? (AttributeNodeRemover = RemoveAttributeNode));
        }

        /// <summary>
        /// Passes the attribute to the element's SetAttributeNodeNS and returns that call's result.
        /// </summary>
        internal DomAttribute RemoveAttributeNode(Element6 a, DomAttribute b) => (a . SetAttributeNodeNS(b));

        /// <summary>
        /// The bindings that return an HtmlCollection from tag-name or class-name lookups all use
        /// MessageSchema.SchemaSlot040 as their result datum.
        /// </summary>
        internal void BindElementsByTagName(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580434939)) . WithOption(MessageSchema.SchemaSlot040) . AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false) . WithHandler <Element6, string, HtmlCollection> (ElementsByTagNameGetter ?? (ElementsByTagNameGetter = (f, b) => {
                                                                                                                                         return f.GetElementsByTagName(b);
                                                                                                                                     }));
        }

        /// <summary>
        /// Two string rules, reusing the namespaced pair of ids, feed GetElementsByTagNameNS as b
        /// and c.
        /// </summary>
        internal void BindElementsByTagNameNs(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580434834)) . WithOption(MessageSchema.SchemaSlot040) . AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false) . AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false) . WithHandler <Element6, string, string, HtmlCollection> (ElementsByTagNameNsGetter ?? (ElementsByTagNameNsGetter = GetElementsByTagNameNs));
        }

        internal HtmlCollection GetElementsByTagNameNs(Element6 a, string b, string c) => (a . GetElementsByTagNameNS(b, c));

        /// <summary>
        /// One string rule, under its own rule id, is passed to the element's
        /// GetElementsByClassName.
        /// </summary>
        internal void BindElementsByClassName(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580434865)) . WithOption(MessageSchema.SchemaSlot040) . AddRule(StringDecoder2.GetString(1580434516), MessageSchema.StringColumn, false) . WithHandler <Element6, string, HtmlCollection> (ElementsByClassNameGetter ?? (ElementsByClassNameGetter = GetElementsByClassName));
        }

        internal HtmlCollection GetElementsByClassName(Element6 a, string b) => (a . GetElementsByClassName(b));

        /// <summary>
        /// Returns the element's GetClientRects list as an IDomRectList.
        /// </summary>
        internal IDomRectList GetParentNode(Element6 a) => (a . GetClientRects());

        /// <summary>
        /// The handler takes only the element, so no rules are added. Its IDomRect result,
        /// described by MessageSchema.SchemaSlot023, comes from GetBoundingClientRect.
        /// </summary>
        internal void BindStyleSheet(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437502)) . WithOption(MessageSchema.SchemaSlot023) . WithHandler <Element6, IDomRect> (StyleSheetGetter ?? (StyleSheetGetter = GetStyleSheet));
        }

        internal IDomRect GetStyleSheet(Element6 a) => (a . GetBoundingClientRect());

        /// <summary>
        /// The single rule id here is shared with BindNodeMatchTester and BindNamedItem. The cached
        /// lambda returns the one Element6 produced by QuerySelector2.
        /// </summary>
        internal void BindNodeLookup(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580435404)) . WithOption(MessageSchema.SchemaSlot028) . AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false) . WithHandler <Element6, string, Element6> (NodeLookupGetter ?? (NodeLookupGetter = (f, b) => {
                                                                                                                                         return f.QuerySelector2(b);
                                                                                                                                     }));
        }

        /// <summary>
        /// Returns every match via QuerySelectorAll as a NodeList4, whereas the bound lookup above
        /// yields a single element.
        /// </summary>
        internal NodeList4 LookupElement(Element6 a, string b) => (a . QuerySelectorAll(b));

        internal void BindNodeMatchTester(FunctionBinding.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437378)) . WithOption(MessageSchema.gxty) . AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false) . WithHandler <Element6, string, bool> (NodeMatchTester ?? (NodeMatchTester = HasNode));
        }

        /// <summary>
        /// Returns the element's Matches result for the rule argument. BindNodeMatchTester exposes
        /// this as a bool function.
        /// </summary>
        internal bool HasNode(Element6 a, string b) => (a . Matches(b));

        internal void BindNamedItem(FunctionBinding.Builder2 a)
        {
            // The handler is cached in the field breb and returns the Element6 from GetNamedItem.
            a . WithName(StringDecoder2.GetString(1580437392)) . WithOption(MessageSchema.SchemaSlot028) . AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false) . WithHandler <Element6, string, Element6> (breb ?? (breb = GetNamedItem));
        }

        /// <summary>
        /// Forwards to the element's Closest with the rule argument, so the result is the element
        /// or null as Closest reports it.
        /// </summary>
        internal Element6 GetNamedItem(Element6 a, string b) => (a . Closest(b));

        internal void BindNormalizer(FunctionBinding.Builder2 a)
        {
            // No WithOption and no rules, because the handler takes just the receiver and returns
            // nothing. It is cached in bred.
            a . WithName(StringDecoder2.GetString(1580436764)) . WithHandler <Element6> (bred ?? (bred = Normalize));
        }

        /// <summary>
        /// Calls Detach on the element itself, so invoking the bound function acts on the receiver
        /// rather than on any argument.
        /// </summary>
        internal void Normalize(Element6 a)
        {
            (a) . Detach();
        }

        /// <summary>
        /// From here on the bindings target EntityReference2 instead of Element6. Each one is a
        /// read-only string property with a getter cached on first use, here in breg.
        /// </summary>
        internal void BindPublicId(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580434894)) . WithValueDatum(MessageSchema.StringColumn) . WithGetter <EntityReference2, string> (breg ?? (breg = GetPublicId));
        }

        internal string GetPublicId(EntityReference2 a) => (a . PublicId);

        internal string GetSystemId(EntityReference2 a) => (a . SystemId);

        internal string GetNotationName(EntityReference2 a) => (a . NotationName);

        /// <summary>
        /// Read-only string property over InputEncoding, with its getter cached in brem.
        /// </summary>
        internal void BindInputEncoding2(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448586)) . WithValueDatum(MessageSchema.StringColumn) . WithGetter <EntityReference2, string> (brem ?? (brem = GetInputEncoding));
        }

        internal string GetInputEncoding(EntityReference2 a) => (a . InputEncoding);

        /// <summary>
        /// Read-only string property over XmlEncoding, with its getter cached in breo.
        /// </summary>
        internal void BindXmlEncoding(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437427)) . WithValueDatum(MessageSchema.StringColumn) . WithGetter <EntityReference2, string> (breo ?? (breo = GetXmlEncoding));
        }

        internal string GetXmlEncoding(EntityReference2 a) => (a . XmlEncoding);

        /// <summary>
        /// Read-only string property over XmlVersion, with its getter cached in breq.
        /// </summary>
        internal void BindXmlVersion2(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580448539)) . WithValueDatum(MessageSchema.StringColumn) . WithGetter <EntityReference2, string> (breq ?? (breq = GetXmlVersion));
        }

        internal string GetXmlVersion(EntityReference2 a) => (a . XmlVersion);

        internal string GetNodeName(EntityReference2 a) => (a . NodeName);

        /// <summary>
        /// Getters for ParseError2 follow the same forwarding pattern, returning the error's own
        /// member unchanged.
        /// </summary>
        internal string GetMessage(ParseError2 a) => (a . Message);

        /// <summary>
        /// Read-only string property over the FileName of ParseError2, with its getter cached in
        /// brfa. It uses the same StringColumn datum as the other string properties.
        /// </summary>
        internal void BindFileName(PropertyDefinition.Builder2 a)
        {
            a . WithName(StringDecoder2.GetString(1580437074)) . WithValueDatum(MessageSchema.StringColumn) . WithGetter <ParseError2, string> (brfa ?? (brfa = GetFileName));
        }

        internal string GetFileName(ParseError2 a) => (a . FileName);
    }
}
