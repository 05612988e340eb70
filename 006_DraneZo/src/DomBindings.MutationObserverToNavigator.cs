/*
 * Registers script-facing bindings for three kinds of host object: mutation observers and their
 * records, attribute node maps, and a navigator object. Most Bind methods take a builder, give it
 * a name from StringDecoder2, declare value or argument types with MessageSchema entries, and
 * attach a delegate that forwards to an accessor or call on the host object. Handler and getter
 * delegates are stored in fields the first time a Bind method runs, so later bindings reuse the
 * same instance. The accessor methods keep no state and return what the wrapped object gives them.
 */
using System;
using System.Collections.Generic;

internal sealed partial class DomBindings : IEntryAcceptor
{
	private sealed partial class BindingHandlers
	{
		/// <summary>
		/// Exposes a function on MutationObserver whose handler is Refresh. The delegate is cached
		/// in bsiv on the first call, so binding again does not allocate a new one.
		/// </summary>
		internal void BindRefresh(FunctionBinding.Builder2 builder)
		{
			// WithName receives a string decoded from an integer key by StringDecoder2; each
			// function and property binding in this class is named this way.
			builder.WithName(StringDecoder2.GetString(1580438155))
				.WithHandler<MutationObserver>(bsiv ?? (bsiv = Instance.Refresh));
		}

		internal void Refresh(MutationObserver observer)
		{
			// Forwards straight to Disconnect. Nothing is returned, which matches the handler type
			// in BindRefresh, since that type declares no result.
			observer.Disconnect();
		}

		internal void BindTakeRecords(FunctionBinding.Builder2 builder)
		{
			// WithOption(EohListColumn) declares the list-shaped result, and the handler type
			// names both the observer and IList<MutationRecord>.
			builder.WithName(StringDecoder2.GetString(1580438170))
				.WithOption(MessageSchema.EohListColumn)
				.WithHandler<MutationObserver, IList<MutationRecord>>(bsix ?? (bsix = Instance.TakeRecords));
		}

		internal IList<MutationRecord> TakeRecords(MutationObserver observer)
		{
			// Returns the list the observer hands back, without copying or filtering it.
			return observer.TakeRecords();
		}

		internal void BindMutationChain(NodeDefinition.Builder2 builder)
		{
			// Registers MutationRecord as a node type and adds its nine properties one after
			// another. Eight come from Bind methods whose actions are cached. Next sibling is
			// configured inline here with the same SchemaSlot067 datum that the target and
			// previous-sibling properties use.
			builder.SetType<MutationRecord>(10)
				.AddNrqItem(RecordTypeAction ?? (RecordTypeAction = Instance.BindRecordType))
				.AddNrqItem(RecordTargetAction ?? (RecordTargetAction = Instance.BindRecordTarget))
				.AddNrqItem(AddedNodesAction ?? (AddedNodesAction = Instance.BindAddedNodes))
				.AddNrqItem(RemovedNodesAction ?? (RemovedNodesAction = Instance.BindRemovedNodes))
				.AddNrqItem(PreviousSiblingAction ?? (PreviousSiblingAction = Instance.BindPreviousSibling))
				.AddNrqItem(property => property.WithName(StringDecoder2.GetString(1580438340))
					.WithValueDatum(MessageSchema.SchemaSlot067)
					.WithGetter<MutationRecord, Node4>(NextSiblingFunc ?? (NextSiblingFunc = Instance.GetNextSibling)))
				.AddNrqItem(AttributeNameAction ?? (AttributeNameAction = Instance.BindAttributeName2))
				.AddNrqItem(AttributeNamespaceAction ?? (AttributeNamespaceAction = Instance.BindAttributeNamespace))
				.AddNrqItem(OldValueAction ?? (OldValueAction = Instance.BindOldValue));
		}

		internal void BindRecordType(PropertyDefinition.Builder2 builder)
		{
			// A string-typed property that reads MutationRecord.Type. The attribute name,
			// namespace and old value properties below follow the same StringColumn pattern.
			builder.WithName(StringDecoder2.GetString(1580698809))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<MutationRecord, string>(RecordTypeFunc ?? (RecordTypeFunc = Instance.GetRecordType));
		}

		internal string GetRecordType(MutationRecord record)
		{
			return record.Type;
		}

