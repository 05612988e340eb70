/*
 * Resolves the value for one name code inside a ParseContext. It tries a matching provider, then
 * the context's own value, fallback nodes, the provider, and finally the parent context. If that
 * fails, Resolve can evaluate the target text: either a marker text that reads a context variable,
 * or a definition or alias-mapped formula evaluated in a ScopeContext over this node. Target
 * results pass through ApplyResult and are cached on the node unless noCache is set. Definitions,
 * aliases and the fallback array are created only when first added.
 */
using System;
using System.Collections.Generic;

internal class ResolverNode {
    /// <summary>
    /// Used whole as the key for context lookups. When the target is the marker text, the low 9
    /// bits (mask 511) pick a context variable and the bits above them, unshifted, act as an item
    /// index.
    /// </summary>
    internal int nameCode;
    private System.Collections.Generic.Dictionary<string, Value2> definitions;
    private System.Collections.Generic.Dictionary<string, string> aliases;
    protected string target;
    protected bool noCache;
    internal bool marked;
    /// <summary>
    /// Up to three fallback nodes filled from the front; the first null slot ends the list for
    /// ResolveFromChildren.
    /// </summary>
    private ResolverNode[] fallbacks;
    private IShapeTransformer resolver;
    /// <summary>
    /// Set by ResolveTarget unless noCache is true. Once set it is returned for every later
    /// context, and CopyFrom does not copy it.
    /// </summary>
    protected Value2 cachedResult;
    protected RangeFilter2 provider;
    private bool canLookupParent = true;
    private int orderIndex = -1;

    public ResolverNode(int nameCode) {
        this.nameCode = nameCode;
    }

    public int GetNameCode() {
        return nameCode;
    }

    /// <summary>
    /// Copies settings into fresh arrays and dictionaries so later adds on either node do not
    /// affect the other. The fallback nodes and stored values themselves stay shared. nameCode,
    /// resolver, provider, marked and cachedResult are not copied, and containers that are null on
    /// the source leave this node's own in place.
    /// </summary>
    public virtual void CopyFrom(ResolverNode source) {
        noCache = source.noCache;
        canLookupParent = source.canLookupParent;
        target = source.target;
        orderIndex = source.orderIndex;
        if (source.fallbacks != null) {
            fallbacks = new ResolverNode[source.fallbacks.Length];
            System.Array.Copy(source.fallbacks, 0, fallbacks, 0, fallbacks.Length);
        }
        if (source.definitions != null) {
            definitions = new System.Collections.Generic.Dictionary<string, Value2>(source.definitions);
        }
        if (source.aliases != null) {
            aliases = new System.Collections.Generic.Dictionary<string, string>(source.aliases);
        }
    }

    public void SetCanLookupParent(bool value) {
        canLookupParent = value;
    }

    public void AddAlias(string name, string alias) {
        if (aliases == null) {
            aliases = new System.Collections.Generic.Dictionary<string, string>();
        }
        aliases[name] = alias;
    }

    public void AddDefinition(string name, Value2 value) {
        if (definitions == null) {
            definitions = new System.Collections.Generic.Dictionary<string, Value2>();
        }
        definitions[name] = value;
    }

    public virtual void ThrowUnsupported(ResolverNode node) {
        throw new System.Exception(StringDecoder2.DecodeString(1579546463) + GetType().Name);
    }

    public virtual ResolverNode LoadChild(int index) {
        throw new System.Exception(StringDecoder2.DecodeString(1579546488));
    }

    /// <summary>
    /// Allocates three slots on first use and puts the node in the first empty one; once all three
    /// are full, further nodes are dropped without error.
    /// </summary>
    public void AddFallback(ResolverNode node) {
        if (fallbacks == null) {
            fallbacks = new ResolverNode[3];
        }
        for (int i = 0; i < fallbacks.Length; i++) {
            if (fallbacks[i] == null) {
                fallbacks[i] = node;
                return;
            }
        }
    }

    public void SetResolver(IShapeTransformer value) {
        resolver = value;
    }

    public void SetTarget(string value) {
        target = value;
    }

    public void SetTarget(string value, bool disableCache) {
        target = value;
        noCache = disableCache;
    }

    public void SetOrderIndex(int value) {
        orderIndex = value;
    }

    public void SetMarked(bool value) {
        marked = value;
    }

    public void SetProvider(RangeFilter2 value) {
        provider = value;
    }

    public virtual Value2 ResolveSelf() {
        return null;
    }

    public Value2 ResolveReference(ParseContext context, bool lookupParent) {
        Value2 result = null;
        // A provider that matches the context takes precedence and skips both the context's own
        // value and the fallback nodes.
        if (provider != null && provider.IsMatch(context)) {
            result = provider.Filter(context);
        } else {
            result = context.LookupValue(nameCode);
            if (result == null) {
                result = ResolveFromChildren(context);
            }
            // A provider that exists but did not match is still asked through ResolveFromProvider,
            // as the last step before the parent.
            if (result == null) {
                result = ResolveFromProvider(context);
            }
        }
        // The parent is consulted only when nothing was found, the caller asked for it, a parent
        // exists and this node allows it.
        if (result == null & lookupParent) {
            ParseContext parent = context.GetParent();
            if (parent != null && CanLookupParent()) {
                result = parent.FindValue(nameCode, true, false);
            }
        }
        return result;
    }

    public virtual Value2 Resolve(int index, ParseContext context, bool lookupParent, bool resolveTarget) {
        Value2 result = ResolveReference(context, lookupParent);
        // The target text is evaluated only when every reference lookup returned null and the
        // caller allows it.
        if (result == null & resolveTarget) {
            result = ResolveTarget(context);
        }
        return result;
    }

