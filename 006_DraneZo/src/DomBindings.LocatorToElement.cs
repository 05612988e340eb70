/*
 * Registers properties and functions for token lists and for elements on a
 * NodeDefinition.Builder2, and supplies the one-line handlers those registrations call. Each
 * Register method fixes the bound type with SetType, then chains properties through AddNrqItem and
 * functions through AddJgzItem, each given either as an inline lambda or as a Bind method. A
 * binding names its member with StringDecoder2.GetString, takes its value, return and argument
 * columns from MessageSchema, and attaches a getter, accessor pair or handler, mostly reached
 * through Instance. The shown handlers keep no state and forward to one member of the object
 * passed in.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor {
    private sealed partial class BindingHandlers {
        /// <summary>
        /// Maps a locator to its node by returning RelatedNode unchanged; no lookup or validation
        /// happens here, so the result is whatever RelatedNode holds, null included.
        /// </summary>
        internal Node4 GetPrimaryNode(DomLocator locator) {
            return locator.RelatedNode;
        }

        /// <summary>
        /// The label is the locator's Uri as stored, with no formatting, so two locators with the
        /// same Uri get the same label.
        /// </summary>
        internal string GetLabel(DomLocator locator) {
            return locator.Uri;
        }

        /// <summary>
        /// Builds the TokenList definition: three properties (a uint length, a read-write value and
        /// an indexed item) followed by functions, added in the order written. Every function whose
        /// handler returns bool declares WithOption(BooleanColumn), while the two string-array
        /// functions, whose handlers return void, declare no option. The only AddRule calls passing
        /// true are those two string-array rules.
        /// </summary>
        internal void RegisterQueries(NodeDefinition.Builder2 builder) {
            // The length property is inline and read-only; its UintColumn matches the uint
            // returned by list.Length.
            builder.SetType<TokenList>(10)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580726757))
                    .WithValueDatum(MessageSchema.UintColumn)
                    .WithGetter<TokenList, uint>(list => list.Length))
                .AddNrqItem(Instance.BindValueQuery)
                .AddNrqItem(Instance.BindIndexedAccessor)
                .AddJgzItem(Instance.BindContainsCheck)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580571993))
                    .AddRule(StringDecoder2.GetString(1580436745), MessageSchema.StringArrayColumn, true)
                    .WithHandler<TokenList, string[]>(Instance.AddClasses))
                .AddJgzItem(Instance.BindAddClasses)
                .AddJgzItem(Instance.BindClassPresence)
                .AddJgzItem(Instance.BindToggleClass)
                .AddJgzItem(Instance.BindReplaceClass)
                .AddJgzItem(Instance.BindHasAttribute);
        }

        /// <summary>
        /// Registers a read-write string property: WithAccessors pairs a lambda getter on
        /// list.Value with SetValue as the setter, so writes go through SetValue.
        /// </summary>
        internal void BindValueQuery(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580704460))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<TokenList, string>(list => list.Value, Instance.SetValue);
        }

        /// <summary>
        /// Assigns the string as given, with no null or empty check here, so whatever
        /// TokenList.Value does with such input applies unchanged.
        /// </summary>
        internal void SetValue(TokenList list, string value) {
            list.Value = value;
        }

        /// <summary>
        /// Registers a read-only indexed property: WithInitialValueDatum(UintColumn) declares a
        /// uint input beside the string value column, and the three-type WithGetter hands that uint
        /// to GetItemAt as the index. For example, a request for index 2 calls GetItemAt(list, 2)
        /// and returns list[2].
        /// </summary>
        internal void BindIndexedAccessor(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580670141))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithInitialValueDatum(MessageSchema.UintColumn)
                .WithGetter<TokenList, uint, string>(Instance.GetItemAt);
        }

        /// <summary>
        /// Reads through the TokenList indexer with the index unchanged; what an out-of-range index
        /// returns or throws is decided by that indexer, not here.
        /// </summary>
        internal string GetItemAt(TokenList list, uint index) {
            return list[index];
        }

        /// <summary>
        /// Declares a bool-returning function with one string argument, handled by ContainsName.
        /// </summary>
        internal void BindContainsCheck(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580436836))
                .WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580436853), MessageSchema.StringColumn, false)
                .WithHandler<TokenList, string, bool>(Instance.ContainsName);
        }

        /// <summary>
        /// Delegates to Contains; no trimming or case folding is applied to the token first.
        /// </summary>
        internal bool ContainsName(TokenList list, string token) {
            return list.Contains(token);
        }

        /// <summary>
        /// Handler for the inline string-array function in RegisterQueries; the whole array goes to
        /// Add in one call rather than token by token.
        /// </summary>
        internal void AddClasses(TokenList list, string[] tokens) {
            list.Add(tokens);
        }

        internal void BindAddClasses(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580436764))
                .AddRule(StringDecoder2.GetString(1580436745), MessageSchema.StringArrayColumn, true)
                .WithHandler<TokenList, string[]>(Instance.RemoveClasses);
        }

        /// <summary>
        /// Passes the whole token array to Remove in a single call; an empty array is forwarded as
        /// is.
        /// </summary>
        internal void RemoveClasses(TokenList list, string[] tokens) {
            list.Remove(tokens);
        }

        internal void BindClassPresence(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580433516))
                .WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580436853), MessageSchema.StringColumn, false)
                .WithHandler<TokenList, string, bool>(Instance.HasClassName);
        }

        internal bool HasClassName(TokenList list, string token) {
            return list.Toggle(token);
        }

        /// <summary>
        /// Declares the two-argument form: a string rule followed by a bool rule, in the same order
        /// as the lambda's token and force parameters. The lambda forwards both to Toggle and
        /// returns its bool, so token t with force true calls list.Toggle(t, true).
        /// </summary>
        internal void BindToggleClass(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580433516))
                .WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580436853), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580436755), MessageSchema.BooleanColumn, false)
                .WithHandler<TokenList, string, bool, bool>((list, token, force) => list.Toggle(token, force));
        }

        /// <summary>
        /// The two string rules are added in the same order as ReplaceClass's parameters after the
        /// list, first oldToken then newToken, and the bool result is declared with
        /// WithOption(BooleanColumn).
        /// </summary>
        internal void BindReplaceClass(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580436775))
                .WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580436853), MessageSchema.StringColumn, false)
                .AddRule(StringDecoder2.GetString(1580436789), MessageSchema.StringColumn, false)
                .WithHandler<TokenList, string, string, bool>(Instance.ReplaceClass);
        }

        /// <summary>
        /// Returns Replace's bool unchanged, so what happens when the old token is absent is
        /// whatever Replace reports.
        /// </summary>
        internal bool ReplaceClass(TokenList list, string oldToken, string newToken) {
            return list.Replace(oldToken, newToken);
        }

        /// <summary>
        /// Same shape as the contains check: one string rule and a bool option, handled by
        /// HasAttribute.
        /// </summary>
        internal void BindHasAttribute(FunctionBinding.Builder2 function) {
            function
                .WithName(StringDecoder2.GetString(1580436938))
                .WithOption(MessageSchema.BooleanColumn)
                .AddRule(StringDecoder2.GetString(1580436853), MessageSchema.StringColumn, false)
                .WithHandler<TokenList, string, bool>(Instance.HasAttribute);
        }

        internal bool HasAttribute(TokenList list, string token) {
            return list.Supports(token);
        }

        /// <summary>
        /// Builds the Element6 definition, declaring SchemaSlot067 as its parent through
        /// WithParent, then adding properties followed by functions. Properties returning other
        /// bound types use slot columns, while plain text properties use StringColumn.
        /// SchemaSlot076 serves both the ShadowRoot property and the result of AttachShadow, both
        /// typed ShadowRootElement. Functions returning a DomAttribute declare
        /// WithOption(SchemaSlot002), and the attribute-node setter and remover also take their
        /// argument as SchemaSlot002.
        /// </summary>
        internal void RegisterElementQueries(NodeDefinition.Builder2 builder) {
            builder.SetType<Element6>(10).WithParent(MessageSchema.SchemaSlot067)
                .AddNrqItem(Instance.BindShadowRootQuery)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580448294))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithGetter<Element6, string>(Instance.GetNamespaceUri))
                .AddNrqItem(Instance.BindPrefixQuery)
                .AddNrqItem(Instance.BindTagNameQuery)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580718051))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<Element6, string>(Instance.GetId, Instance.SetId))
                .AddNrqItem(Instance.BindClassNameAccess)
                .AddNrqItem(Instance.BindChildrenQuery)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436892))
                    .WithValueDatum(MessageSchema.StringColumn)
                    .WithAccessors<Element6, string>(Instance.GetInnerHtml, Instance.SetInnerHtml))
                .AddNrqItem(Instance.BindOuterHtml)
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580436924))
                    .WithValueDatum(MessageSchema.SchemaSlot076)
                    .WithGetter<Element6, ShadowRootElement>(element => element.ShadowRoot))
                .AddNrqItem(property => property
                    .WithName(StringDecoder2.GetString(1580448734))
                    .WithValueDatum(MessageSchema.SchemaSlot040)
                    .WithGetter<Element6, HtmlCollection>(Instance.GetChildren))
                .AddNrqItem(Instance.BindFirstElementChild3)
                .AddNrqItem(Instance.BindLastElementChild2)
                .AddNrqItem(Instance.BindPreviousElementSibling3)
                .AddNrqItem(Instance.BindNextElementSibling2)
                .AddNrqItem(Instance.BindChildElementCount)
                .AddJgzItem(Instance.BindClassList)
                .AddJgzItem(Instance.BindIsEnabled)
                .AddJgzItem(Instance.BindAttributeValue)
                .AddJgzItem(Instance.BindAttributeValueNs)
                .AddJgzItem(Instance.BindAttributeSetter)
                .AddJgzItem(Instance.BindAttributeNsSetter)
                .AddJgzItem(Instance.BindAttributeRemover)
                .AddJgzItem(Instance.BindPrefixedAttributeSetter)
                .AddJgzItem(Instance.BindHasAttributeTester)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580436722))
                    .WithOption(MessageSchema.BooleanColumn)
                    .AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false)
                    .WithHandler<Element6, string, string, bool>(Instance.HasAttributeNs))
                .AddJgzItem(Instance.BindMatchesAttributeTester)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580436633))
                    .WithOption(MessageSchema.BooleanColumn)
                    .AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false)
                    .AddRule(StringDecoder2.GetString(1580436755), MessageSchema.BooleanColumn, false)
                    .WithHandler<Element6, string, bool, bool>((element, name, force) => element.ToggleAttributeWithForce(name, force)))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580436647))
                    .WithOption(MessageSchema.SchemaSlot002)
                    .AddRule(StringDecoder2.GetString(1580448307), MessageSchema.StringColumn, false)
                    .WithHandler<Element6, string, DomAttribute>(Instance.GetAttributeNode))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437324))
                    .WithOption(MessageSchema.SchemaSlot002)
                    .AddRule(StringDecoder2.GetString(1580437333), MessageSchema.SchemaSlot002, false)
                    .WithHandler<Element6, DomAttribute, DomAttribute>(Instance.SetAttributeNode))
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437355))
                    .WithOption(MessageSchema.SchemaSlot002)
                    .AddRule(StringDecoder2.GetString(1580437261), MessageSchema.SchemaSlot002, false)
                    .WithHandler<Element6, DomAttribute, DomAttribute>((element, attribute) => element.RemoveAttributeNode(attribute)))
                .AddJgzItem(Instance.BindAttributeNodeNs)
                .AddJgzItem(Instance.BindAttributeNodeRemover)
                .AddJgzItem(Instance.BindElementsByTagName)
                .AddJgzItem(Instance.BindElementsByTagNameNs)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437453))
                    .WithOption(MessageSchema.SchemaSlot076)
                    .AddRule(StringDecoder2.GetString(1580437470), MessageSchema.SchemaSlot077, false)
                    .WithHandler<Element6, ShadowRootMode, ShadowRootElement>((element, mode) => element.AttachShadow(mode)))
                .AddJgzItem(Instance.BindElementsByClassName)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580437459))
                    .WithOption(MessageSchema.SchemaSlot024)
                    .WithHandler<Element6, IDomRectList>(Instance.GetParentNode))
                .AddJgzItem(Instance.BindStyleSheet)
                .AddJgzItem(Instance.BindNodeLookup)
                .AddJgzItem(function => function
                    .WithName(StringDecoder2.GetString(1580435432))
                    .WithOption(MessageSchema.SchemaSlot070)
                    .AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false)
                    .WithHandler<Element6, string, NodeList4>(Instance.LookupElement))
                .AddJgzItem(Instance.BindNodeMatchTester)
                .AddJgzItem(Instance.BindNamedItem)
                .AddJgzItem(Instance.BindNormalizer);
        }

        internal void BindShadowRootQuery(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580436955))
                .WithValueDatum(MessageSchema.SchemaSlot026)
                .WithGetter<Element6, TokenList>(Instance.GetClassList);
        }

        /// <summary>
        /// Returns element.ClassList, the TokenList type whose members RegisterQueries defines.
        /// </summary>
        internal TokenList GetClassList(Element6 element) {
            return element.ClassList;
        }

        /// <summary>
        /// Getter for the inline read-only namespace property in RegisterElementQueries; it returns
        /// NamespaceURI as stored.
        /// </summary>
        internal string GetNamespaceUri(Element6 element) {
            return element.NamespaceURI;
        }

        /// <summary>
        /// Prefix is exposed read-only: only a getter is attached, so no setter is registered for
        /// it.
        /// </summary>
        internal void BindPrefixQuery(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580436971))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<Element6, string>(Instance.GetPrefix);
        }

        internal string GetPrefix(Element6 element) {
            return element.Prefix;
        }

        /// <summary>
        /// Tag name is read-only and uses StringColumn like the other plain text properties.
        /// </summary>
        internal void BindTagNameQuery(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580436990))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<Element6, string>(Instance.GetTagName);
        }

        internal string GetTagName(Element6 element) {
            return element.TagName;
        }

        /// <summary>
        /// Getter half of the inline id property; with SetId it forms one of the two inline
        /// read-write element properties, the other being inner HTML.
        /// </summary>
        internal string GetId(Element6 element) {
            return element.Id;
        }

        /// <summary>
        /// Assigns the id as given; no null or empty check is done here.
        /// </summary>
        internal void SetId(Element6 element, string value) {
            element.Id = value;
        }

        /// <summary>
        /// Read-write class name property whose accessor pair is GetClassName and SetClassName.
        /// </summary>
        internal void BindClassNameAccess(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580436876))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithAccessors<Element6, string>(Instance.GetClassName, Instance.SetClassName);
        }

        internal string GetClassName(Element6 element) {
            return element.ClassName;
        }

        /// <summary>
        /// Writes ClassName straight through; any effect on ClassList is left to Element6, not to
        /// this handler.
        /// </summary>
        internal void SetClassName(Element6 element, string value) {
            element.ClassName = value;
        }

        internal void BindChildrenQuery(PropertyDefinition.Builder2 property) {
            property
                .WithName(StringDecoder2.GetString(1580689171))
                .WithValueDatum(MessageSchema.SchemaSlot065)
                .WithGetter<Element6, AttributeNodeMap>(Instance.GetAttributes);
        }
    }
}
