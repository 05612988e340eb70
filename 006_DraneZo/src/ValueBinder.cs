/*
 * Turns an object-building expression node into a runtime object. Create hands back a shared
 * EmptyBinding when the node has no members. On the first ResolveValue, Initialize builds one
 * BindingEntry and one value expression per member and decides whether the fast path applies.
 * BuildSimple fills a ScriptObjectMap by name. BuildGeneral builds an ArrayObject that handles
 * spreads, computed keys, flagged bindings and get/set accessors. Both builders read the arrays
 * Initialize produced, indexed in member order.
 */
using System;

internal sealed class ValueBinder : ExpressionBase
{
    private bool isSimple;
    private bool isInitialized;
    private ExpressionBase[] valueExpressions = Array.Empty<ExpressionBase>();
    private BindingEntry[] entries = Array.Empty<BindingEntry>();

    private ValueBinder(ObjectExpressionNode node)
        : base(node)
    {
    }

    public static ExpressionBase Create(ObjectExpressionNode node)
    {
        if (node.GetTarget().Count == 0)
        {
            return ValueBinder.EmptyBinding.Instance;
        }
        return new ValueBinder(node);
    }

    private void Initialize()
    {
        // isSimple starts true, and any disqualifying member clears it. It survives only when
        // every member is an Init binding with a known name, that name isn't the decoded special
        // one, and gmbu is false for its value.
        isSimple = true;
        ReadOnlyArray<ElementBase> members = ((ObjectExpressionNode)this.gsjn).GetTarget();
        valueExpressions = new ExpressionBase[members.Count];
        entries = new BindingEntry[members.Count];
        int j;
        for (j = 0; j < entries.Length; j++)
        {
            string text = null;
            ElementBase member = members[j];
            PropertyBinding binding = member as PropertyBinding;
            if (binding != null)
            {
                Directive directive = binding.GetStream() as Directive;
                if (directive != null)
                {
                    // A Directive stream names the member through gmbz; an unloaded identifier
                    // stream below overrides that name with the identifier's text.
                    text = ConverterHelper.gmbz(directive);
                }
                IdentifierExpression2 identifier = binding.GetStream() as IdentifierExpression2;
                if (!binding.IsLoaded() && identifier != null)
                {
                    text = identifier.GetIdentifierName();
                    // A member with the decoded special name forces the general path, which
                    // handles that name separately.
                    isSimple &= !string.Equals(text, StringDecoder2.GetString(1579555935), StringComparison.Ordinal);
                }
                entries[j] = new BindingEntry(text, binding);
                if (binding.GetDictionary() == MemberKind.Init)
                {
                    ElementBase inner = binding.GetInner();
                    valueExpressions[j] = ExpressionBase.gsjs((ListBackedPropertyHost)inner);
                    isSimple &= !ConverterHelper.gmbu(inner);
                }
                else
                {
                    // Get and set members force the general path, because only BuildGeneral
                    // creates accessors.
                    isSimple = false;
                }
            }
            else if (members[j] is SpreadWrapper spread)
            {
                isSimple = false;
                // A null entry marks a spread, and BuildGeneral tests for it.
                entries[j] = null;
                valueExpressions[j] = ExpressionBase.gsjs(spread.GetInner());
            }
            else
            {
                // Any member that is neither a property binding nor a spread is reported through
                // ThrowHelper2.ThrowOutOfRange, with the member's text.
                ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580670500), StringDecoder2.GetString(1579499877) + member?.ToString());
            }
            // A member without a resolved name, such as a computed one, rules out the name-keyed
            // fast path.
            isSimple &= text != null;
        }
    }

    protected override object ResolveValue(EvaluationContext2 context)
    {
        if (!isInitialized)
        {
            // isInitialized is set only after Initialize returns, so an exception during setup
            // leaves it to run again on the next call.
            Initialize();
            isInitialized = true;
        }
        if (!isSimple)
        {
            return BuildGeneral(context);
        }
        return BuildSimple(context);
    }

    private ScriptObjectMap BuildSimple(EvaluationContext2 context)
    {
        ScriptObjectMap map = new ScriptObjectMap(context.efcm);
        // Each name gets a configurable, writable and enumerable descriptor holding the dpxn()
        // form of its evaluated value; values are evaluated in member order.
        ArgumentList arguments = new ArgumentList(entries.Length, true);
        for (int j = 0; j < entries.Length; j++)
        {
            BindingEntry entry = entries[j];
            ScriptValue2 value = valueExpressions[j].Evaluate(context)
                            .dpxn();
            arguments[(CachedString)entry.MemberName] = new ValueDescriptor(value, BindingFlags2.Configurable | BindingFlags2.Writable | BindingFlags2.Enumerable);
        }
        map.fkmv(arguments);
        return map;
    }

    private object BuildGeneral(EvaluationContext2 context)
    {
        Context6 scope = context.efcm;
        // The result object is created through the scope chain, with entries.Length passed to
        // bglv.
        ArrayObject result = scope.fiuc().dasf().glys()
                .bglv(entries.Length);
        for (int j = 0; j < entries.Length; j++)
        {
            if (entries[j] == null)
            {
                // Spread values are copied into the result only when they are ArrayObjects; other
                // values add nothing.
                ScriptValue2 spreadValue = valueExpressions[j].Evaluate(context);
                if (spreadValue is ArrayObject spreadObject)
                {
                    spreadObject.fknv(result, null);
                }
                continue;
            }
            BindingEntry entry = entries[j];
            PropertyBinding binding = entry.sourceMember;
            if (binding.IsFlagged())
            {
                // Flagged bindings are emitted through vis.EmitAccessor instead of being evaluated
                // here.
                vis.EmitAccessor(scope, result, binding, true);
                continue;
            }
            // A named member uses its cached interned key. Without a name, the key is computed
            // with gmbs and normalized with Checks.gaps.
            ScriptValue2 key = entry.GetReference();
            if (key == null)
            {
                key = ConverterHelper.gmbs(binding, scope);
                if (context.efcv())
                {
                    // When efcv() reports true after the key or value is evaluated, that value is
                    // returned at once in place of the partly built object.
                    return key;
                }
                key = Checks.gaps(key);
            }
            if (binding.GetDictionary() == MemberKind.Init)
            {
                ExpressionBase valueExpression = valueExpressions[j];
                ScriptValue2 evaluated = valueExpression.Evaluate(context);
                if (context.efcv())
                {
                    return evaluated;
                }
                ScriptValue2 value = evaluated.dpxn();
                // An Init member with the special name, whose binding is neither loaded nor
                // locked, is never stored as a property. Its value goes to
                // __n0d72a0738e4a2ac3d6a39443 only when exag or exam holds, and otherwise it is
                // dropped.
                if (string.Equals(entry.MemberName, StringDecoder2.GetString(1579555935), StringComparison.Ordinal) && !entry.sourceMember.IsLoaded() && !entry.sourceMember.IsLocked())
                {
                    if (BigNumberHelper.exag(value) || BigNumberHelper.exam(value))
                    {
                        result.__n0d72a0738e4a2ac3d6a39443(value);
                    }
                    continue;
                }
                // When the value's node passes gmbx, esyb gives the key to the value before it is
                // stored.
                if (ConverterHelper.gmbx<ListBackedPropertyHost>(valueExpression.gsjn))
                {
                    ((BindingResult2)value).esyb(key, null, false);
                }
                result.fknr(key, value);
            }
            else if (binding.GetDictionary() == MemberKind.Get
                     || binding.GetDictionary() == MemberKind.Set)
            {
                // For get and set members, the accessor spec is cached per entry and an evaluator
                // is built from it. esyb names it with the key and the get or set string, and esyf
                // binds it to the result. It is stored in the getter or setter slot of a
                // LinkedShape that is configurable and enumerable but not writable.
                AccessorSpec spec = entry.GetOrCreateSite(scope);
                ScriptEvaluator accessor = scope.fiuc().dasf().glyu().esyo(scope.fiuc().dasf().glyu()
                    .havv(), spec, spec.ezjq(), scope.fiub().fhll,
                    scope.fiub().fhln);
                accessor.esyb(key,
                    binding.GetDictionary() == MemberKind.Get
                    ? StringDecoder2.GetString(1580572031)
                    : StringDecoder2.GetString(1580438273), false);
                accessor.esyf(result);
                LinkedShape shape = new LinkedShape((ScriptValue2)(binding.GetDictionary() == MemberKind.Get ? accessor : null), (ScriptValue2)(binding.GetDictionary() == MemberKind.Set ? accessor : null), BindingFlags2.Configurable | BindingFlags2.Enumerable);
                result.fknk(key, shape);
            }
        }
        return result;
    }

    internal sealed class EmptyBinding : ExpressionBase
    {
        /// <summary>
        /// One shared instance serves every member-less node.
        /// </summary>
        public static ValueBinder.EmptyBinding Instance = new ValueBinder.EmptyBinding();

        protected override object ResolveValue(EvaluationContext2 context)
        {
            // Both methods return a new empty ScriptObjectMap on each call, so callers never share
            // a result object.
            return new ScriptObjectMap(context.efcm);
        }

        public override ScriptValue2 Evaluate(EvaluationContext2 context)
        {
            return new ScriptObjectMap(context.efcm);
        }
    }

    /// <summary>
    /// Caches the per-member data that BuildGeneral needs across evaluations: the interned key and
    /// the accessor spec.
    /// </summary>
    private sealed class BindingEntry
    {
        internal readonly string MemberName;

        private InternedText cachedReference;

        internal readonly PropertyBinding sourceMember;

        private AccessorSpec accessorSpec;

        public BindingEntry(string memberName, PropertyBinding sourceMember)
        {
            this.MemberName = memberName;
            this.sourceMember = sourceMember;
        }

        public InternedText GetReference()
        {
            if (cachedReference == null)
            {
                // A null MemberName leaves the cache null, so every call returns null and
                // BuildGeneral computes the key itself.
                cachedReference = ((MemberName != null) ? InternedText.FromString(MemberName) : null);
            }
            return cachedReference;
        }

        public AccessorSpec GetOrCreateSite(Context6 scope)
        {
            if (accessorSpec != null)
            {
                return accessorSpec;
            }
            // The spec is created once per entry; if the binding's inner element isn't an
            // IStateHost, ThrowError is called with scope.fiuc().
            IStateHost host = sourceMember.GetInner() as IStateHost;
            if (host == null)
            {
                ThrowHelper2.ThrowError(scope.fiuc(), (string)null);
            }
            accessorSpec = new AccessorSpec(host);
            return accessorSpec;
        }
    }
}
