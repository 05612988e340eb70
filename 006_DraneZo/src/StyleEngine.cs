/*
 * Resolves CSS for a DOM document. It runs selector queries, gathers rules from a user-agent
 * sheet, an attribute sheet and the document's own sheets, and cascades their declarations into a
 * target declaration. It then computes final per-property values. Property names map to integer
 * indices: built-in handlers sit below the built-in count, and custom handlers registered on
 * demand sit above it, guarded by a reader-writer lock. Each cascade collects matches per origin,
 * sorts each list by specificity, applies non-important declarations in origin order and then
 * applies important ones in reverse. ComputeValue and the ResolveValue family read the cascaded
 * entry, settle inheritance or initial values, run the property handler and store the result back
 * on the entry.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Serves as both the font catalog and the resource factory interface. Its public methods work
/// through the handler tables, sheets and resolver held in the fields below rather than through
/// state passed in by callers.
/// </summary>
internal sealed class StyleEngine : IFontCatalog2, IResourceFactory
{
	/// <summary>
	/// Guards customHandlers and customPropertyIndices. Index lookups below the built-in handler
	/// count never take it.
	/// </summary>
	private readonly ReaderWriterLockSlim propertyLock;

	private DomDocument document;

	private readonly UrlResolver urlResolver;

	private EntryLookup entryLookup;

	private CounterCollection counters;

	private IFontLookup2 valueConverter;

	/// <summary>
	/// Maps built-in property names to indices. A result of -1 means the name is not built in, and
	/// GetPropertyIndex then falls back to the custom tables.
	/// </summary>
	private Registry2<int> propertyIndices;

	/// <summary>
	/// Holds names registered at run time by GetPropertyIndex. It is written only while the write
	/// lock is held.
	/// </summary>
	private Registry2<int> customPropertyIndices;

	private nkj<PropertyHandlerBase> propertyHandlers;

	/// <summary>
	/// Holds handlers created on demand for names not in propertyIndices, stored at indices that
	/// continue after the built-in ones.
	/// </summary>
	private nkj<PropertyHandlerBase> customHandlers;

	private readonly PropertyHandlerBase defaultHandler;

	private DefaultValueMap<ValueKind2, PropertyHandlerBase> kindHandlers;

	private DefaultValueMap<ValueKind2, int> kindIndices;

	private DefaultValueMap<int, ValueKind2> propertyKinds;

	/// <summary>
	/// Per-index flags returned by IsInherited.
	/// </summary>
	private nkj<bool> inheritedFlags;

	/// <summary>
	/// Built on first Value access. Every cascade checks it for null and for an empty rule list
	/// before matching against it.
	/// </summary>
	private Lazy<StyleSheet> userAgentSheet;

	/// <summary>
	/// Replaced as a whole by SetStyleAttribute. The cascades skip it while it is null or has no
	/// rules.
	/// </summary>
	private StyleSheet attributeSheet;

	private readonly IMutator mutator;

	/// <summary>
	/// Maps a property index to a second index. ApplyMatches writes a derived value to the second
	/// index whenever the first is set.
	/// </summary>
	private readonly Dictionary<int, int> linkedProperties;

	private XmlNamespaceCache namespaceCache;

	internal readonly XmlQueryContext parser;

	private readonly TagMatcher tagMatcher;

	private nzt logger;

	internal static readonly CultureInfo culture = Resources2.Culture;

	/// <summary>
	/// Static, so every StyleEngine shares it. Each parse goes through a Create call that receives
	/// the calling engine, and sometimes an element or resolver.
	/// </summary>
	private static DeclarationFactory declarationFactory = new DeclarationFactory();

	public string GetFontName()
	{
		return GetEnvironment().GetHref();
	}

	private Dictionary<string, string[]> shorthands;

	internal Dictionary<string, string[]> GetShorthands()
	{
		return shorthands;
	}

	internal DomDocument GetDocument()
	{
		return document;
	}

	internal UrlResolver GetEnvironment()
	{
		return urlResolver;
	}

	/// <summary>
	/// Parses the selector with root as the context element, which is null when root is not an
	/// Element6. It returns a collection over root whose filter keeps only elements matching any of
	/// the parsed selectors.
	/// </summary>
	public NodeList4 Create(string selector, Node4 root)
	{
		ElementList2 elementHashKey = GetSpecifiedValue(selector, root as Element6);
		return new ItemCollection5(root, new SelectorNodeFilter(elementHashKey, tagMatcher));
	}

	/// <summary>
	/// Returns the first matching element in tree-walker order under root, or null if none matches.
	/// The walker is disposed before the method returns.
	/// </summary>
	public Element6 Open(string selector, Node4 root)
	{
		Element6 result = null;
		ElementList2 elementHashKey = GetSpecifiedValue(selector, root as Element6);
		using (ITreeWalker walker = Accessors.GetCore(root).CreateTreeWalker(root, 1L, new SelectorNodeFilter(elementHashKey, tagMatcher)))
		{
			result = walker.NextNode() as Element6;
		}
		return result;
	}

	/// <summary>
	/// Runs the full selector query over the element's whole owner document and compares each hit
	/// by reference. The cost therefore grows with the number of matches, not with the element
	/// alone, and the result is false when the element is not among them.
	/// </summary>
	public bool MatchesSelector(string selector, Element6 element)
	{
		if (element == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580423920));
		}
		if (selector == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580423813));
		}
		DomDocument owner = Accessors.GetCore(element);
		foreach (Node4 node in Create(selector, owner))
		{
			if ((object)node == (object)element)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Walks from the element itself up through ParentElement and returns the first one that
	/// matches, or null after passing the topmost element. Each step reruns a document-wide query
	/// through MatchesSelector.
	/// </summary>
	public Element6 Replace(string selector, Element6 element)
	{
		if (element == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580423838));
		}
		if (selector == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580423827));
		}
		for (Element6 current = element; current != null; current = current.ParentElement)
		{
			if (MatchesSelector(selector, current))
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// Parses the style of a single element through a factory parser bound to that element.
	/// </summary>
	public ResolvedResource Resolve(Element6 element)
	{
		return declarationFactory.Create(this, element).CreateStyleSheet();
	}

	/// <summary>
	/// Returns a new sheet from the shared factory. SetStyleAttribute fills it afterwards through
	/// Bind.
	/// </summary>
	public StyleSheet ComputeStyle()
	{
		ResolvedResource result = declarationFactory.Create(this).CreateStyleSheet();
		return result;
	}

	internal nzt GetLogger()
	{
		return logger;
	}

	private void SetLogger(nzt value)
	{
		logger = value;
	}

	public void Bind(StyleSheet sheet, string text)
	{
		ValueApplier applier = new ValueApplier();
		applier.Owner = this;
		applier.PropertyName = text;
		// Sheets with no address have their text parsed in place. Sheets with an address go
		// through namespaceCache, so ValueApplier parses the text against a resolver rebased on
		// that address.
		if (sheet.__ne2b69954721615d70ea5ddd4() == null)
		{
			declarationFactory.Create(this).LoadStyleSheetText(sheet, applier.PropertyName);
		}
		else
		{
			namespaceCache.ApplyRule((CssParent)(object)sheet, new Action<StyleSheet>(applier.ApplyValue));
		}
	}

	public ICssStyleDeclaration GetPathByName(string text, Element6 element)
	{
		return declarationFactory.Create(this, element).ParseStyleDeclarations(text);
	}

	public ElementList2 GetSpecifiedValue(string selector, Element6 element)
	{
		return declarationFactory.Create(this, element).ParseToResult(selector);
	}

	/// <summary>
	/// Indices below the built-in count are read without the lock. Any higher index must be a
	/// custom one handed out by GetPropertyIndex.
	/// </summary>
	internal string GetPropertyName(int index)
	{
		if (index < propertyHandlers.GetCount())
		{
			return propertyHandlers.Get(index).GetKeyName();
		}
		propertyLock.EnterReadLock();
		string name = customHandlers.Get(index).GetKeyName();
		propertyLock.ExitReadLock();
		return name;
	}

	/// <summary>
	/// Returns an existing index, a newly registered one, or -1. The -1 result comes only for an
	/// unknown name that does not carry the prefix while the context bit is clear.
	/// </summary>
	internal int GetPropertyIndex(string name)
	{
		int index = propertyIndices.Get(name);
		if (index != -1)
		{
			return index;
		}
		bool isCustom;
		// Names that start with the decoded prefix are always registered as ValueFunction
		// handlers. Other unknown names are registered as NamedOperand only when bit 1 of the
		// environment context is set.
		if (name.StartsWith(StringDecoder2.GetString(1580423844)))
		{
			isCustom = true;
		}
		else if ((GetEnvironment().GetContext() & (Document4)1) != (Document4)1)
		{
			return index;
		}
		else
		{
			isCustom = false;
		}
		// The upgradeable read lock admits one thread at a time to this check-then-add. A second
		// thread registering the same name therefore finds it in customPropertyIndices and gets
		// the same index.
		propertyLock.EnterUpgradeableReadLock();
		if (customPropertyIndices.ContainsKey(name))
		{
			index = customPropertyIndices.Get(name);
			propertyLock.ExitUpgradeableReadLock();
			return index;
		}
		propertyLock.EnterWriteLock();
		// New indices follow every existing one. For example, with 300 built-in and 2 custom
		// handlers, the next registered name gets 302.
		index = propertyHandlers.GetCount() + customHandlers.GetCount();
		PropertyHandlerBase handler;
		if (!isCustom)
		{
			handler = new NamedOperand(name);
		}
		else
		{
			handler = new ValueFunction(name);
		}
		customHandlers.Set(index, handler);
		customPropertyIndices.Set(name, index);
		// The locks are released in reverse order: the write lock first, then the upgradeable read
		// lock that enclosed it.
		propertyLock.ExitWriteLock();
		propertyLock.ExitUpgradeableReadLock();
		return index;
	}

	/// <summary>
	/// Maps a ValueKind2 to its property index through kindIndices. GetKerning uses this pairing
	/// with GetProperty(ValueKind2).
	/// </summary>
	public int GetPropertyIndex(ValueKind2 kind)
	{
		return kindIndices.Get(kind);
	}

	internal PropertyHandlerBase GetProperty(int index)
	{
		if (index < propertyHandlers.GetCount())
		{
			return propertyHandlers.Get(index);
		}
		propertyLock.EnterReadLock();
		PropertyHandlerBase handler = customHandlers.Get(index);
		propertyLock.ExitReadLock();
		return handler;
	}

	internal PropertyHandlerBase GetDefaultProperty()
	{
		return defaultHandler;
	}

	internal PropertyHandlerBase GetProperty(ValueKind2 kind)
	{
		return kindHandlers.Get(kind);
	}

	internal bool IsInherited(int index)
	{
		return inheritedFlags.Get(index);
	}

	/// <summary>
	/// Builds the cascaded style of an element, or of one of its pseudo-elements, into style and
	/// returns it. Non-important declarations run in this order: user-agent, attribute sheet,
	/// mutator output, document sheets, then the element's own style. Important ones then run in
	/// this order: override style, document, attribute, user-agent, then the element's own style.
	/// </summary>
	public CssStyleDeclaration ApplyAuthorCascade(CssStyleDeclaration style, Element6 element, TextBoundary pseudo)
	{
		OwnerCascadeOriginB cascade = new OwnerCascadeOriginB();
		cascade.Origin = pseudo;
		cascade.Target = style;
		// The timing callback wraps the whole cascade and is disposed just before the target is
		// returned.
		IDisposable timer = ElapsedTimer2.Measure(new Action<int>(urlResolver.GetDocument().dzpk().ewcs));
		DomDocument owner = element.OwnerDocument;
		MatchList documentMatches = null;
		MatchList userAgentMatches = null;
		MatchList attributeMatches = null;
		if (userAgentSheet.Value != null)
		{
			if (userAgentSheet.Value.hqvm.Length != 0)
			{
				userAgentMatches = CollectMatches(userAgentSheet.Value, element, cascade.Origin);
			}
		}
		if (attributeSheet != null && attributeSheet.hqvm.Length != 0)
		{
			attributeMatches = CollectMatches(attributeSheet, element, cascade.Origin);
		}
		if (owner != null)
		{
			// Document sheets are matched only when the element has an owner document.
			documentMatches = CollectMatches(owner.StyleSheets, element, cascade.Origin);
		}
		// Override declarations for this element and pseudo-element name. Only their important
		// entries are used, at the start of the important half below.
		CssStyleDeclaration overrideStyle = (CssStyleDeclaration)((IStyledElement)owner).GetOverrideStyle(element, SelectorParser.PseudoElementName(cascade.Origin));
		if (userAgentMatches != null && userAgentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, userAgentMatches, false);
		}
		if (attributeMatches != null && attributeMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, attributeMatches, false);
		}
		// Mutator output applies only to the element itself (origin 0). It is written with a null
		// importance flag, so it sits between the attribute sheet and the document sheets.
		if ((int)cascade.Origin == 0)
		{
			foreach (NodeState state in (IEnumerable<NodeState>)mutator.Process(element, new CssStyleDeclaration(this)))
			{
				cascade.Target.SetImportant(state.GetTypeCode(), state.GetData(), null);
			}
		}
		if (documentMatches != null && documentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, documentMatches, false);
		}
		cascade.Owner = element as IHasStyle2;
		Action<Func<NodeState, bool>> applyOwnerRules = new Action<Func<NodeState, bool>>(cascade.ApplyOwnerRules);
		// The filter delegate is built once and kept in a static field. This writes the element's
		// own non-important declarations after all sheet rules.
		applyOwnerRules(DeclarationFilters.NonImportantFilter ?? (DeclarationFilters.NonImportantFilter = new Func<NodeState, bool>(DeclarationFilters.Instance.IsNonImportant)));
		foreach (NodeState state in (IEnumerable<NodeState>)overrideStyle)
		{
			if (state.IsHidden())
			{
				cascade.Target.SetImportant(state.GetTypeCode(), state.GetData(), true);
			}
		}
		// The important passes walk the origins backwards: document, then attribute, then
		// user-agent.
		if (documentMatches != null && documentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, documentMatches, true);
		}
		if (attributeMatches != null && attributeMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, attributeMatches, true);
		}
		if (userAgentMatches != null && userAgentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, userAgentMatches, true);
		}
		// The element's own important declarations are written last of all.
		applyOwnerRules(DeclarationFilters.ImportantFilter ?? (DeclarationFilters.ImportantFilter = new Func<NodeState, bool>(DeclarationFilters.Instance.IsImportant)));
		timer.Dispose();
		return cascade.Target;
	}

	/// <summary>
	/// Runs the same sequence as ApplyAuthorCascade, limited to the user-agent sheet, the mutator
	/// output and the element's own style. The attribute sheet, document sheets and override style
	/// are not consulted here, and no timer runs.
	/// </summary>
	public CssStyleDeclaration ApplyUserAgentCascade(CssStyleDeclaration style, Element6 element, TextBoundary pseudo)
	{
		OwnerCascadeOriginA cascade = new OwnerCascadeOriginA();
		cascade.Origin = pseudo;
		cascade.Target = style;
		MatchList userAgentMatches = null;
		if (userAgentSheet.Value != null)
		{
			if (userAgentSheet.Value.hqvm.Length != 0)
			{
				userAgentMatches = CollectMatches(userAgentSheet.Value, element, cascade.Origin);
			}
		}
		if (userAgentMatches != null && userAgentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, userAgentMatches, false);
		}
		if ((int)cascade.Origin == 0)
		{
			foreach (NodeState state in (IEnumerable<NodeState>)mutator.Process(element, new CssStyleDeclaration(this)))
			{
				cascade.Target.SetImportant(state.GetTypeCode(), state.GetData(), null);
			}
		}
		cascade.Owner = element as IHasStyle2;
		Action<Func<NodeState, bool>> action = new Action<Func<NodeState, bool>>(cascade.ApplyOwnerRules);
		action(DeclarationFilters.NonImportantUaFilter ?? (DeclarationFilters.NonImportantUaFilter = new Func<NodeState, bool>(DeclarationFilters.Instance.IsNonImportantUa)));
		if (userAgentMatches != null && userAgentMatches.GetCount() != 0)
		{
			ApplyMatches(cascade.Target, userAgentMatches, true);
		}
		action(DeclarationFilters.ImportantUaFilter ?? (DeclarationFilters.ImportantUaFilter = new Func<NodeState, bool>(DeclarationFilters.Instance.IsImportantUa)));
		return cascade.Target;
	}

	/// <summary>
	/// Returns the computed value of one property for an element or pseudo-element and stores it on
	/// that element's computed declaration. An index of -1 (what GetPropertyIndex gives unknown
	/// names) yields null. A null element falls back to the document-level ResolveValue, with
	/// pseudo reinterpreted as a Kind.
	/// </summary>
	public CssValue3 ComputeValue(Element6 element, TextBoundary pseudo, int index)
	{
		if (index == -1)
		{
			return null;
		}
		if (element == null)
		{
			return ResolveValue((Kind)pseudo, index);
		}
		CssValue3 value;
		PropertyHandlerBase handler;
		NodeState state;
		Element6 parent;
		CssStyleDeclaration computed = ((IResourceScope)Accessors.GetState(element)).__n4dd7aadc9ca8e796bd337df2(pseudo);
		state = computed.GetOrCreateEntry(index);
		// A read-only entry already holds a final value, so it is returned without running any
		// handler.
		if (state.IsReadOnly())
		{
			return state.GetData();
		}
		value = state.GetData();
		handler = GetProperty(index);
		// Expression values are evaluated first. For handlers whose value type is 308, a null
		// result ends the call with null instead of falling through to the initial value.
		ExpressionValue expression = (object)value as ExpressionValue;
		if (expression != null)
		{
			CssValue3 evaluated = expression.Evaluate(element, pseudo, this, handler, index, computed);
			if (handler.GetValueType() == (ValueKind2)308)
			{
				if (evaluated == null)
				{
					return null;
				}
			}
			value = evaluated;
		}
		// A value needs resolving when it is an OperatorHolderBase itself, or a list containing at
		// least one such item.
		bool needsResolve;
		if ((object)value is OperatorHolderBase)
		{
			needsResolve = true;
		}
		else
		{
			CssValueList list = (object)value as CssValueList;
			needsResolve = list != null && Enumerable.Any((IEnumerable<CssValue3>)list, DeclarationFilters.PendingFilter ?? (DeclarationFilters.PendingFilter = new Func<CssValue3, bool>(DeclarationFilters.Instance.IsPending)));
		}
		if (needsResolve)
		{
			if ((object)value is OperatorHolderBase)
			{
				value = CssValue2.ResolveValue(value, new UnitScaling(), null);
			}
			else
			{
				// Lists are rebuilt item by item, so only the pending items are resolved and the
				// rest are copied across in their original order.
				CssValueList resolved = new CssValueList();
				foreach (CssValue3 item in (CssValueList)(object)value)
				{
					if ((object)item is OperatorHolderBase)
					{
						resolved.AddItem(CssValue2.ResolveValue(item, new UnitScaling(), null));
					}
					else
					{
						resolved.AddItem(item);
					}
				}
				value = resolved;
			}
		}
		StyleRule2 rule = (object)value as StyleRule2;
		if (rule != null)
		{
			value = rule.GetResolvedValue();
		}
		// A pseudo-element inherits from its own element. An element inherits from its parent
		// element, or from the shadow host when its parent node is a ShadowRootElement.
		bool forPseudo = (int)pseudo != 0;
		if (forPseudo)
		{
			parent = element;
		}
		else
		{
			parent = element.ParentElement;
			if (parent == null)
			{
				ShadowRootElement shadowRoot = (object)element.ParentNode as ShadowRootElement;
				if (shadowRoot != null)
				{
					parent = shadowRoot.Host;
				}
			}
		}
		// ValueCatalog.Palette.afpc becomes EmptyValue or afpb, depending on the handler's
		// __n9d64a99af659c8417d6daca9 flag, and then falls into the matching branch below.
		if (value == (CssValue3)ValueCatalog.Palette.afpc)
		{
			value = handler.__n9d64a99af659c8417d6daca9() ? ValueCatalog.Palette.EmptyValue : ValueCatalog.Palette.afpb;
		}
		// With no declared value, the parent's computed value is used only when the handler flag
		// is set and a parent exists; otherwise the initial value is used. EmptyValue takes the
		// parent's value whenever a parent exists, whatever the flag says. afpb always takes the
		// initial value.
		if (value == null)
		{
			if (!handler.__n9d64a99af659c8417d6daca9() || parent == null)
			{
				value = handler.GetInitialValue();
				state.SetVisible(true);
			}
			else
			{
				state.SetLocked(true);
				// For a pseudo-element, the recursion asks for its element's own value with
				// TextBoundary.Unknown. For an element, pseudo is already 0 here and is passed on
				// unchanged.
				value = forPseudo ? ComputeValue(parent, TextBoundary.Unknown, index) : ComputeValue(parent, pseudo, index);
			}
		}
		else if (value == ValueCatalog.Palette.EmptyValue)
		{
			if (parent != null)
			{
				state.SetLocked(true);
				value = forPseudo ? ComputeValue(parent, TextBoundary.Unknown, index) : ComputeValue(parent, pseudo, index);
			}
			else
			{
				value = handler.GetInitialValue();
				state.SetVisible(true);
			}
		}
		else if (value == (CssValue3)ValueCatalog.Palette.afpb)
		{
			value = handler.GetInitialValue();
			state.SetVisible(true);
		}
		IDisposable timer = ElapsedTimer2.Measure(new Action<int>(urlResolver.GetDocument().dzpk().ewcr));
		try
		{
			// If the handler throws, the error is logged and resolution is retried once with the
			// initial value. A failure in the retry propagates to the caller.
			value = handler.ResolveValue(element, this, pseudo, computed, value, index);
		}
		catch (Exception ex)
		{
			GetLogger().HandleEnd(CharUtils.FromException(ex));
			value = handler.ResolveValue(element, this, pseudo, computed, handler.GetInitialValue(), index);
			state.SetVisible(true);
		}
		// The final value is stored on the element's computed declaration under this index.
		computed.SetOwnValue(index, value);
		timer.Dispose();
		return value;
	}

	/// <summary>
	/// The collector rents an ElementCursor from a shared pool, so it is disposed right after its
	/// matches are taken.
	/// </summary>
	private MatchList CollectMatches(IStyleSheetCollection sheets, Element6 element, TextBoundary pseudo)
	{
		IRuleCollector collector = CreateCollector(element, pseudo);
		VisitSheets(sheets, collector);
		MatchList result = collector.GetMatches();
		collector.Dispose();
		return result;
	}

	private MatchList CollectMatches(StyleSheet sheet, Element6 element, TextBoundary pseudo)
	{
		IRuleCollector collector = CreateCollector(element, pseudo);
		VisitSheet(sheet, collector);
		MatchList result = collector.GetMatches();
		collector.Dispose();
		return result;
	}

	/// <summary>
	/// Gathers item records from the host's sheets through an ItemCollector3 sink and returns what
	/// that sink collected.
	/// </summary>
	public List<ItemRecord> GetGlyphList(IStyleSheetHost host)
	{
		ItemCollector3 collector = new ItemCollector3();
		VisitSheets(host.StyleSheets2, collector);
		return collector.GetItems();
	}

	internal void VisitSheets(IStyleSheetCollection sheets, IOverloadSink sink)
	{
		foreach (StyleSheet sheet in sheets)
		{
			VisitSheet(sheet, sink);
		}
	}

	/// <summary>
	/// A sheet whose media list does not match the active window is skipped together with all of
	/// its nested rules.
	/// </summary>
	internal void VisitSheet(StyleSheet sheet, IOverloadSink sink)
	{
		if (((KeyedItemList)sheet.Media).AnyMatches(GetEnvironment().GetActiveWindow()))
		{
			VisitRules(sheet.hqvm, sink);
		}
	}

	/// <summary>
	/// Rules of kinds 1 and 5 go straight to the sink. Kind 3 descends into the linked sheet when
	/// it exists and its media matches. Kind 4 descends into its nested rules when its media
	/// matches. Any other kind is ignored.
	/// </summary>
	internal void VisitRules(ICssRuleList rules, IOverloadSink sink)
	{
		foreach (ICssRule rule in rules)
		{
			switch (rule.hqzu)
			{
			case 1:
				sink.Add((CssStyleRule)rule);
				break;
			case 5:
				sink.Add((ItemRecord)rule);
				break;
			case 3:
			{
				LinkElement3 import = (LinkElement3)rule;
				if (import.StyleSheet == null || !import.GetStyleRules().AnyMatches(GetEnvironment().GetActiveWindow()))
				{
					break;
				}
				VisitSheet(import.StyleSheet, sink);
				break;
			}
			case 4:
			{
				CssStyleSheetWrapper media = (CssStyleSheetWrapper)rule;
				if (media.GetDeclarations().AnyMatches(GetEnvironment().GetActiveWindow()))
				{
					VisitRules(media.CSSRules, sink);
				}
				break;
			}
			}
		}
	}

	private MatchList MatchRules(StyleSheet sheet, Kind kind)
	{
		return MatchRules(sheet, kind, NullableText.Empty);
	}

	private MatchList MatchRules(StyleSheet sheet, Kind kind, NullableText text)
	{
		return MatchRules(sheet, kind, text, null);
	}

	/// <summary>
	/// Collects kind-6 rules for a target described by kind and text, or by step when one is given.
	/// Inside kind-4 blocks whose media matches, nested kind-6 rules are added without any selector
	/// test. Kind-3 links recurse into the linked sheet when its media matches.
	/// </summary>
	private MatchList MatchRules(StyleSheet sheet, Kind kind, NullableText text, StepExpression step)
	{
		MatchList matches = new MatchList();
		foreach (ICssRule rule in sheet.hqvm)
		{
			switch (rule.hqzu)
			{
			case 4:
			{
				CssStyleSheetWrapper media = (CssStyleSheetWrapper)rule;
				if (media.GetDeclarations().AnyMatches(GetEnvironment().GetActiveWindow()))
				{
					foreach (ICssRule nested in media.CSSRules)
					{
						if (nested.hqzu == 6)
						{
							matches.Add(new MatchedDeclaration(nested));
						}
					}
				}
				break;
			}
			case 3:
			{
				LinkElement3 import = (LinkElement3)rule;
				if (import.StyleSheet != null && import.GetStyleRules().AnyMatches(GetEnvironment().GetActiveWindow()))
				{
					MatchList imported = MatchRules(import.StyleSheet, kind, text, step);
					if (imported.GetCount() != 0)
					{
						matches.AddRange(imported);
					}
				}
				break;
			}
			case 6:
			{
				CssStyleRule2 styleRule = (CssStyleRule2)rule;
				// A rule with no selectors matches unconditionally and keeps the default
				// specificity of 0.
				if (styleRule.GetSelector().Count() == 0)
				{
					matches.Add(new MatchedDeclaration(rule));
				}
				else
				{
					// When a step is given, the cursor is built from the step alone and kind and
					// text are ignored.
					ElementCursor cursor = ((step == null) ? ElementCursor.ccsi(kind, text) : ElementCursor.ccsi(step));
					foreach (ChainWriter selector in styleRule.GetSelector())
					{
						if (tagMatcher.MatchNode(selector, cursor))
						{
							// Each matching selector adds its own entry, so a rule with two
							// matching selectors appears twice, each carrying that selector's
							// specificity.
							matches.Add(new MatchedDeclaration(selector, (ICssRule)styleRule));
						}
					}
				}
				break;
			}
			}
		}
		return matches;
	}

	/// <summary>
	/// Sorts the list in place, then writes into target every declaration whose IsHidden flag
	/// equals important. One call therefore applies one half of the cascade for one origin, lowest
	/// specificity first.
	/// </summary>
	private void ApplyMatches(CssStyleDeclaration target, MatchList matches, bool important)
	{
		matches.SortBySpecificity();
		foreach (MatchedDeclaration match in matches)
		{
			CssStyleDeclaration declarations = null;
			// The declaration block is read from a different member depending on the rule kind: 1,
			// 6 or 9.
			if (match.GetNode().hqzu == 1)
			{
				declarations = (CssStyleDeclaration)((ICssStyleRule)match.GetNode()).hqzt;
			}
			else if (match.GetNode().hqzu == 6)
			{
				declarations = (CssStyleDeclaration)((ICssPageRule)match.GetNode()).style;
			}
			else if (match.GetNode().hqzu == 9)
			{
				declarations = (CssStyleDeclaration)((ICssMarginRule)match.GetNode()).Style3;
			}
			foreach (NodeState state in (IEnumerable<NodeState>)declarations)
			{
				if (state.IsHidden() != important)
				{
					continue;
				}
				CssValue3 value = state.GetData();
				RawCssValue raw = (object)value as RawCssValue;
				// Raw values are resolved against an address. That is the rule's sheet address
				// when it has one and HasAbsoluteHref reports false for it; otherwise it is the
				// resolver's base URL.
				if (raw != null)
				{
					Url baseUrl;
					if (match.GetNode().hqzw.__ne2b69954721615d70ea5ddd4() == null)
					{
						baseUrl = urlResolver.GetBaseUrl();
					}
					else
					{
						baseUrl = new Url(match.GetNode().hqzw.__ne2b69954721615d70ea5ddd4());
						if (Url.UrlExtensions.HasAbsoluteHref(baseUrl))
						{
							baseUrl = urlResolver.GetBaseUrl();
						}
					}
					try
					{
						// A MessageCarryingException carrying the one expected detail is
						// swallowed, which leaves the raw value unresolved. Any other detail is
						// rethrown.
						value = new RawCssValue(GetEnvironment().ResolveHref(baseUrl, raw.GetStringValue()).Href);
					}
					catch (MessageCarryingException ex)
					{
						if (ex.GetDetail() != StringDecoder2.GetString(1580423871))
						{
							throw;
						}
					}
				}
				target.SetImportant(state.GetTypeCode(), value, new bool?(state.IsHidden()));
				if (linkedProperties.ContainsKey(state.GetTypeCode()))
				{
					int linked = linkedProperties[state.GetTypeCode()];
					// The linked value is derived by the source property's handler, looked up in
					// the built-in table, and written with the same importance flag.
					CssValue3 linkedValue = propertyHandlers.Get(state.GetTypeCode()).ApplyValue(value, linked, this);
					target.SetImportant(linked, linkedValue, new bool?(state.IsHidden()));
				}
			}
		}
	}

	private MatchList MatchRules(IStyleSheetCollection sheets, Kind kind, NullableText text)
	{
		MatchList matches = new MatchList();
		foreach (StyleSheet sheet in sheets)
		{
			matches.AddRange(MatchRules(sheet, kind, text));
		}
		return matches;
	}

	private MatchList MatchRules(IStyleSheetCollection sheets, Kind kind, NullableText text, StepExpression step)
	{
		MatchList matches = new MatchList();
		foreach (StyleSheet sheet in sheets)
		{
			matches.AddRange(MatchRules(sheet, kind, text, step));
		}
		return matches;
	}

	private MatchList MatchRules(IStyleSheetCollection sheets, Kind kind)
	{
		return MatchRules(sheets, kind, NullableText.Empty);
	}

	/// <summary>
	/// Non-important declarations are applied in list order (user-agent, attribute, document) and
	/// important ones in reverse. With all three lists present, that means indices 0, 1, 2 and then
	/// 2, 1, 0. A non-null step forces kind to 16.
	/// </summary>
	private CssStyleDeclaration ApplyRules(CssStyleDeclaration target, Kind kind, NullableText text, StepExpression step)
	{
		List<MatchList> matchLists = new List<MatchList>();
		kind = step != null ? (Kind)16 : kind;
		if (userAgentSheet.Value != null)
		{
			if (userAgentSheet.Value.hqvm.Length != 0)
			{
				matchLists.Add(MatchRules(userAgentSheet.Value, kind, text, step));
			}
		}
		if (attributeSheet != null && attributeSheet.hqvm.Length != 0)
		{
			matchLists.Add(MatchRules(attributeSheet, kind, text, step));
		}
		matchLists.Add(MatchRules(((IStyleSheetHost)GetDocument()).StyleSheets2, kind, text, step));
		for (int i = 0; i < matchLists.Count; i++)
		{
			ApplyMatches(target, matchLists[i], false);
		}
		for (int num = matchLists.Count - 1; num >= 0; num--)
		{
			ApplyMatches(target, matchLists[num], true);
		}
		return target;
	}

	public CssStyleDeclaration ApplyRules(CssStyleDeclaration target, Kind kind, NullableText text)
	{
		return ApplyRules(target, kind, text, null);
	}

	public CssStyleDeclaration ApplyRules(CssStyleDeclaration target, Kind kind)
	{
		return ApplyRules(target, kind, NullableText.Empty);
	}

	public CssStyleDeclaration ApplyRules(CssStyleDeclaration target, StepExpression step)
	{
		return ApplyRules(target, (Kind)16, NullableText.Empty, step);
	}

	public CssValue3 ResolveValue(Kind kind, int index)
	{
		return ResolveValue(kind, NullableText.Empty, index);
	}

	public CssValue3 ResolveValue(Kind kind, NullableText text, int index)
	{
		return ResolveValue(kind, text, null, index);
	}

	public CssValue3 ResolveValue(StepExpression step, int index)
	{
		return ResolveValue((Kind)16, NullableText.Empty, step, index);
	}

	/// <summary>
	/// Resolves a property on a document-level declaration, chosen by step and offset, by text, or
	/// by kind. The result is stored read-only so that later calls return it directly.
	/// </summary>
	private CssValue3 ResolveValue(Kind kind, NullableText text, StepExpression step, int index)
	{
		if (index == -1)
		{
			return null;
		}
		IResourceScope scope = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(GetDocument());
		CssStyleDeclaration computed;
		if (kind == (Kind)16 && step != null)
		{
			computed = scope.__n4dd7aadc9ca8e796bd337df2(step.GetStep(), step.GetOffset(), string.Empty);
		}
		else if ((object)text == (object)NullableText.Empty)
		{
			computed = scope.__n4dd7aadc9ca8e796bd337df2(kind);
		}
		else
		{
			computed = scope.__n4dd7aadc9ca8e796bd337df2(text.GetText(), kind);
		}
		NodeState state = computed.FindEntryById(index);
		if (state != null && state.IsReadOnly())
		{
			return state.GetData();
		}
		if (state == null)
		{
			state = computed.GetOrCreateEntry(index);
		}
		PropertyHandlerBase handler = GetProperty(index);
		CssValue3 value = state.GetData();
		// Unlike ComputeValue, there is no inheritance here; a missing value simply becomes the
		// handler's initial value.
		if (value == null)
		{
			value = handler.GetInitialValue();
		}
		try
		{
			value = handler.ResolveValue(null, this, (TextBoundary)kind, computed, value, index);
		}
		catch (Exception ex)
		{
			GetLogger().HandleEnd(CharUtils.FromException(ex));
			value = handler.ResolveValue(null, this, (TextBoundary)kind, computed, handler.GetInitialValue(), index);
		}
		state.SetDataAndReadOnly(value);
		return value;
	}

	private MatchList MatchNamedRules(string name, IStyleSheetCollection sheets, Kind kind)
	{
		MatchList matches = new MatchList();
		foreach (StyleSheet sheet in sheets)
		{
			matches.AddRange(MatchNamedRules(name, sheet, kind));
		}
		return matches;
	}

	/// <summary>
	/// For each kind-6 rule matched against kind, adds the nested context rules whose Name equals
	/// name. Each one takes the rule's matching-selector specificity, or 0 when the rule has no
	/// selectors.
	/// </summary>
	private MatchList MatchNamedRules(string name, StyleSheet sheet, Kind kind)
	{
		MatchList matches = new MatchList();
		MatchList candidates = MatchRules(sheet, kind);
		if (candidates.GetCount() != 0)
		{
			foreach (MatchedDeclaration candidate in candidates)
			{
				CssStyleRule2 styleRule = (CssStyleRule2)candidate.GetNode();
				foreach (StyleRule nested in styleRule.GetContext())
				{
					if (nested.Name.Equals(name))
					{
						if (styleRule.GetSelector().Count() > 0)
						{
							ElementCursor cursor = ElementCursor.ccsi(kind);
							foreach (ChainWriter selector in styleRule.GetSelector())
							{
								if (tagMatcher.MatchNode(selector, cursor))
								{
									matches.Add(new MatchedDeclaration(selector, (ICssRule)nested));
								}
							}
							continue;
						}
						matches.Add(new MatchedDeclaration((ICssRule)nested));
					}
				}
			}
		}
		return matches;
	}

	/// <summary>
	/// Applies named nested rules with the same order as ApplyRules: non-important in user-agent,
	/// attribute, document order, then important in reverse.
	/// </summary>
	public CssStyleDeclaration ApplyNamedProperty(CssStyleDeclaration target, string name, Kind kind)
	{
		List<MatchList> matchLists = new List<MatchList>();
		if (userAgentSheet.Value != null)
		{
			if (userAgentSheet.Value.hqvm.Length != 0)
			{
				matchLists.Add(MatchNamedRules(name, userAgentSheet.Value, kind));
			}
		}
		if (attributeSheet != null && attributeSheet.hqvm.Length != 0)
		{
			matchLists.Add(MatchNamedRules(name, attributeSheet, kind));
		}
		matchLists.Add(MatchNamedRules(name, ((IStyleSheetHost)GetDocument()).StyleSheets2, kind));
		int num = 0;
		while (num < matchLists.Count)
		{
			ApplyMatches(target, matchLists[num], false);
			num++;
		}
		for (int num2 = matchLists.Count - 1; num2 >= 0; num2--)
		{
			ApplyMatches(target, matchLists[num2], true);
		}
		return target;
	}

	/// <summary>
	/// Resolves one property directly on the given declaration with TextBoundary.Unknown. Read-only
	/// entries short-circuit, null becomes the initial value, and the result is marked read-only.
	/// </summary>
	public CssValue3 ComputeValueFor(CssStyleDeclaration style, Kind kind, int index)
	{
		CssStyleDeclaration declarations = style;
		NodeState state = declarations.FindEntryById(index);
		if (state != null)
		{
			if (state.IsReadOnly())
			{
				return state.GetData();
			}
		}
		if (state == null)
		{
			state = declarations.GetOrCreateEntry(index);
		}
		PropertyHandlerBase handler = GetProperty(index);
		CssValue3 value = state.GetData();
		if (value == null)
		{
			value = handler.GetInitialValue();
		}
		try
		{
			value = handler.ResolveValue(null, this, TextBoundary.Unknown, declarations, value, index);
		}
		catch (Exception ex)
		{
			GetLogger().HandleEnd(CharUtils.FromException(ex));
			value = handler.ResolveValue(null, this, TextBoundary.Unknown, declarations, handler.GetInitialValue(), index);
		}
		state.SetDataAndReadOnly(value);
		return value;
	}

	/// <summary>
	/// Returns the document's declarations for kinds 1, 2 and 4, each fetched from the document
	/// scope.
	/// </summary>
	public Dictionary<Kind, CssStyleDeclaration> GetPseudoElementStyles(DomDocument owner)
	{
		IResourceScope scope = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(owner);
		return new Dictionary<Kind, CssStyleDeclaration>
		{
			{
				(Kind)1,
				scope.__n4dd7aadc9ca8e796bd337df2((Kind)1)
			},
			{
				(Kind)2,
				scope.__n4dd7aadc9ca8e796bd337df2((Kind)2)
			},
			{
				(Kind)4,
				scope.__n4dd7aadc9ca8e796bd337df2((Kind)4)
			}
		};
	}

	/// <summary>
	/// Walks the selectors of every kind-6 rule in the user-agent, attribute and document sheets.
	/// It returns one declaration per distinct step, offset and empty-string key, and the first
	/// declaration stored for a key is kept.
	/// </summary>
	public Dictionary<Tuple<int, int, string>, CssStyleDeclaration> GetGlyphTupleMap(DomDocument owner)
	{
		StyleCollector collector = new StyleCollector();
		collector.resolver = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(owner);
		collector.MediaStyles = new Dictionary<Tuple<int, int, string>, CssStyleDeclaration>();
		collector.DefaultStyles = new Dictionary<Kind, CssStyleDeclaration>();
		Action<StyleSheet> action = new Action<StyleSheet>(collector.CollectRule);
		if (userAgentSheet.Value != null)
		{
			if (Enumerable.Count<ICssRule>((IEnumerable<ICssRule>)userAgentSheet.Value.hqvm) > 0)
			{
				action.Invoke(userAgentSheet.Value);
			}
		}
		if (attributeSheet != null && Enumerable.Count<ICssRule>((IEnumerable<ICssRule>)attributeSheet.hqvm) > 0)
		{
			action.Invoke(attributeSheet);
		}
		foreach (StyleSheet sheet in ((IStyleSheetHost)GetDocument()).StyleSheets2)
		{
			action.Invoke(sheet);
		}
		return collector.MediaStyles;
	}

	/// <summary>
	/// Kinds 8 and 0 have no named declaration, so null is returned for them.
	/// </summary>
	public CssStyleDeclaration GetNamedPseudoStyle(DomDocument owner, string name, Kind kind)
	{
		IResourceScope scope = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(owner);
		if (kind == (Kind)8 || (int)kind == 0)
		{
			return null;
		}
		return scope.__n4dd7aadc9ca8e796bd337df2(name, kind);
	}

	public CssStyleDeclaration GetGlyphAt(DomDocument owner, int index)
	{
		IResourceScope scope = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(owner);
		return scope.__n4dd7aadc9ca8e796bd337df2(index, string.Empty, (IFontCatalog2)this);
	}

	/// <summary>
	/// Scans only the top-level kind-6 rules of the document sheets, without media checks or
	/// descent into kind-3 or kind-4 rules. It returns true at the first selector that matches the
	/// kind.
	/// </summary>
	public bool HasMatchingRules(Kind kind)
	{
		ElementCursor cursor = ElementCursor.ccsi(kind);
		foreach (StyleSheet sheet in ((IStyleSheetHost)GetDocument()).StyleSheets2)
		{
			if (sheet == null)
			{
				continue;
			}
			foreach (ICssRule rule in sheet.hqvm)
			{
				if (rule.hqzu == 6)
				{
					CssStyleRule2 styleRule = (object)rule as CssStyleRule2;
					if (styleRule != null)
					{
						foreach (ChainWriter selector in styleRule.GetSelector())
						{
							if (tagMatcher.MatchNode(selector, cursor))
							{
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true when any media-matching document, user-agent or attribute sheet holds a
	/// declaration value for which ValueUsesCounter is true. Document sheets are checked first.
	/// </summary>
	public bool IsFixedPitch()
	{
		foreach (StyleSheet sheet in ((IStyleSheetHost)GetDocument()).StyleSheets2)
		{
			if (sheet == null)
			{
				continue;
			}
			if (SheetUsesCounter(sheet))
			{
				return true;
			}
		}
		if (userAgentSheet.Value != null && SheetUsesCounter(userAgentSheet.Value))
		{
			return true;
		}
		if (attributeSheet != null && SheetUsesCounter(attributeSheet))
		{
			return true;
		}
		return false;
	}

	private bool SheetUsesCounter(StyleSheet sheet)
	{
		KeyedItemList media = (KeyedItemList)sheet.Media;
		if (!media.AnyMatches(GetEnvironment().GetActiveWindow()))
		{
			return false;
		}
		return RulesUseCounter(sheet.hqvm);
	}

	/// <summary>
	/// Descends into linked sheets and into kind-4 blocks whose media matches. For kind 6, it
	/// checks the rule's own style and then each nested context rule's style.
	/// </summary>
	private bool RulesUseCounter(ICssRuleList rules)
	{
		foreach (ICssRule rule in rules)
		{
			switch (rule.hqzu)
			{
			case 3:
			{
				LinkElement3 import = (LinkElement3)rule;
				if (import.StyleSheet != null && SheetUsesCounter(import.StyleSheet))
				{
					return true;
				}
				break;
			}
			case 4:
			{
				CssStyleSheetWrapper media = (CssStyleSheetWrapper)rule;
				if (media.GetDeclarations().AnyMatches(GetEnvironment().GetActiveWindow()) && RulesUseCounter(media.CSSRules))
				{
					return true;
				}
				break;
			}
			case 1:
				if (DeclarationUsesCounter((CssStyleDeclaration)((CssStyleRule)rule).Style))
				{
					return true;
				}
				break;
			case 6:
			{
				CssStyleRule2 styleRule = (CssStyleRule2)rule;
				if (DeclarationUsesCounter((CssStyleDeclaration)styleRule.Style))
				{
					return true;
				}
				foreach (StyleRule nested in styleRule.GetContext())
				{
					if (DeclarationUsesCounter((CssStyleDeclaration)nested.Style))
					{
						return true;
					}
				}
				break;
			}
			}
		}
		return false;
	}

	private static bool DeclarationUsesCounter(CssStyleDeclaration declaration)
	{
		if (declaration == null)
		{
			return false;
		}
		foreach (NodeState state in (IEnumerable<NodeState>)declaration)
		{
			if (ValueUsesCounter(state.GetData()))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches a primitive of type 25 whose counter identifier equals one decoded string. Lists are
	/// searched recursively, so a nested list item also counts.
	/// </summary>
	private static bool ValueUsesCounter(CssValue3 value)
	{
		if (value == null)
		{
			return false;
		}
		CssPrimitiveValue primitive = (object)value as CssPrimitiveValue;
		if (primitive != null && primitive.PrimitiveType == 25)
		{
			CounterDefinition counter = primitive.GetCounterValue();
			if (counter == null)
			{
				return false;
			}
			return counter.Identifier == StringDecoder2.GetString(1580669776);
		}
		CssValueList list = (object)value as CssValueList;
		if (list != null)
		{
			foreach (CssValue3 item in list)
			{
				if (ValueUsesCounter(item))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Built on first call and then reused. Registration reads the document sheets at that moment,
	/// so rules added later are not registered.
	/// </summary>
	public CounterCollection GetMetrics()
	{
		if (counters == null)
		{
			counters = new CounterCollection(entryLookup);
			RegisterCounters();
		}
		return counters;
	}

	public CssStyleDeclaration GetGlyphByChar(Element6 element, TextBoundary pseudo)
	{
		return new qh(element, pseudo);
	}

	public CssStyleDeclaration Combine(CssStyleDeclaration first, CssStyleDeclaration second)
	{
		return new UnionLookup(first, second);
	}

	public CssStyleDeclaration GetGlyphByName(DomDocument owner, string name)
	{
		return new NamedScriptLookup(owner, name);
	}

	public CssStyleDeclaration CreateChildList(Element6 element)
	{
		return new ChildNodeList(element);
	}

	/// <summary>
	/// Resolves the initial value of the property for this kind with no element, engine or
	/// declaration.
	/// </summary>
	public CssValue3 GetKerning(ValueKind2 kind)
	{
		PropertyHandlerBase handler = GetProperty(kind);
		return handler.ResolveValue(null, null, TextBoundary.Unknown, null, handler.GetInitialValue(), GetPropertyIndex(kind));
	}

	/// <summary>
	/// Counts built-in plus custom handlers under the read lock, because a concurrent registration
	/// can grow the custom table.
	/// </summary>
	public int GetGlyphCount()
	{
		propertyLock.EnterReadLock();
		int count = propertyHandlers.GetCount() + customHandlers.GetCount();
		propertyLock.ExitReadLock();
		return count;
	}

	/// <summary>
	/// Replaces the attribute sheet with a fresh one parsed from text. Cascades that run afterwards
	/// use the new sheet.
	/// </summary>
	public void SetStyleAttribute(string text)
	{
		attributeSheet = ComputeStyle();
		Bind(attributeSheet, text);
	}

	internal IFontLookup2 GetValueConverter()
	{
		return valueConverter;
	}

	private void RegisterCounters()
	{
		foreach (StyleSheet sheet in ((IStyleSheetHost)document).StyleSheets2)
		{
			RegisterSheetCounters(sheet);
		}
	}

	/// <summary>
	/// Kind-11 rules are registered. Top-level sheets are scanned whatever their media, while
	/// linked sheets are scanned only when their media matches.
	/// </summary>
	private void RegisterSheetCounters(StyleSheet sheet)
	{
		foreach (ICssRule rule in sheet.hqvm)
		{
			switch (rule.hqzu)
			{
			case 11:
				counters.Register((CounterDescriptor)rule);
				break;
			case 3:
			{
				LinkElement3 import = (LinkElement3)rule;
				if (import.StyleSheet != null && import.GetStyleRules().AnyMatches(GetEnvironment().GetActiveWindow()))
				{
					RegisterSheetCounters(import.StyleSheet);
				}
				break;
			}
			}
		}
	}

	/// <summary>
	/// Returns a new declaration bound to this engine.
	/// </summary>
	public ICssStyleDeclaration GetPathById(Element6 element, string pseudo)
	{
		return new CssStyleDeclaration(this);
	}

	/// <summary>
	/// Reads only the first token of name and returns null unless it is a number or a dimension.
	/// The value maps to one of seven decoded strings.
	/// </summary>
	public string NormalizeName(string name)
	{
		using (TextParser text = new TextParser(name))
		{
			XPathContext context = parser.gbml();
			using (CssTokenizer tokenizer = new CssTokenizer((RowCursor)text, context.GetResolver(), context.GetSchema(), context.GetOptions()))
			{
				using (TokenCursor tokens = tokenizer.Tokenize())
				{
					Token3 token = tokens.Next();
					if (token.ctoo != TokenKind6.Number && token.ctoo != TokenKind6.Dimension)
					{
						return null;
					}
					// Fixed or auto tokens are shifted by 3 before truncation toward zero. For
					// example, a fixed 2 gives 5, a fixed -1 gives 2, and a plain 2.7 gives 2.
					int size = (token.IsFixed() || token.IsAuto()) ? ((int)(3.0 + token.GetNumber())) : ((int)token.GetNumber());
					switch (size)
					{
					case 1:
						return StringDecoder2.GetString(1580657219);
					case 2:
						return StringDecoder2.GetString(1580657278);
					case 3:
						return StringDecoder2.GetString(1580679283);
					case 4:
						return StringDecoder2.GetString(1580657266);
					case 5:
						return StringDecoder2.GetString(1580657177);
					case 6:
						return StringDecoder2.GetString(1580657190);
					case 7:
						return StringDecoder2.GetString(1580456300);
					default:
						// Sizes below 1 map to the same string as size 2, and sizes above 7 map to
						// the same string as size 7.
						return (size < 1) ? StringDecoder2.GetString(1580657278) : StringDecoder2.GetString(1580456300);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the shorthand keys whose member list contains name. A key that is itself listed
	/// under another shorthand is replaced by that outer shorthand, found recursively. For example,
	/// with A listing x and B listing A, expanding x yields B, not A.
	/// </summary>
	internal List<string> ExpandShorthand(string name)
	{
		ShorthandFilter filter = new ShorthandFilter();
		filter.Name = name;
		List<string> list = new List<string>();
		foreach (KeyValuePair<string, string[]> item in shorthands.Where(filter.Predicate ?? (filter.Predicate = new Func<KeyValuePair<string, string[]>, bool>(filter.HasName))))
		{
			ShorthandEntry entry = new ShorthandEntry();
			entry.Entry = item;
			if (shorthands.Any(new Func<KeyValuePair<string, string[]>, bool>(entry.ContainsName)))
			{
				list.AddRange(ExpandShorthand(entry.Entry.Key));
				continue;
			}
			list.Add(entry.Entry.Key);
		}
		// With more than one result, the list is ordered by a comparer that is given each key's
		// member count.
		if (list.Count > 1)
		{
			Dictionary<string, int> sizes = new Dictionary<string, int>();
			foreach (string key in list)
			{
				string[] array = shorthands[key];
				sizes[key] = array.Length;
			}
			list.Sort(new PrefixedStringComparer(sizes));
		}
		return list;
	}

	private IRuleCollector CreateCollector(Element6 element, TextBoundary pseudo)
	{
		return new RuleCollector(element, pseudo, tagMatcher);
	}

	/// <summary>
	/// Tree-walker filter: returns 1 for elements matching any of the selectors, and 3 for every
	/// other node, including non-elements.
	/// </summary>
	private sealed class SelectorNodeFilter : NodeFlagSource
	{
		private readonly ElementList2 selectors;

		private readonly TagMatcher matcher;

		public SelectorNodeFilter(ElementList2 selectors, TagMatcher matcher)
		{
			this.selectors = selectors;
			this.matcher = matcher;
		}

		public override short ResolveKind(Node4 node)
		{
			if (node.NodeType != 1)
			{
				return 3;
			}
			if (matcher.MatchNodes(selectors, ElementCursor.ccsi((Element6)node)))
			{
				return 1;
			}
			return 3;
		}
	}

	/// <summary>
	/// Holds the state of one ApplyUserAgentCascade call. ApplyOwnerRules writes the owner's own
	/// declarations that pass the filter, but only for the element itself (Origin 0) and only when
	/// its style is not empty.
	/// </summary>
	private sealed class OwnerCascadeOriginA
	{
		public IHasStyle2 Owner;

		public TextBoundary Origin;

		public CssStyleDeclaration Target;

		internal void ApplyOwnerRules(Func<NodeState, bool> filter)
		{
			if (Owner == null || (int)Origin != 0)
			{
				return;
			}
			CssStyleDeclaration style = (CssStyleDeclaration)Owner.Style2;
			if (style.Length == 0)
			{
				return;
			}
			foreach (NodeState state in Enumerable.Where((IEnumerable<NodeState>)style, filter))
			{
				Target.SetImportant(state.GetTypeCode(), state.GetData(), new bool?(state.IsHidden()));
			}
		}
	}

	/// <summary>
	/// Holds the state of one ApplyAuthorCascade call, with the same ApplyOwnerRules logic as
	/// OwnerCascadeOriginA.
	/// </summary>
	private sealed class OwnerCascadeOriginB
	{
		public IHasStyle2 Owner;

		public TextBoundary Origin;

		public CssStyleDeclaration Target;

		internal void ApplyOwnerRules(Func<NodeState, bool> filter)
		{
			if (Owner == null || (int)Origin != 0)
			{
				return;
			}
			CssStyleDeclaration style = (CssStyleDeclaration)Owner.Style2;
			if (style.Length == 0)
			{
				return;
			}
			foreach (NodeState state in Enumerable.Where((IEnumerable<NodeState>)style, filter))
			{
				Target.SetImportant(state.GetTypeCode(), state.GetData(), new bool?(state.IsHidden()));
			}
		}
	}

	/// <summary>
	/// Pairs a rule with the specificity of the selector that matched it. The one-argument
	/// constructor leaves the specificity at 0.
	/// </summary>
	private sealed class MatchedDeclaration
	{
		private ICssRule rule;

		private readonly int specificity;

		public MatchedDeclaration(ICssRule rule)
		{
			this.rule = rule;
		}

		public MatchedDeclaration(ChainWriter selector, ICssRule rule)
		{
			this.rule = rule;
			specificity = selector.GetSchema().eknd();
		}

		public ICssRule GetNode()
		{
			return rule;
		}

		public int GetSpecificity()
		{
			return specificity;
		}
	}

	private sealed class MatchList : IEnumerable<MatchedDeclaration>, IEnumerable
	{
		private List<MatchedDeclaration> items = new List<MatchedDeclaration>();

		public IEnumerator<MatchedDeclaration> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(MatchedDeclaration match)
		{
			items.Add(match);
		}

		public int GetCount()
		{
			return items.Count;
		}

		internal void AddRange(MatchList other)
		{
			foreach (MatchedDeclaration match in other)
			{
				items.Add(match);
			}
		}

		/// <summary>
		/// Stable insertion sort by ascending specificity, where equal values keep their insertion
		/// order. For example, 10, 1, 10, 5 becomes 1, 5, 10, 10, with the first 10 still ahead of
		/// the second.
		/// </summary>
		internal void SortBySpecificity()
		{
			if (items.Count == 0)
			{
				return;
			}
			MatchedDeclaration[] copy = new MatchedDeclaration[items.Count];
			items.CopyTo(copy);
			items.Clear();
			items.Insert(0, copy[0]);
			for (int i = 1; i < copy.Length; i++)
			{
				MatchedDeclaration current = copy[i];
				int specificity = current.GetSpecificity();
				int j = i - 1;
				while (j >= 0 && items[j].GetSpecificity() > specificity)
				{
					j--;
				}
				items.Insert(j + 1, current);
			}
		}
	}

	/// <summary>
	/// Predicates handed to LINQ and to ApplyOwnerRules. The static delegate fields are filled the
	/// first time each one is used at its call site.
	/// </summary>
	private sealed class DeclarationFilters
	{
		public static Func<NodeState, bool> NonImportantFilter;

		public static Func<NodeState, bool> ImportantFilter;

		public static Func<NodeState, bool> NonImportantUaFilter;

		public static Func<NodeState, bool> ImportantUaFilter;

		public static Func<CssValue3, bool> PendingFilter;

		public static readonly DeclarationFilters Instance = new DeclarationFilters();

		internal bool IsNonImportant(NodeState state)
		{
			return !state.IsHidden();
		}

		internal bool IsImportant(NodeState state)
		{
			return state.IsHidden();
		}

		internal bool IsNonImportantUa(NodeState state)
		{
			return !state.IsHidden();
		}

		internal bool IsImportantUa(NodeState state)
		{
			return state.IsHidden();
		}

		internal bool IsPending(CssValue3 value)
		{
			return (object)value is OperatorHolderBase;
		}
	}

	/// <summary>
	/// Predicate that is true when a shorthand's member list contains Entry's key. ExpandShorthand
	/// uses it to detect nested shorthands.
	/// </summary>
	private sealed class ShorthandEntry
	{
		public KeyValuePair<string, string[]> Entry;

		internal bool ContainsName(KeyValuePair<string, string[]> pair)
		{
			return Enumerable.Contains(pair.Value, Entry.Key);
		}
	}

	/// <summary>
	/// Carries the engine and text for Bind's deferred path. It parses into the sheet with a
	/// resolver rebased on the sheet's address.
	/// </summary>
	private sealed class ValueApplier
	{
		public StyleEngine Owner;

		public string PropertyName;

		internal void ApplyValue(StyleSheet sheet)
		{
			declarationFactory.Create(Owner, Owner.urlResolver.WithHref(sheet.__ne2b69954721615d70ea5ddd4())).LoadStyleSheetText(sheet, PropertyName);
		}
	}

	/// <summary>
	/// Creates a sheet through ComputeStyle and binds one of two decoded texts, depending on
	/// whether the document's phase equals 1.
	/// </summary>
	private sealed class SheetFactory
	{
		public StyleEngine Engine;

		public DomDocument Document;

		internal StyleSheet CreateSheet()
		{
			StyleSheet sheet = Engine.ComputeStyle();
			string text = (Accessors.GetPhase(Document) == (DocumentLocator)1) ? StringDecoder2.GetString(1580420486) : StringDecoder2.GetString(1580430166);
			Engine.Bind(sheet, text);
			return sheet;
		}
	}

	/// <summary>
	/// Sink for VisitSheets that tests each selector of every kind-1 rule against one element. Item
	/// records are ignored.
	/// </summary>
	private sealed class RuleCollector : IRuleCollector, IOverloadSink, IDisposable
	{
		private readonly TagMatcher matcher;

		private readonly ElementCursor cursor;

		private MatchList matches;

		public RuleCollector(Element6 element, TextBoundary pseudo, TagMatcher matcher)
		{
			this.matcher = matcher;
			// The cursor is taken from a shared pool and returned by Dispose, so the collector
			// must not be used after it is disposed.
			cursor = ElementCursor.Pool.GetValue();
			cursor.ccsj(element, pseudo);
			SetMatches(new MatchList());
		}

		public MatchList GetMatches()
		{
			return matches;
		}

		private void SetMatches(MatchList value)
		{
			matches = value;
		}

		public void Add(CssStyleRule rule)
		{
			ElementList2 selectors = rule.GetSelector();
			for (int count = selectors.Count(), i = 0; i < count; i++)
			{
				ChainWriter selector = selectors[i];
				if (matcher.MatchNode(selector, cursor))
				{
					GetMatches().Add(new MatchedDeclaration(selector, (ICssRule)rule));
				}
			}
		}

		public void Add(ItemRecord record)
		{
		}

		public void Dispose()
		{
			ElementCursor.Pool.SetValue(cursor);
		}
	}

	/// <summary>
	/// Collector behind GetGlyphTupleMap. It fills MediaStyles from selector nodes with an Argument
	/// and fills DefaultStyles for kinds 1, 2 and 4.
	/// </summary>
	private sealed class StyleCollector
	{
		public IResourceScope resolver;

		public Dictionary<Tuple<int, int, string>, CssStyleDeclaration> MediaStyles;

		public Dictionary<Kind, CssStyleDeclaration> DefaultStyles;

		internal void CollectRule(StyleSheet sheet)
		{
			if (sheet == null)
			{
				return;
			}
			foreach (ICssRule rule in sheet.hqvm)
			{
				if (rule.hqzu != 6)
				{
					continue;
				}
				CssStyleRule2 styleRule = (object)rule as CssStyleRule2;
				if (styleRule == null)
				{
					continue;
				}
				foreach (ChainWriter selector in styleRule.GetSelector())
				{
					// Walks the selector chain from its last node back through Previous. The scope
					// lookup runs for every node, even when its key is already stored.
					for (SelectorNode node = selector.node; node != null; node = node.Previous)
					{
						if (node.Argument != null)
						{
							int step = node.Argument.GetStep();
							int offset = node.Argument.GetOffset();
							CssStyleDeclaration style = resolver.__n4dd7aadc9ca8e796bd337df2(step, offset, string.Empty);
							Tuple<int, int, string> key = Tuple.Create(step, offset, string.Empty);
							if (!MediaStyles.ContainsKey(key))
							{
								MediaStyles.Add(key, style);
							}
						}
						else
						{
							Kind kind = node.GetNthKind();
							if (kind == (Kind)1 || kind == (Kind)2 || kind == (Kind)4)
							{
								CssStyleDeclaration style = resolver.__n4dd7aadc9ca8e796bd337df2(kind);
								if (!DefaultStyles.ContainsKey(kind))
								{
									DefaultStyles.Add(kind, style);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Predicate that is true when a shorthand's member list contains Name. The delegate is kept in
	/// Predicate so that it is built only once per filter.
	/// </summary>
	private sealed class ShorthandFilter
	{
		public string Name;

		public Func<KeyValuePair<string, string[]>, bool> Predicate;

		internal bool HasName(KeyValuePair<string, string[]> pair)
		{
			return Enumerable.Contains(pair.Value, Name);
		}
	}

	/// <summary>
	/// A rule sink that also owns pooled resources; callers read GetMatches and then dispose it.
	/// </summary>
	private interface IRuleCollector : IOverloadSink, IDisposable
	{
		MatchList GetMatches();
	}
}