		internal void BindRecordTarget(PropertyDefinition.Builder2 builder)
		{
			// Target, previous sibling and next sibling all pair SchemaSlot067 with a Node4
			// getter, so they share one node-valued datum.
			builder.WithName(StringDecoder2.GetString(1580434782))
				.WithValueDatum(MessageSchema.SchemaSlot067)
				.WithGetter<MutationRecord, Node4>(RecordTargetFunc ?? (RecordTargetFunc = Instance.GetRecordTarget));
		}

		internal Node4 GetRecordTarget(MutationRecord record)
		{
			return record.Target;
		}

		internal void BindAddedNodes(PropertyDefinition.Builder2 builder)
		{
			// Added and removed nodes both pair SchemaSlot070 with NodeList4 getters, and each
			// returns the list as the record holds it.
			builder.WithName(StringDecoder2.GetString(1580438180))
				.WithValueDatum(MessageSchema.SchemaSlot070)
				.WithGetter<MutationRecord, NodeList4>(AddedNodesFunc ?? (AddedNodesFunc = Instance.GetAddedNodes));
		}

		internal NodeList4 GetAddedNodes(MutationRecord record)
		{
			return record.AddedNodes;
		}

		internal void BindRemovedNodes(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580438199))
				.WithValueDatum(MessageSchema.SchemaSlot070)
				.WithGetter<MutationRecord, NodeList4>(RemovedNodesFunc ?? (RemovedNodesFunc = Instance.GetRemovedNodes));
		}

		internal NodeList4 GetRemovedNodes(MutationRecord record)
		{
			return record.RemovedNodes;
		}

		internal void BindPreviousSibling(PropertyDefinition.Builder2 builder)
		{
			// Unlike its neighbours, the getter is an inline lambda rather than a named accessor.
			// It is still cached in PreviousSiblingFunc after the first call.
			builder.WithName(StringDecoder2.GetString(1580437694))
				.WithValueDatum(MessageSchema.SchemaSlot067)
				.WithGetter<MutationRecord, Node4>(PreviousSiblingFunc ?? (PreviousSiblingFunc = record => record.PreviousSibling));
		}

		/// <summary>
		/// BindMutationChain wires this in through its inline next-sibling property instead of a
		/// separate Bind method.
		/// </summary>
		internal Node4 GetNextSibling(MutationRecord record)
		{
			return record.NextSibling;
		}

		internal void BindAttributeName2(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580440896))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<MutationRecord, string>(AttributeNameFunc ?? (AttributeNameFunc = Instance.GetAttributeName));
		}

		internal string GetAttributeName(MutationRecord record)
		{
			return record.AttributeName;
		}

		internal void BindAttributeNamespace(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580440940))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<MutationRecord, string>(AttributeNamespaceFunc ?? (AttributeNamespaceFunc = Instance.GetAttributeNamespace));
		}

		internal string GetAttributeNamespace(MutationRecord record)
		{
			return record.AttributeNamespace;
		}

		internal void BindOldValue(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580440951))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<MutationRecord, string>(OldValueFunc ?? (OldValueFunc = Instance.GetOldValue));
		}

		internal string GetOldValue(MutationRecord record)
		{
			return record.OldValue;
		}

		/// <summary>
		/// Returns the attribute count that the map reports through Length.
		/// </summary>
		internal int GetLength(AttributeNodeMap map)
		{
			return map.Length;
		}

		internal void BindStyleItem(PropertyDefinition.Builder2 builder)
		{
			// An indexed getter: WithInitialValueDatum(IntColumn) declares the integer index and
			// SchemaSlot002 the DomAttribute result. For example, an index of 0 reaches
			// GetStyleItem and is read as map[0].
			builder.WithName(StringDecoder2.GetString(1580670141))
				.WithValueDatum(MessageSchema.SchemaSlot002)
				.WithInitialValueDatum(MessageSchema.IntColumn)
				.WithGetter<AttributeNodeMap, int, DomAttribute>(StyleItemFunc ?? (StyleItemFunc = Instance.GetStyleItem));
		}

		internal DomAttribute GetStyleItem(AttributeNodeMap map, int index)
		{
			// Bounds checking is left to the map's indexer.
			return map[index];
		}

		internal void BindPropertyNames(FunctionBinding.Builder2 builder)
		{
			// A named lookup: the selector supplies the available names from GetPropertyNames, one
			// StringColumn rule declares the name argument, and the inline handler resolves that
			// name with GetNamedItem.
			builder.WithName(StringDecoder2.GetString(1580440836))
				.WithSelector<AttributeNodeMap>(PropertyNamesFunc ?? (PropertyNamesFunc = Instance.GetPropertyNames))
				.WithOption(MessageSchema.SchemaSlot002)
				.AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false)
				.WithHandler<AttributeNodeMap, string, DomAttribute>(PropertyValueFunc ?? (PropertyValueFunc = (map, name) => map.GetNamedItem(name)));
		}

		internal IEnumerable<string> GetPropertyNames(AttributeNodeMap map)
		{
			// Names come from GetAttributeNames on the map, in the order it yields them.
			return map.GetAttributeNames();
		}

		internal void BindMergeStyle(FunctionBinding.Builder2 builder)
		{
			// Takes one DomAttribute argument declared with SchemaSlot002 and returns a
			// DomAttribute, forwarding both the map and the argument to MergeStyle.
			builder.WithName(StringDecoder2.GetString(1580440892))
				.WithOption(MessageSchema.SchemaSlot002)
				.AddRule(StringDecoder2.GetString(1580441033), MessageSchema.SchemaSlot002, false)
				.WithHandler<AttributeNodeMap, DomAttribute, DomAttribute>(MergeStyleFunc ?? (MergeStyleFunc = Instance.MergeStyle));
		}

		internal DomAttribute MergeStyle(AttributeNodeMap map, DomAttribute attribute)
		{
			// Calls SetNamedItem on the map and returns its result unchanged.
			return map.SetNamedItem(attribute);
		}

		internal void BindRemoveStyle(FunctionBinding.Builder2 builder)
		{
			// Has the same option, argument rule and decoded argument name as BindMergeStyle. Only
			// the handler differs: RemoveStyle calls the namespaced setter.
			builder.WithName(StringDecoder2.GetString(1580441026))
				.WithOption(MessageSchema.SchemaSlot002)
				.AddRule(StringDecoder2.GetString(1580441033), MessageSchema.SchemaSlot002, false)
				.WithHandler<AttributeNodeMap, DomAttribute, DomAttribute>(bske ?? (bske = Instance.RemoveStyle));
		}

		internal DomAttribute RemoveStyle(AttributeNodeMap map, DomAttribute attribute)
		{
			// Forwards the attribute to SetNamedItemNS and returns the map's result.
			return map.SetNamedItemNS(attribute);
		}

		internal void BindSetStyle(FunctionBinding.Builder2 builder)
		{
			// Two string rules declare the arguments in order, and the handler receives them as
			// namespaceUri and then localName. The rule order must therefore match SetStyle's
			// parameter order.
			builder.WithName(StringDecoder2.GetString(1580441079))
				.WithOption(MessageSchema.SchemaSlot002)
				.AddRule(StringDecoder2.GetString(1580448294), MessageSchema.StringColumn, false)
				.AddRule(StringDecoder2.GetString(1580448264), MessageSchema.StringColumn, false)
				.WithHandler<AttributeNodeMap, string, string, DomAttribute>(bski ?? (bski = Instance.SetStyle));
		}

		internal DomAttribute SetStyle(AttributeNodeMap map, string namespaceUri, string localName)
		{
			// Calls RemoveNamedItemNS with the two strings and returns the DomAttribute the map
			// gives back.
			return map.RemoveNamedItemNS(namespaceUri, localName);
		}

		internal string GetAppCodeName(NavigatorStub navigator)
		{
			// A plain pass-through of AppCodeName.
			return navigator.AppCodeName;
		}

		internal void BindAppName(PropertyDefinition.Builder2 builder)
		{
			// Most navigator properties from here on are read-only string getters on
			// NavigatorStub. Plugins, mime types and the java flag use their own datums instead.
			builder.WithName(StringDecoder2.GetString(1580441001))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(AppNameFunc ?? (AppNameFunc = Instance.GetAppName));
		}

		internal string GetAppName(NavigatorStub navigator)
		{
			return navigator.AppName;
		}

		internal void BindAppVersion(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580441023))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(AppVersionFunc ?? (AppVersionFunc = Instance.GetAppVersion));
		}

		internal string GetAppVersion(NavigatorStub navigator)
		{
			return navigator.AppVersion;
		}

		internal void BindPlatform(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580440654))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(PlatformFunc ?? (PlatformFunc = Instance.GetPlatform));
		}

		internal string GetPlatform(NavigatorStub navigator)
		{
			return navigator.Platform;
		}

		internal void BindProduct(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580596975))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(ProductFunc ?? (ProductFunc = Instance.GetProduct));
		}

		internal string GetProduct(NavigatorStub navigator)
		{
			return navigator.Product;
		}

		internal string GetUserAgent(NavigatorStub navigator)
		{
			// Returns UserAgent directly.
			return navigator.UserAgent;
		}

		internal void BindVendor(PropertyDefinition.Builder2 builder)
		{
			// The getter is an inline lambda that is cached in VendorFunc.
			builder.WithName(StringDecoder2.GetString(1580440702))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(VendorFunc ?? (VendorFunc = navigator => navigator.Vendor));
		}

		internal void BindVendorSub(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580440589))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(VendorSubFunc ?? (VendorSubFunc = Instance.GetVendorSub));
		}

		internal string GetVendorSub(NavigatorStub navigator)
		{
			return navigator.VendorSub;
		}

		internal void BindLanguage(PropertyDefinition.Builder2 builder)
		{
			builder.WithName(StringDecoder2.GetString(1580671922))
				.WithValueDatum(MessageSchema.StringColumn)
				.WithGetter<NavigatorStub, string>(LanguageFunc ?? (LanguageFunc = Instance.GetLanguage));
		}

		internal string GetLanguage(NavigatorStub navigator)
		{
			return navigator.Language;
		}

		internal void BindPlugins(PropertyDefinition.Builder2 builder)
		{
			// Plugins are exposed through UyjColumn as an ISheetAccessor, and the lambda is cached
			// in PluginsFunc.
			builder.WithName(StringDecoder2.GetString(1580440592))
				.WithValueDatum(MessageSchema.UyjColumn)
				.WithGetter<NavigatorStub, ISheetAccessor>(PluginsFunc ?? (PluginsFunc = navigator => navigator.Plugins));
		}

		internal void BindMimeTypes(PropertyDefinition.Builder2 builder)
		{
			// Mime types pair UecColumn with an IQonCollection getter.
			builder.WithName(StringDecoder2.GetString(1580440614))
				.WithValueDatum(MessageSchema.UecColumn)
				.WithGetter<NavigatorStub, IQonCollection>(MimeTypesFunc ?? (MimeTypesFunc = Instance.GetMimeTypes));
		}

		internal IQonCollection GetMimeTypes(NavigatorStub navigator)
		{
			return navigator.MimeTypes;
		}

		internal void BindJavaEnabled(PropertyDefinition.Builder2 builder)
		{
			// Bound as a BoolColumn property, so it is read as a value rather than called with
			// arguments.
			builder.WithName(StringDecoder2.GetString(1580440630))
				.WithValueDatum(MessageSchema.BoolColumn)
				.WithGetter<NavigatorStub, bool>(JavaEnabledFunc ?? (JavaEnabledFunc = Instance.IsJavaEnabled));
		}

		internal bool IsJavaEnabled(NavigatorStub navigator)
		{
			return navigator.JavaEnabled;
		}

		internal void BindStoreValue(FunctionBinding.Builder2 builder)
		{
			// Two string rules declare scheme and then url, matching StoreValue's parameters. The
			// handler type has no result, so the call returns nothing.
			builder.WithName(StringDecoder2.GetString(1580440768))
				.AddRule(StringDecoder2.GetString(1580440806), MessageSchema.StringColumn, false)
				.AddRule(StringDecoder2.GetString(1580438103), MessageSchema.StringColumn, false)
				.WithHandler<NavigatorStub, string, string>(StoreValueAction ?? (StoreValueAction = Instance.StoreValue));
		}

		internal void StoreValue(NavigatorStub navigator, string scheme, string url)
		{
			// Forwards both strings to RegisterProtocolHandler.
			navigator.RegisterProtocolHandler(scheme, url);
		}

		internal void BindRemoveValue(FunctionBinding.Builder2 builder)
		{
			// Uses the same two argument rules and decoded names as BindStoreValue; only the
			// handler differs.
			builder.WithName(StringDecoder2.GetString(1580440821))
				.AddRule(StringDecoder2.GetString(1580440806), MessageSchema.StringColumn, false)
				.AddRule(StringDecoder2.GetString(1580438103), MessageSchema.StringColumn, false)
				.WithHandler<NavigatorStub, string, string>(RemoveValueAction ?? (RemoveValueAction = Instance.RemoveValue));
		}

		internal void RemoveValue(NavigatorStub navigator, string scheme, string url)
		{
			// Forwards the same scheme and url pair to UnregisterProtocolHandler.
			navigator.UnregisterProtocolHandler(scheme, url);
		}
	}
}
