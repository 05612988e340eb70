internal sealed partial class DomBindings : IEntryAcceptor
{
    private sealed partial class BindingHandlers
    {
        /// <summary>
        /// Returns every match of the selector string in the document as a NodeList4 by forwarding
        /// straight to QuerySelectorAll. The selector is not checked here, so the caller gets
        /// whatever QuerySelectorAll does with an empty or malformed selector.
        /// </summary>
        internal NodeList4 SelectElementSet(DomDocument document, string selectors)
        {
            return document.QuerySelectorAll(selectors);
        }

        /// <summary>
        /// Registers the single-match selector function on a DomDocument. The name, the
        /// SchemaSlot028 option and one string rule are set first. Then the handler is attached,
        /// typed as DomDocument receiver, string argument and Element6 result, which matches
        /// SelectElement's signature.
        /// </summary>
        internal void BindSelectElement(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 configured = builder
                .WithName(StringDecoder2.GetString(1580435441))
                .WithOption(MessageSchema.SchemaSlot028)
                .AddRule(StringDecoder2.GetString(1580435356), MessageSchema.StringColumn, false);
            // The delegate is built from Instance only when CachedSelectElement is still null.
            // Every later call reuses that same stored delegate instead of creating a new one.
            configured.WithHandler<DomDocument, string, Element6>(CachedSelectElement ??= Instance.SelectElement);
        }

        /// <summary>
        /// Single-match counterpart of SelectElementSet. It returns the Element6 that QuerySelector
        /// gives for the selector, and that value is what the function bound in BindSelectElement
        /// hands back.
        /// </summary>
        internal Element6 SelectElement(DomDocument document, string selectors)
        {
            return document.QuerySelector(selectors);
        }

        /// <summary>
        /// ApplyFilterStep01 through ApplyFilterStep41 all share one shape. Each sets only the name
        /// of the scope builder it receives, using the string decoded from its own fixed key, and
        /// leaves every other builder setting alone.
        /// </summary>
        internal void ApplyFilterStep01(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435372));
        }

        internal void ApplyFilterStep02(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435360));
        }

        internal void ApplyFilterStep03(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435381));
        }

        internal void ApplyFilterStep04(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435016));
        }

        internal void ApplyFilterStep05(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435045));
        }

        internal void ApplyFilterStep06(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435064));
        }

        internal void ApplyFilterStep07(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580434956));
        }

        internal void ApplyFilterStep08(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580434972));
        }

        internal void ApplyFilterStep09(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580434989));
        }

        internal void ApplyFilterStep10(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435000));
        }

        internal void ApplyFilterStep11(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435150));
        }

        internal void ApplyFilterStep12(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580488331));
        }

        internal void ApplyFilterStep13(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435158));
        }

        internal void ApplyFilterStep14(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435172));
        }

        internal void ApplyFilterStep15(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435194));
        }

        internal void ApplyFilterStep16(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435083));
        }

        internal void ApplyFilterStep17(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435103));
        }

        internal void ApplyFilterStep18(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435088));
        }

        internal void ApplyFilterStep19(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580435107));
        }

        internal void ApplyFilterStep20(ScopeNode2.ScopeBuilder builder)
        {
            // Same shape as the steps before it: one WithName call with a decoded string and
            // nothing else.
            builder.WithName(StringDecoder2.GetString(1580433774));
        }

        internal void ApplyFilterStep21(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433688));
        }

        internal void ApplyFilterStep22(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433705));
        }

        internal void ApplyFilterStep23(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433721));
        }

        internal void ApplyFilterStep24(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433871));
        }

        internal void ApplyFilterStep25(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580658565));
        }

        internal void ApplyFilterStep26(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433886));
        }

        internal void ApplyFilterStep27(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433875));
        }

        internal void ApplyFilterStep28(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433889));
        }

        internal void ApplyFilterStep29(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433910));
        }

        internal void ApplyFilterStep30(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580486689));
        }

        internal void ApplyFilterStep31(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580681050));
        }

        internal void ApplyFilterStep32(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433812));
        }

        internal void ApplyFilterStep33(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433835));
        }

        internal void ApplyFilterStep34(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580487058));
        }

        internal void ApplyFilterStep35(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580633946));
        }

        internal void ApplyFilterStep36(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433849));
        }

        internal void ApplyFilterStep37(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580486674));
        }

        internal void ApplyFilterStep38(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433487));
        }

        internal void ApplyFilterStep39(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433516));
        }

        internal void ApplyFilterStep40(ScopeNode2.ScopeBuilder builder)
        {
            builder.WithName(StringDecoder2.GetString(1580433507));
        }

        internal void ApplyFilterStep41(ScopeNode2.ScopeBuilder builder)
        {
            // Last of the series, built exactly like ApplyFilterStep01 but with its own key.
            builder.WithName(StringDecoder2.GetString(1580433420));
        }

        /// <summary>
        /// Describes DocumentFragmentNode to the binding layer. SetType is called with 10 and the
        /// parent is SchemaSlot067. AddNrqItem then adds property builders in this order: children,
        /// first child, last child, previous sibling, next sibling, and an inline child element
        /// count. Finally AddJgzItem adds the single-match and multi-match selector functions.
        /// </summary>
        internal void BindElementNavigation(NodeDefinition.Builder2 builder)
        {
            builder.SetType<DocumentFragmentNode>(10)
                .WithParent(MessageSchema.SchemaSlot067)
                .AddNrqItem(CachedSelectChildren ??= Instance.SelectChildren)
                .AddNrqItem(CachedSelectFirstElementChild ??= Instance.BindFirstElementChild2)
                .AddNrqItem(CachedSelectLastElementChild ??= Instance.BindLastElementChild)
                .AddNrqItem(CachedSelectPreviousElementSibling ??= Instance.BindPreviousElementSibling2)
                .AddNrqItem(CachedSelectNextElementSibling ??= Instance.BindNextElementSibling)
                .AddNrqItem((PropertyDefinition.Builder2 property) =>
                {
                    property.WithName(StringDecoder2.GetString(1580448330))
                        .WithValueDatum(MessageSchema.IntColumn)
                        .WithGetter<DocumentFragmentNode, int>(CachedGetChildElementCount ??= Instance.GetChildElementCount);
                })
                .AddJgzItem(CachedBindElementByName ??= Instance.BindElementByName)
                .AddJgzItem(CachedBindElementSetByName ??= Instance.BindElementSetByName);
        }

        /// <summary>
        /// Builds the children property with value datum SchemaSlot040. Its getter goes through
        /// GetChildren and returns node.Children as an HtmlCollection.
        /// </summary>
        internal void SelectChildren(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580448734))
                .WithValueDatum(MessageSchema.SchemaSlot040)
                .WithGetter<DocumentFragmentNode, HtmlCollection>(CachedGetChildren ??= Instance.GetChildren);
        }

        internal HtmlCollection GetChildren(DocumentFragmentNode node)
        {
            return node.Children;
        }

        /// <summary>
        /// First element child property. Its getter is a lambda rather than a named method and is
        /// stored in CachedGetFirstElementChild on first use. SchemaSlot028 is the datum shared by
        /// all four element-returning properties here and by the single-match selector functions.
        /// </summary>
        internal void BindFirstElementChild2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580448751))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DocumentFragmentNode, Element6>(CachedGetFirstElementChild ??= node => node.FirstElementChild);
        }

        /// <summary>
        /// Same shape as BindFirstElementChild2, except that the getter is the named method
        /// GetLastElementChild rather than a lambda.
        /// </summary>
        internal void BindLastElementChild(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580448759))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DocumentFragmentNode, Element6>(CachedGetLastElementChild ??= Instance.GetLastElementChild);
        }

        internal Element6 GetLastElementChild(DocumentFragmentNode node)
        {
            return node.LastElementChild;
        }

        /// <summary>
        /// Previous element sibling property, built like the first-child one with a cached lambda
        /// getter.
        /// </summary>
        internal void BindPreviousElementSibling2(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580448668))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DocumentFragmentNode, Element6>(CachedGetPreviousElementSibling ??= node => node.PreviousElementSibling);
        }

        /// <summary>
        /// Next element sibling property, built like the previous-sibling one.
        /// </summary>
        internal void BindNextElementSibling(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580448675))
                .WithValueDatum(MessageSchema.SchemaSlot028)
                .WithGetter<DocumentFragmentNode, Element6>(CachedGetNextElementSibling ??= node => node.NextElementSibling);
        }

        /// <summary>
        /// Backs the inline count property registered in BindElementNavigation with an IntColumn
        /// datum.
        /// </summary>
        internal int GetChildElementCount(DocumentFragmentNode node)
        {
            return node.ChildElementCount;
        }

        /// <summary>
        /// Fragment-level counterpart of BindSelectElement. It uses the same SchemaSlot028 option
        /// and a single string rule, but the receiver is DocumentFragmentNode and the handler calls
        /// QuerySelector2 rather than QuerySelector.
        /// </summary>
        internal void BindElementByName(FunctionBinding.Builder2 builder)
        {
            // The rule name comes from key 1580435416, which BindElementSetByName also uses, so
            // both fragment selector functions expose the same argument name.
            FunctionBinding.Builder2 configured = builder
                .WithName(StringDecoder2.GetString(1580435404))
                .WithOption(MessageSchema.SchemaSlot028)
                .AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false);
            configured.WithHandler<DocumentFragmentNode, string, Element6>(CachedSelectElementByName ??= Instance.SelectElementByName);
        }

        /// <summary>
        /// Passes the selector string to the fragment's QuerySelector2 and returns its Element6
        /// result unchanged.
        /// </summary>
        internal Element6 SelectElementByName(DocumentFragmentNode node, string selectors)
        {
            return node.QuerySelector2(selectors);
        }

        /// <summary>
        /// Multi-match variant of BindElementByName. It uses option SchemaSlot070 instead of
        /// SchemaSlot028 and returns a NodeList4, while keeping the same argument rule.
        /// </summary>
        internal void BindElementSetByName(FunctionBinding.Builder2 builder)
        {
            FunctionBinding.Builder2 configured = builder
                .WithName(StringDecoder2.GetString(1580435432))
                .WithOption(MessageSchema.SchemaSlot070)
                .AddRule(StringDecoder2.GetString(1580435416), MessageSchema.StringColumn, false);
            configured.WithHandler<DocumentFragmentNode, string, NodeList4>(CachedSelectElementSetByName ??= Instance.SelectElementSetByName);
        }

        /// <summary>
        /// Forwards the selector string to the fragment's QuerySelectorAll and returns the
        /// NodeList4 as is.
        /// </summary>
        internal NodeList4 SelectElementSetByName(DocumentFragmentNode node, string selectors)
        {
            return node.QuerySelectorAll(selectors);
        }

        /// <summary>
        /// Describes DocumentTypeNode with the same SetType argument and parent slot as the
        /// fragment binding, then four string properties in the order name, public id, system id
        /// and internal subset. The first three builders are inline lambdas stored in their Cached
        /// fields, so each is built once and then reused. The fourth is the named method
        /// BindDocTypeInternalSubset.
        /// </summary>
        internal void BindDocTypeNavigation(NodeDefinition.Builder2 builder)
        {
            builder.SetType<DocumentTypeNode>(10)
                .WithParent(MessageSchema.SchemaSlot067)
                .AddNrqItem(CachedBindDocTypeName ??= (PropertyDefinition.Builder2 property) =>
                {
                    // Key 1580696750 is also used for the reason property of the exception binding
                    // and for the first check of BindParseErrorFactoryWithCode.
                    property.WithName(StringDecoder2.GetString(1580696750))
                        .WithValueDatum(MessageSchema.StringColumn)
                        .WithGetter<DocumentTypeNode, string>(CachedGetDocTypeName ??= Instance.GetDocTypeName);
                })
                .AddNrqItem(CachedBindDocTypePublicId ??= (PropertyDefinition.Builder2 property) =>
                {
                    property.WithName(StringDecoder2.GetString(1580434894))
                        .WithValueDatum(MessageSchema.StringColumn)
                        .WithGetter<DocumentTypeNode, string>(CachedGetDocTypePublicId ??= Instance.GetDocTypePublicId);
                })
                .AddNrqItem(CachedBindDocTypeSystemId ??= (PropertyDefinition.Builder2 property) =>
                {
                    property.WithName(StringDecoder2.GetString(1580434911))
                        .WithValueDatum(MessageSchema.StringColumn)
                        .WithGetter<DocumentTypeNode, string>(CachedGetDocTypeSystemId ??= Instance.GetDocTypeSystemId);
                })
                .AddNrqItem(CachedBindDocTypeInternalSubset ??= Instance.BindDocTypeInternalSubset);
        }

        /// <summary>
        /// Plain pass-through getters for the three inline doctype properties. They return the
        /// node's values with no conversion or default.
        /// </summary>
        internal string GetDocTypeName(DocumentTypeNode docType)
        {
            return docType.Name;
        }

        internal string GetDocTypePublicId(DocumentTypeNode docType)
        {
            return docType.PublicId;
        }

        internal string GetDocTypeSystemId(DocumentTypeNode docType)
        {
            return docType.SystemId;
        }

        /// <summary>
        /// Internal subset property, built like the other doctype properties but with its getter as
        /// a cached lambda.
        /// </summary>
        internal void BindDocTypeInternalSubset(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580434924))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DocumentTypeNode, string>(CachedGetDocTypeInternalSubset ??= docType => docType.InternalSubset);
        }

        /// <summary>
        /// Binds a one-argument factory to SchemaSlot020. The single string check becomes the
        /// argument of CreateParseError, which builds a DomException from it.
        /// </summary>
        internal void BindParseErrorFactory(DelegateBinder.Builder2 builder)
        {
            DelegateBinder.Builder2 configured = builder
                .Attach(MessageSchema.SchemaSlot020)
                .AddCheck(StringDecoder2.GetString(1580488351), MessageSchema.StringColumn, false);
            configured.Bind<string, DomException>(CachedCreateParseError ??= Instance.CreateParseError);
        }

        /// <summary>
        /// Each call builds a new DomException from the message; nothing is cached here.
        /// </summary>
        internal DomException CreateParseError(string message)
        {
            return new DomException(message);
        }

        /// <summary>
        /// Two-argument variant on the same SchemaSlot020. The second check shares key 1580488351
        /// with the one-argument factory's only check. The bound delegate receives its two strings
        /// in the order the checks were added.
        /// </summary>
        internal void BindParseErrorFactoryWithCode(DelegateBinder.Builder2 builder)
        {
            DelegateBinder.Builder2 configured = builder
                .Attach(MessageSchema.SchemaSlot020)
                .AddCheck(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
                .AddCheck(StringDecoder2.GetString(1580488351), MessageSchema.StringColumn, false);
            configured.Bind<string, string, DomException>(CachedCreateParseErrorWithCode ??= Instance.CreateParseErrorWithCode);
        }

        /// <summary>
        /// Passes both strings unchanged, in order, to the two-argument DomException constructor.
        /// </summary>
        internal DomException CreateParseErrorWithCode(string first, string second)
        {
            return new DomException(first, second);
        }

        /// <summary>
        /// Exposes error.Code through a UshortColumn datum, with the getter cached in
        /// CachedGetParseErrorCode.
        /// </summary>
        internal void BindParseErrorCode(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580671431))
                .WithValueDatum(MessageSchema.UshortColumn)
                .WithGetter<DomException, ushort>(CachedGetParseErrorCode ??= Instance.GetParseErrorCode);
        }

        internal ushort GetParseErrorCode(DomException error)
        {
            return error.Code;
        }

        /// <summary>
        /// The reason property reads error.Name, not error.Message, and uses the same key as the
        /// first check of BindParseErrorFactoryWithCode.
        /// </summary>
        internal void BindParseErrorReason(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580696750))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomException, string>(CachedGetParseErrorReason ??= Instance.GetParseErrorReason);
        }

        internal string GetParseErrorReason(DomException error)
        {
            return error.Name;
        }

        /// <summary>
        /// Message property; its key 1580488351 matches the message check used by both factory
        /// bindings.
        /// </summary>
        internal void BindParseErrorMessage(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580488351))
                .WithValueDatum(MessageSchema.StringColumn)
                .WithGetter<DomException, string>(CachedGetParseErrorMessage ??= Instance.GetParseErrorMessage);
        }

        internal string GetParseErrorMessage(DomException error)
        {
            return error.Message;
        }

        /// <summary>
        /// Returns locator.LineNumber widened to long.
        /// </summary>
        internal long GetSpanStartValue(DomLocator locator)
        {
            return locator.LineNumber;
        }

        /// <summary>
        /// Returns locator.ColumnNumber widened to long.
        /// </summary>
        internal long GetSpanEndValue(DomLocator locator)
        {
            return locator.ColumnNumber;
        }

        /// <summary>
        /// The getter registered here is GetSpanOffset, so this property reads locator.ByteOffset.
        /// The delegate is stored in CachedGetSpanStartValue.
        /// </summary>
        internal void BindSpanStartValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580434087))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<DomLocator, long>(CachedGetSpanStartValue ??= Instance.GetSpanOffset);
        }

        /// <summary>
        /// Returns locator.ByteOffset as a long; this is the getter BindSpanStartValue registers.
        /// </summary>
        internal long GetSpanOffset(DomLocator locator)
        {
            return locator.ByteOffset;
        }

        /// <summary>
        /// Registers a cached lambda that reads locator.Utf16Offset. Together with
        /// BindSpanStartValue, the two LongColumn properties expose a byte offset and a UTF-16
        /// offset of the same locator.
        /// </summary>
        internal void BindSpanEndValue(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580434102))
                .WithValueDatum(MessageSchema.LongColumn)
                .WithGetter<DomLocator, long>(CachedGetSpanEndValue ??= locator => locator.Utf16Offset);
        }

        /// <summary>
        /// Property with datum SchemaSlot067, the same slot used as parent for the fragment and
        /// doctype bindings. Its getter maps a DomLocator to a Node4 through
        /// Instance.GetPrimaryNode and is cached in CachedGetTextRange.
        /// </summary>
        internal void BindTextRange(PropertyDefinition.Builder2 property)
        {
            property.WithName(StringDecoder2.GetString(1580436800))
                .WithValueDatum(MessageSchema.SchemaSlot067)
                .WithGetter<DomLocator, Node4>(CachedGetTextRange ??= Instance.GetPrimaryNode);
        }
    }
}
