/*
 * Several unrelated internal classes live here, all driven by their callers. ScopeBase numbers
 * text runs in sequence and registers them by name in a registry. It resolves symbols by searching
 * backward through sections, and can pad with a blank run so a break lands on an odd or even
 * position. ArgumentBinder is a function environment that tracks its this-binding state and binds
 * parameters, including object, array, rest and default patterns. The rest are small holders,
 * string lookups, a rectangle attribute and two token parsers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Subclasses supply CreateNode, Initialize and Detach. At most one node is open at a time, because
/// PushNode closes any open node before creating the next one.
/// </summary>
internal abstract class ScopeBase : ScopeCore, ILifecycle
{
    protected LayoutEngine layout;
    protected EntryRegistry store;
    protected SectionSource source;
    /// <summary>
    /// The open node. It is null before the first PushNode and again after each PopNode.
    /// </summary>
    protected TextRun current;
    /// <summary>
    /// Number of the most recently created node. Reset puts it one below the start number, so the
    /// next PushNode yields exactly the start number.
    /// </summary>
    protected int position;
    protected int startPosition;

    protected abstract TextRun CreateNode(int index, bool blank);

    public abstract void Initialize();

    public abstract void Detach();

    public ScopeBase(LayoutEngine layout, SectionSource source) : base((ContextRef2)source)
    {
        this.layout = layout;
        // The registry is fetched once here and reused by every entry method below.
        store = layout.GetRegistry();
        this.source = source;
    }

    public RootElement GetRoot()
    {
        return layout.GetRoot();
    }

    public override TextRun GetCurrent()
    {
        return current;
    }

    internal void SetCurrentNode(TextRun node)
    {
        current = node;
    }

    internal int GetPosition()
    {
        return position;
    }

    /// <summary>
    /// Example: a start number of 5 sets position to 4, so the first PushNode creates node 5.
    /// Without Reset, position stays 0 and the first node is numbered 1 whatever the source says.
    /// </summary>
    public override void Reset()
    {
        startPosition = source.GetStartNumber();
        position = startPosition - 1;
    }

    /// <summary>
    /// Returns null both when the name is unknown (a null list) and when its list is empty.
    /// </summary>
    public GlyphLayout GetFirstEntry(string name)
    {
        List<GlyphLayout> entries = store.GetEntries(name);
        if (entries != null && entries.Count > 0)
        {
            return entries[0];
        }
        return null;
    }

    /// <summary>
    /// Same null handling as GetFirstEntry, but returns the most recently listed entry.
    /// </summary>
    public GlyphLayout GetLastEntry(string name)
    {
        List<GlyphLayout> entries = store.GetEntries(name);
        if (entries != null && entries.Count > 0)
        {
            return entries[entries.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Null or empty names are ignored. Any other name dereferences current, so this must only run
    /// while a node is open.
    /// </summary>
    public void AddEntry(string name)
    {
        if (name != null && name.Length > 0)
        {
            store.Add(name, current.GetLayout());
        }
    }

    /// <summary>
    /// The result means the name already existed. It is true when nothing was created, and false
    /// when a new entry was created just now.
    /// </summary>
    public bool TryCreateEntry(string name)
    {
        if (store.Contains(name))
        {
            return true;
        }
        store.Create(name);
        return false;
    }

    public void RemoveEntry(string name)
    {
        store.Remove(name);
    }

    /// <summary>
    /// The resource is set on the layout before the store is updated, so the store receives the
    /// layout with the new resource already in place.
    /// </summary>
    public void UpdateEntry(string name, IResourceIndex index)
    {
        current.GetLayout().SetResource(name, index);
        store.Update(name, current.GetLayout());
    }

    /// <summary>
    /// Looks first in the current layout at the reference's own level. If that fails and the kind
    /// is not 104, it scans the last section's entries from last to first. With kind 34 the scan
    /// continues into earlier sections. On success the definition is attached to the same reference
    /// object, which is returned; otherwise the result is null.
    /// </summary>
    public SymbolReference ResolveSymbol(SymbolReference reference)
    {
        SegmentChain segments = layout.GetSegments();
        string name = reference.GetName();
        int level = reference.GetLevel();
        int kind = reference.GetKind();
        SymbolDefinition definition = GetCurrentLayout().FindSymbol(name, level);
        if (definition == null && kind != 104)
        {
            // Only kind 34 lets the search cross into earlier sections; any other kind searches
            // just the last section.
            bool searchPrevious = kind == 34;
            int section = segments.GetSectionCount();
            // Starts at the last entry of the last section; sections are counted from 1, and
            // backward stepping stops at section 1.
            int index = segments.GetSectionLength(section) - 1;
            // Skips empty trailing sections. Example: with three sections where section 3 has no
            // entries, index starts at -1 and the loop moves to section 2.
            while (index < 0 && searchPrevious && section > 1)
            {
                section--;
                index = segments.GetSectionLength(section) - 1;
            }
            while (index >= 0)
            {
                GlyphLayout entry = segments.GetSectionEntry(section, index);
                // Entries found during the scan are searched at the fixed level 74, not the
                // reference's level.
                definition = entry.FindSymbol(name, 74);
                if (definition != null)
                {
                    break;
                }
                index--;
                // After a section is exhausted, this moves to the previous non-empty one. Without
                // searchPrevious, index stays negative and the outer loop ends.
                while (index < 0 && searchPrevious && section > 1)
                {
                    section--;
                    index = segments.GetSectionLength(section) - 1;
                }
            }
        }
        if (definition == null)
        {
            return null;
        }
        reference.SetDefinition(definition);
        return reference;
    }

    /// <summary>
    /// Closes any open node, advances position, and creates the next node. It then registers that
    /// node under the parent's name and the source's name. Registration must come after the
    /// assignment, because AddEntry reads current.
    /// </summary>
    public virtual TextRun PushNode(bool blank)
    {
        if (current != null)
        {
            PopNode();
        }
        position++;
        current = CreateNode(position, blank);
        AddEntry(source.GetParent().GetName());
        AddEntry(source.GetName());
        return current;
    }

    /// <summary>
    /// Requires an open node. It releases the node's layout from the registry, applies that layout
    /// to the segment chain's current section, then clears current.
    /// </summary>
    protected virtual void PopNode()
    {
        store.Release(current.GetLayout());
        layout.GetSegments().ApplyCurrentSection(current.GetLayout());
        current = null;
    }

    /// <summary>
    /// Works out an effective break type. Break types 43 and 99 use the parity of the count of
    /// nodes made since the start number. Types 40 and 41 use the parity of the absolute position.
    /// When the parity is wrong, a blank node is pushed. Afterwards any open node is closed, so
    /// current is always null on return.
    /// </summary>
    public void ApplyBreak(IAnimationTiming timing)
    {
        int breakType = source.GetBreakType();
        // A timing only matters when the source's break type is 9. A priority of 11 maps to 40, 10
        // maps to 41, and any other nonzero priority maps to 88, which matches no padding branch
        // below.
        if (timing != null && breakType == 9)
        {
            if (timing.GetPriority() != 0)
            {
                int priority = timing.GetPriority();
                if (priority == 11)
                {
                    breakType = 40;
                }
                else if (priority == 10)
                {
                    breakType = 41;
                }
                else
                {
                    breakType = 88;
                }
            }
            else
            {
                int number = timing.GetNumber();
                // With zero priority, the timing number decides; values of 0 or less count as 1.
                // Example: a number of 0 becomes 1, which is odd, so the type is 40.
                number = number > 0 ? number : 1;
                if (number % 2 == 0)
                {
                    breakType = 41;
                }
                else
                {
                    breakType = 40;
                }
            }
        }
        if (breakType == 43)
        {
            // Example: start 1 and position 3 gives a count of 3, which is odd, so a blank node is
            // pushed and the count becomes 4.
            if ((position - startPosition + 1) % 2 != 0)
            {
                current = PushNode(true);
            }
        }
        else if (breakType == 99)
        {
            if ((position - startPosition + 1) % 2 == 0)
            {
                current = PushNode(true);
            }
        }
        else if (breakType == 40)
        {
            // Pushes a blank node when position is odd, so the blank takes the next, even number.
            // Type 41 below does the opposite.
            if (position % 2 != 0)
            {
                current = PushNode(true);
            }
        }
        else if (breakType == 41 && position % 2 == 0)
        {
            current = PushNode(true);
        }
        // Closes either the blank padding node or the node that was already open before the break.
        if (current != null)
        {
            PopNode();
        }
    }

    /// <summary>
    /// Always throws InvalidOperationException, whatever the state.
    /// </summary>
    public override void ThrowNotSupported()
    {
        throw new InvalidOperationException();
    }
}

internal sealed partial class ArgumentBinder : SettingsStore
{
    /// <summary>
    /// Value stored by Bind. GetNullValue returns it whenever state is not Uninitialized.
    /// </summary>
    private ScriptValue boundValue;
    /// <summary>
    /// Lexical is set for arrow-function sources and means there is no own this-binding.
    /// Uninitialized lasts until Bind is called, then the state is Initialized.
    /// </summary>
    private ArgumentBinder.BindState state;
    internal readonly FunctionBase source;

    public ArgumentBinder(EvaluationContext2 engine, FunctionBase source, ScriptValue functionObject) : base(engine, false)
    {
        this.source = source;
        SetFunctionObject(functionObject);
        // A null Node leaves the state Uninitialized, the same as a non-arrow function.
        if (source.Node?.Expression is ArrowFunction)
        {
            state = BindState.Lexical;
            return;
        }
        state = BindState.Uninitialized;
    }

    public override bool HasThisBinding()
    {
        return state != BindState.Lexical;
    }

    /// <summary>
    /// False in Lexical state; otherwise true exactly when the source's HomeObject is not
    /// undefined.
    /// </summary>
    public override bool AllowsDuplicates()
    {
        if (state == BindState.Lexical)
        {
            return false;
        }
        return !ValueChecks.IsUndefined(source.HomeObject);
    }

    /// <summary>
    /// The first call stores the value and moves to Initialized, even from Lexical state. A second
    /// call reports a reference error.
    /// </summary>
    public ScriptValue Bind(ScriptValue value)
    {
        if (state != BindState.Initialized)
        {
            boundValue = value;
            state = BindState.Initialized;
            return value;
        }
        ErrorReporter.ThrowReferenceError(source.Realm, StringTable2.GetString2(2121115567));
        return null;
    }

    /// <summary>
    /// Returns boundValue in both Lexical and Initialized states. In Lexical state this is null
    /// unless Bind was called.
    /// </summary>
    public override ScriptValue GetNullValue()
    {
        if (state != BindState.Uninitialized)
        {
            return boundValue;
        }
        ReportUninitialized();
        return null;
    }

    /// <summary>
    /// The attribute stops the JIT from inlining this error path into GetNullValue.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReportUninitialized()
    {
        string message = StringTable2.GetString2(2121115635);
        CallExpression call = GetFunctionObject() as CallExpression;
        // The alternative message is chosen only for a CallExpression function object with
        // ForceEvaluation set and a Derived constructor kind.
        if (call != null && call.ForceEvaluation && call.ConstructorKind == ConstFlag.Derived)
        {
            message = StringTable2.GetString2(2121115612);
        }
        ErrorReporter.ThrowReferenceError(Engine.GetExecutionContext().Realm, message);
    }

    /// <summary>
    /// An undefined HomeObject gives Undefined. Otherwise the home's prototype is returned, with a
    /// null prototype mapped to ScriptValue.Null. The cast assumes any defined home is a
    /// ResultValue2.
    /// </summary>
    public ScriptValue ResolveValue()
    {
        ScriptValue home = source.HomeObject;
        ScriptValue prototype;
        if (!ValueChecks.IsUndefined(home))
        {
            prototype = ((ResultValue2)home).GetPrototype();
            if (prototype == null)
            {
                return ScriptValue.Null;
            }
        }
        else
        {
            prototype = ScriptValue.Undefined;
        }
        return prototype;
    }

    /// <summary>
    /// Keys already bound are skipped unless isEmpty holds, and isEmpty is computed once before the
    /// loop. Example with keys [a, a] and values [1, 2]: non-strict with an empty table gives a =
    /// 2, because the second write overwrites the first. Strict mode gives a = 1, because the
    /// second key is already present and is skipped.
    /// </summary>
    internal void RegisterParameters(SymbolKey[] keys, bool strict, ScriptValue[] values)
    {
        if (keys.Length == 0)
        {
            return;
        }
        // Strict mode defaults to Undefined. Non-strict defaults to a C# null, not the script null
        // value; this default is used only when values is null.
        ScriptValue defaultValue = strict ? ScriptValue.Undefined : null;
        bool isEmpty = !strict && (Bindings == null || Bindings.GetCount() == 0);
        for (uint i = 0u; i < (uint)keys.Length; i++)
        {
            SymbolKey key = keys[i];
            if (isEmpty || Bindings == null || !Bindings.ContainsKey(key))
            {
                ScriptValue value = defaultValue;
                if (values != null)
                {
                    // Positions past the end of values get Undefined.
                    value = i < (uint)values.Length ? values[i] : ScriptValue.Undefined;
                }
                Bindings = Bindings ?? new EntryTable<Declaration>();
                Bindings[key] = new Declaration(value, false, true, false);
            }
        }
    }

    /// <summary>
    /// Binds the document's parameters by position against values. isEmpty is decided once up
    /// front. When it is true, each name is written directly and a later duplicate overwrites an
    /// earlier one; otherwise BindName goes through SetBinding's mutability check.
    /// </summary>
    internal void BindArguments(EvalContext2 context, IDocumentContext2 document, ScriptValue[] values)
    {
        bool isEmpty = Bindings == null || Bindings.GetCount() == 0;
        Handle<Node3> parameters = document.GetParameters();
        for (int count = parameters.GetCount(), i = 0; i < count; i++)
        {
            BindParameter(context, parameters[i], values, i, isEmpty);
        }
    }

    private void BindParameter(EvalContext2 context, Node3 node, ScriptValue[] values, int index, bool isEmpty)
    {
        IdentifierNode identifier = node as IdentifierNode;
        if (identifier != null)
        {
            // The unsigned comparison treats a negative index as out of range, so it yields
            // Undefined.
            ScriptValue value = (uint)index < (uint)values.Length ? values[index] : ScriptValue.Undefined;
            BindName((SymbolKey)identifier.GetName(), value, isEmpty);
            return;
        }
        BindPattern(context, node, values, index, isEmpty);
    }

    /// <summary>
    /// Dispatches on node type: rest element, array pattern, object pattern, then the two defaulted
    /// forms, either target with default or left with right. A node matching none of these,
    /// including a null array hole, binds nothing.
    /// </summary>
    private void BindPattern(EvalContext2 context, Node3 node, ScriptValue[] values, int index, bool isEmpty)
    {
        ScriptValue value = values.Length > index ? values[index] : ScriptValue.Undefined;
        Block rest = node as Block;
        if (rest != null)
        {
            BindRest(context, rest, values, index, isEmpty);
            return;
        }
        ListNode2 arrayPattern = node as ListNode2;
        if (arrayPattern != null)
        {
            BindArrayPattern(context, isEmpty, value, arrayPattern);
            return;
        }
        GroupNode2 objectPattern = node as GroupNode2;
        if (objectPattern != null)
        {
            BindObjectPattern(context, isEmpty, value, objectPattern);
            return;
        }
        Branch branch = node as Branch;
        if (branch != null)
        {
            BindWithDefault(context, branch.GetTarget(), branch.GetDefault(), value, isEmpty);
            return;
        }
        BinaryExpressionSource assignment = node as BinaryExpressionSource;
        if (assignment != null)
        {
            BindWithDefault(context, assignment.GetLeft(), assignment.GetRight(), value, isEmpty);
        }
    }

    /// <summary>
    /// Nullish values raise a type error. Each property is bound inside a fresh declarative
    /// environment, which is left in the finally block. A pooled one-slot buffer carries each
    /// property value, so nested patterns recurse through BindParameter at index 0.
    /// </summary>
    private void BindObjectPattern(EvalContext2 context, bool isEmpty, ScriptValue value, GroupNode2 pattern)
    {
        if (ValueChecks.IsNullish(value))
        {
            ErrorReporter.ThrowTypeError(source.Realm, StringTable2.GetString2(2121115245));
        }
        ResultValue2 target = ValueChecks.ToObject(value);
        // The set of used keys exists only when the last property is a rest element. It records
        // consumed keys so the rest object can exclude them.
        HashSet<ScriptValue> usedKeys = pattern.GetProperties().GetCount() > 0 && pattern.GetProperties()[pattern.GetProperties().GetCount() - 1] is Block ? new HashSet<ScriptValue>() : null;
        ScriptValue[] buffer = Engine.ValuePool.Rent(1);
        using (Handle<Node3>.SymbolEnumerator enumerator = pattern.GetProperties().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Node3 property = enumerator.Current;
                Binding3 outer = Engine.GetExecutionContext().LexicalEnvironment;
                SettingsStore scope = ScopeHelper.CreateDeclarativeEnvironment(Engine, outer, false);
                Engine.EnterContext((Binding3)scope, (Binding3)scope, Engine.GetExecutionContext().Realm, (Marker)null);
                try
                {
                    Entry entry = property as Entry;
                    if (entry != null)
                    {
                        // The key comes from an identifier name, a literal's text, or an evaluated
                        // computed key. Any other key kind is reported as unsupported, and the key
                        // stays empty.
                        StringValue key = StringValue.Empty;
                        IdentifierNode identifier = entry.GetKey() as IdentifierNode;
                        if (identifier != null)
                        {
                            key = StringValue.Create(identifier.GetName());
                        }
                        else
                        {
                            LiteralToken literal = entry.GetKey() as LiteralToken;
                            if (literal != null)
                            {
                                key = StringValue.Create(literal.GetText());
                            }
                            else
                            {
                                ComputedKey computed = entry.GetKey() as ComputedKey;
                                if (computed != null)
                                {
                                    key = ValueConverter.ToPropertyKey(new CallEvaluator(computed).Evaluate(context));
                                }
                                else
                                {
                                    ErrorReporter.ReportUnsupported(StringTable2.GetString2(2122277412), StringTable2.GetString2(2121115325));
                                }
                            }
                        }
                        usedKeys?.Add((ScriptValue)key.ToString());
                        buffer[0] = target.GetProperty((ScriptValue)key);
                        BindParameter(context, entry.GetValue(), buffer, 0, isEmpty);
                        continue;
                    }
                    // Any non-Entry property is cast to a rest element, whose argument must be an
                    // identifier or a syntax error is raised.
                    IdentifierNode restName = ((Block)property).GetArgument() as IdentifierNode;
                    if (restName != null)
                    {
                        // The rest binding is skipped when the target has no property table or the
                        // last property was not a rest element.
                        if (target.GetProperties() == null || usedKeys == null)
                        {
                            continue;
                        }
                        // The capacity is total properties minus consumed keys. Example: an object
                        // with 5 properties matched by {a, b, ...r} gives 3.
                        ResultValue2 rest = Engine.GetRealmRecord().GetIntrinsics().GetObjectConstructor().CreateWithCapacity(target.GetProperties().GetCount() - usedKeys.Count);
                        target.CopyPropertiesExcept(rest, usedKeys);
                        BindName((SymbolKey)restName.GetName(), rest, isEmpty);
                        continue;
                    }
                    ErrorReporter.ThrowSyntaxError(source.Realm, StringTable2.GetString2(2121115272));
                }
                finally
                {
                    Engine.LeaveContext();
                }
            }
        }
        Engine.ValuePool.Return(buffer);
    }

    /// <summary>
    /// Missing values raise a type error. Fast arrays are read directly. Other objects with an
    /// iterator are drained into a new array. If neither applies, items stays empty and every
    /// element binds Undefined.
    /// </summary>
    private void BindArrayPattern(EvalContext2 context, bool isEmpty, ScriptValue value, ListNode2 pattern)
    {
        if (ValueChecks.IsMissing(value))
        {
            ErrorReporter.ThrowTypeError(source.Realm, StringTable2.GetString2(2121115352));
        }
        ArgumentBuilder array = null;
        ScriptValue[] items = new ScriptValue[0];
        if (value.IsFastArray())
        {
            array = ValueChecks.AsArray(value);
        }
        else
        {
            SequenceCursor cursor;
            if (value.IsObject() && value.TryResolve(source.Realm, out cursor, CallMode.Sync, null))
            {
                array = Engine.GetRealmRecord().GetIntrinsics().GetArrayConstructor().Create(0ul, null);
                int limit = pattern.GetElements().GetCount();
                // Iteration stops after as many items as the pattern has elements, unless the last
                // element is a rest element. Example: [a, b] reads at most 2 items, while [a,
                // ...r] reads all. The ?. tolerates a null hole as the last element.
                if (limit > 0 && pattern.GetElements()[limit - 1]?.GetNodeType() == NodeKind3.RestElement)
                {
                    limit = int.MaxValue;
                }
                ArgumentBinder.RestCollector collector = new ArgumentBinder.RestCollector(Engine, array, cursor, limit);
                collector.Iterate();
            }
        }
        if (array != null)
        {
            items = new ScriptValue[(int)array.GetLength()];
            for (uint i = 0u; i < (uint)items.Length; i++)
            {
                items[i] = array.Get(i);
            }
        }
        for (int i = 0; i < pattern.GetElements().GetCount(); i++)
        {
            BindParameter(context, pattern.GetElements()[i], items, i, isEmpty);
        }
    }

    private void BindRest(EvalContext2 context, Block rest, ScriptValue[] values, int index, bool isEmpty)
    {
        // The count is values from index to the end, clamped at zero. Example: 5 values at index 2
        // give length 3, holding values[2] to values[4].
        int remaining = values.Length - (index + 1) + 1;
        uint length = (uint)(remaining > 0 ? remaining : 0);
        ArgumentBuilder array = Engine.GetRealmRecord().GetIntrinsics().GetArrayConstructor().Create(length, null);
        uint position = 0u;
        for (int i = index; i < values.Length; i++)
        {
            array.Set(position++, values[i], false);
        }
        IdentifierNode identifier = rest.GetArgument() as IdentifierNode;
        if (identifier != null)
        {
            BindName((SymbolKey)identifier.GetName(), array, isEmpty);
            return;
        }
        // A pattern argument receives the collected array as a one-element value list. Anything
        // else raises a syntax error.
        ValueNode2 pattern = rest.GetArgument() as ValueNode2;
        if (pattern != null)
        {
            BindParameter(context, pattern, new ScriptValue[] { array }, 0, isEmpty);
            return;
        }
        ErrorReporter.ThrowSyntaxError(source.Realm, StringTable2.GetString2(2121095483));
    }

    /// <summary>
    /// When isEmpty is true, the binding is written unconditionally, replacing any earlier one.
    /// Otherwise SetBinding applies the mutability rules.
    /// </summary>
    private void BindName(SymbolKey key, ScriptValue value, bool isEmpty)
    {
        if (isEmpty)
        {
            Bindings = Bindings ?? new EntryTable<Declaration>();
            Bindings[key] = new Declaration(value, false, true, false);
            return;
        }
        SetBinding(key, value);
    }

    /// <summary>
    /// An absent key gets a new declaration. An existing mutable one gets a copy holding the new
    /// value. An existing immutable one raises a type error.
    /// </summary>
    private void SetBinding(SymbolKey key, ScriptValue value)
    {
        Bindings = Bindings ?? new EntryTable<Declaration>();
        Declaration existing;
        if (!Bindings.TryGetValue(key, out existing))
        {
            Bindings[key] = new Declaration(value, false, true, false);
            return;
        }
        if (existing.IsMutable)
        {
            Bindings[key] = existing.WithValue(value);
            return;
        }
        ErrorReporter.ThrowTypeError(source.Realm, StringTable2.GetString2(2121095539));
    }

    /// <summary>
    /// Overrides the iteration hooks to copy each item into target at consecutive indices.
    /// HasCapacity turns false once the count reaches limit.
    /// </summary>
    private sealed class RestCollector : Definitions
    {
        private readonly ArgumentBuilder target;
        private readonly int limit;
        private long count;

        public RestCollector(EvaluationContext2 engine, ArgumentBuilder target, SequenceCursor cursor, int limit) : base(engine, cursor, 0)
        {
            this.target = target;
            this.limit = limit;
        }

        protected override void CollectItem(ScriptValue[] arguments, ScriptValue item)
        {
            count++;
            target.Set((uint)(count - 1), item, false);
        }

        protected override bool HasCapacity()
        {
            return count < limit;
        }

        protected override void Finish()
        {
            // When no item was collected, the target's length and the cursor are both left
            // untouched.
            if (count > 0L)
            {
                target.SetLength((uint)count);
                Close(EncodingKind.Normal);
            }
        }
    }
}

/// <summary>
/// Thin static forwards: each returns the IDisposable from ElementScope.Enter or StreamScope.Open
/// unchanged.
/// </summary>
internal static class ScopeFactories
{
    internal static class ContextScopes
    {
        public static IDisposable CreateContextScope(ElementInfo element, IDrawingContext context)
        {
            return ElementScope.Enter(element, context);
        }
    }

    internal static class StreamScopes
    {
        public static IDisposable CreateStreamScope(bool leaveOpen, bool buffered, Stream stream)
        {
            return StreamScope.Open(leaveOpen, buffered, stream);
        }
    }
}

/// <summary>
/// Holds a header fixed at construction, plus an item list and an owner that are both settable.
/// Items and owner stay null until set, and the kind is always Resource.
/// </summary>
internal sealed class ResourceHandle : ElementBase, IPageCollection, IElementCursor, ISeries, IDisposable
{
    private PageHeader header;
    private List<PageItem> items;
    private RenderItem owner;

    public ResourceHandle(PageHeader header, ChartContext context) : base(context)
    {
        SetHeader(header);
    }

    public PageHeader GetHeader()
    {
        return header;
    }

    private void SetHeader(PageHeader value)
    {
        header = value;
    }

    public List<PageItem> GetItems()
    {
        return items;
    }

    public void SetItems(List<PageItem> value)
    {
        items = value;
    }

    public override ElementKind GetKind()
    {
        return ElementKind.Resource;
    }

    public RenderItem GetOwner()
    {
        return owner;
    }

    public void SetOwner(RenderItem value)
    {
        owner = value;
    }
}

/// <summary>
/// The four bounds start at -1.0737418e+09 and the angle at 0. Parse fills them from text, ToString
/// writes them back in the same order, and Write passes them to AddArc.
/// </summary>
internal sealed class ViewportRect : AttributeBase
{
    private float angle;
    private float minX = -1.0737418e+09f;
    private float minY = -1.0737418e+09f;
    private float maxX = -1.0737418e+09f;
    private float maxY = -1.0737418e+09f;

    public ViewportRect()
    {
    }

    public override string GetTypeName()
    {
        return StringTable2.GetString2(2121957880);
    }

    public float GetMinX()
    {
        return minX;
    }

    public void SetMinX(float value)
    {
        minX = value;
    }

    public float GetMinY()
    {
        return minY;
    }

    public void SetMinY(float value)
    {
        minY = value;
    }

    public float GetMaxX()
    {
        return maxX;
    }

    public void SetMaxX(float value)
    {
        maxX = value;
    }

    public float GetMaxY()
    {
        return maxY;
    }

    public void SetMaxY(float value)
    {
        maxY = value;
    }

    public float GetAngle()
    {
        return angle;
    }

    public void SetAngle(float value)
    {
        angle = value;
    }

    /// <summary>
    /// The first two characters are skipped, and the rest is split by the table delimiter into
    /// minX, minY, maxX and maxY, plus an optional angle. Text of two characters or fewer leaves
    /// every field unchanged. The result is always 0.
    /// </summary>
    public override int Parse(string text)
    {
        if (text.Length > 2)
        {
            StringTokenizer tokenizer = new StringTokenizer(text.Substring(2), StringTable2.GetString2(2121777037));
            minX = float.Parse(tokenizer.NextToken(), AttributeBase.Culture);
            minY = float.Parse(tokenizer.NextToken(), AttributeBase.Culture);
            maxX = float.Parse(tokenizer.NextToken(), AttributeBase.Culture);
            maxY = float.Parse(tokenizer.NextToken(), AttributeBase.Culture);
            if (tokenizer.HasMoreTokens())
            {
                angle = float.Parse(tokenizer.NextToken(), AttributeBase.Culture);
            }
        }
        return 0;
    }

    public override void Write(IOutputBuffer output)
    {
        IGraphicsContext3 graphics = output.GetHeader();
        graphics.AddArc(minX, minY, maxX, maxY, angle, false);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable2.GetString2(2121957880));
        builder.Append(FormatNumber(minX, null));
        builder.Append(',');
        builder.Append(FormatNumber(minY, null));
        builder.Append(',');
        builder.Append(FormatNumber(maxX, null));
        builder.Append(',');
        builder.Append(FormatNumber(maxY, null));
        // The angle is written only when it is greater than -1, so the default 0 is included.
        // Example: an angle of -2 is omitted, leaving four numbers followed by ';'.
        if (angle > -1f)
        {
            builder.Append(',');
            builder.Append(FormatNumber(angle, null));
        }
        builder.Append(';');
        return builder.ToString();
    }
}

/// <summary>
/// Returns a fixed string from the table.
/// </summary>
internal sealed class DefaultTypeName : TypeNameBase
{
    public override string GetName()
    {
        return StringTable2.GetString2(2121780944);
    }
}

/// <summary>
/// Four static accessors, each returning one fixed string from the table.
/// </summary>
internal sealed class StringTable
{
    public static string GetPrimaryLabel()
    {
        return StringTable2.GetString2(2122085975);
    }

    public static string GetSecondaryLabel()
    {
        return StringTable2.GetString2(2122085953);
    }

    public static string GetTertiaryLabel()
    {
        return StringTable2.GetString2(2122085963);
    }

    public static string GetQuaternaryLabel()
    {
        return StringTable2.GetString2(2122086069);
    }
}

/// <summary>
/// Parses up to four tokens by position; the default is None. A fifth token raises an
/// unexpected-token error.
/// </summary>
internal sealed class NamespaceSelector : PropertyParser
{
    public override string GetElementName()
    {
        return StringTable2.GetString2(2122223738);
    }

    public override ValueKind GetNodeKind()
    {
        return ValueKind.NamespaceSelector;
    }

    public override bool IsSelfClosing()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Defaults2.Keywords.None;
    }

    public override CssValue ParseValue(PropertyInfo2 info, Context context)
    {
        CssValueList values = new CssValueList();
        PropertyInfo2 token = info;
        int index = 0;
        while (token != null)
        {
            if (index == 0)
            {
                // A first token of type 35 must equal the table keyword, ignoring case. In that
                // case the result is a list holding only None, and later tokens are not read. Any
                // other type-35 first token raises an invalid-value error built from the first
                // token's text.
                if (35 == token.GetTokenType())
                {
                    if (StringTable2.GetString2(2122314682).Equals(token.GetText(), StringComparison.OrdinalIgnoreCase))
                    {
                        values.AppendValue(Defaults2.Keywords.None);
                        return values;
                    }
                    throw ErrorFactory.InvalidValue(info.GetText());
                }
                values.AppendValue(base.ParseValue(token, context));
            }
            else if (index == 1)
            {
                values.AppendValue(base.ParseValue(token, context));
            }
            else if (index == 2)
            {
                // The third token goes to the color parser when its type is 35, and to the base
                // parser otherwise. The fourth token always goes to the color parser.
                if (35 == token.GetTokenType())
                {
                    values.AppendValue(context.GetParser(ValueKind.Color).ParseValue(token, context));
                }
                else
                {
                    values.AppendValue(base.ParseValue(token, context));
                }
            }
            else if (index == 3)
            {
                values.AppendValue(context.GetParser(ValueKind.Color).ParseValue(token, context));
            }
            else
            {
                throw ParserErrors.UnexpectedToken(token.GetTokenType());
            }
            token = token.GetNext();
            index++;
        }
        return values;
    }
}

/// <summary>
/// Splits the value into at most two parts, one per attribute name, in the same order as
/// GetAttributeNames. The default is Initial.
/// </summary>
internal sealed class PairedSelector : GroupingStepBase
{
    public override string GetElementName()
    {
        return StringTable2.GetString2(2122226881);
    }

    public override ValueKind GetNodeKind()
    {
        return ValueKind.PairedSelector;
    }

    public override bool IsSelfClosing()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Defaults2.Keywords.Initial;
    }

    public override List<string> GetAttributeNames()
    {
        return new List<string>() { StringTable2.GetString2(2122227519), StringTable2.GetString2(2122226893) };
    }

    protected override Dictionary<string, IList<PropertyInfo2>> BuildGroups(Context context, PropertyInfo2 info)
    {
        IList<PropertyInfo2> parts = TokenSplitter.Split(info);
        // A third part raises an error naming that part.
        if (parts.Count > 2)
        {
            throw ErrorFactory.UnexpectedValue(parts[2]);
        }
        // A single part is reused for both attributes. Example: one token x puts x in both groups.
        if (parts.Count == 1)
        {
            parts.Add(parts[0]);
        }
        return new Dictionary<string, IList<PropertyInfo2>>()
        {
            { StringTable2.GetString2(2122227519), new List<PropertyInfo2>() { parts[0] } },
            { StringTable2.GetString2(2122226893), new List<PropertyInfo2>() { parts[1] } }
        };
    }
}