    public bool CanLookupParent() {
        return canLookupParent;
    }

    public virtual IMeasurable2 CreateOrderedView(ParseContext context) {
        // -1 is the unset default and means no ordered view.
        if (orderIndex == -1) {
            return null;
        }
        return new BindingTarget(context, orderIndex);
    }

    public Value2 GetItemAt(Value2 value, int index) {
        // Expects the value's content to be an IIndexedStore; any other content makes the cast
        // throw InvalidCastException.
        IIndexedStore store = (IIndexedStore)value.GetContent();
        return store.GetItem(index);
    }

    internal virtual Value2 SetItemAt(Value2 value, int index, Value2 item) {
        IIndexedStore store = (IIndexedStore)value.GetContent();
        store.SetItem(index, item, false);
        return value;
    }

    public virtual Value2 ResolveTarget(ParseContext context) {
        // The cache is not keyed by context, so with caching on, the first context's result is
        // returned for later contexts too.
        if (cachedResult != null) {
            return cachedResult;
        }
        Value2 result = ResolveTarget(context, target, context.GetCurrentNode());
        if (!noCache) {
            cachedResult = result;
        }
        return result;
    }

    public virtual Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node) {
        Value2 result = null;
        string expression = text;
        try {
            // For the marker text, the value is the context variable in the low 9 bits of
            // nameCode, then the item at the higher bits if any are set. Example: nameCode 1027
            // reads variable 3 (1027 & 511), then item 1024 (1027 & -512).
            if (StringDecoder2.DecodeString(1580722336).Equals(text)) {
                result = context.GetVariable(nameCode & 511);
                if ((nameCode & -512) != 0) {
                    result = GetItemAt(result, nameCode & -512);
                }
            } else {
                // Other text is trimmed and mapped through aliases before the definition lookup,
                // and that mapped text is what gets evaluated if no definition exists.
                expression = MapAlias(expression.Trim());
                result = GetDefinition(expression);
            }
            if (result == null) {
                result = FormulaParser.Evaluate(expression, new ScopeContext(this, context));
            }
            // ApplyResult returns null in this base class, so unless a subclass overrides it,
            // every path here ends in the exception below.
            if (result != null) {
                result = ApplyResult(result, context, node);
            }
            if (result == null) {
                throw new LabelledItem(StringDecoder2.DecodeString(1579546394) + expression);
            }
            return result;
        } catch (LabelledItem ex) {
            // The rethrown exception carries the node's location when a node is known, and this
            // node's name as its label.
            if (node != null) {
                ex.LoadFrom(node.GetLocation());
            }
            ex.SetLabel(GetName());
            throw ex;
        }
    }

    /// <summary>
    /// Returns the value unchanged and ignores the other arguments.
    /// </summary>
    public virtual Value2 ResolveTarget(Value2 value, int index, ParseContext context, string text, TreeNodeBase node) {
        return value;
    }

    /// <summary>
    /// Asks ApplyResult first. If that gives null and the value has text, tries a definition by
    /// that text, then evaluates the alias only when the mapping changes the text; unaliased text
    /// without a definition yields null.
    /// </summary>
    public Value2 ResolveAlias(ParseContext context, Value2 value, TreeNodeBase node) {
        Value2 result = ApplyResult(value, context, node);
        if (result == null) {
            string text = value.GetText();
            if (text != null) {
                result = GetDefinition(text);
                if (result == null) {
                    string mapped = MapAlias(text);
                    if (!mapped.Equals(text)) {
                        Value2 evaluated = FormulaParser.Evaluate(mapped, new ScopeContext(this, context));
                        result = ApplyResult(evaluated, context, node);
                    }
                }
            }
        }
        return result;
    }

    internal virtual Value2 GetDefinition(string name) {
        if (definitions != null && definitions.ContainsKey(name)) {
            return definitions[name];
        }
        return null;
    }

    internal string MapAlias(string name) {
        // A name mapped to a null alias falls back to the name itself, as an unknown name does.
        if (aliases != null && aliases.ContainsKey(name)) {
            string alias = aliases[name];
            if (alias != null) {
                return alias;
            }
        }
        return name;
    }

    /// <summary>
    /// Virtual hook that turns a raw value into this node's result; the base returns null, which
    /// ResolveTarget treats as failure.
    /// </summary>
    public virtual Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node) {
        return null;
    }

    protected virtual Value2 AdjustResult(Value2 value, ParseContext context, TreeNodeBase node) {
        return null;
    }

    protected virtual Value2 ResolveFromProvider(ParseContext context) {
        if (provider == null) {
            return null;
        }
        return provider.Filter(context);
    }

    public Value2 ResolveFromChildren(ParseContext context) {
        if (fallbacks == null) {
            return null;
        }
        int count = fallbacks.Length;
        // Stops at the first empty slot. Each fallback whose own name code has a value in the
        // context hands that value to its resolver together with this node's code, and the first
        // non-null result wins.
        for (int i = 0; i < count && fallbacks[i] != null; i++) {
            ResolverNode fallback = fallbacks[i];
            Value2 value = context.LookupValue(fallback.nameCode);
            if (value != null) {
                Value2 result = fallback.resolver.ResolveNode(GetNameCode(), value, this, context);
                if (result != null) {
                    return result;
                }
            }
        }
        return null;
    }

    public string GetName() {
        return ColumnResolver.GetName(nameCode);
    }

    /// <summary>
    /// Shallow copy: the clone shares the dictionaries, fallback array, provider and cached result
    /// with this node.
    /// </summary>
    public virtual object Clone() {
        return MemberwiseClone();
    }
}
