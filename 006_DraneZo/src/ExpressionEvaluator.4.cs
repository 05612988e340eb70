/// <summary>
/// Performs destructuring. The right-hand expression is evaluated first, then its value is unpacked
/// into the array pattern or object pattern on the left, and the right-hand value itself is the
/// result. EvaluateNode is the shared entry point: it dispatches to EvaluateArrayPattern or
/// EvaluateObjectPattern, and both recurse through it for nested patterns. A null environment means
/// plain assignment through PutValue, while a non-null one means the targets are bindings being
/// initialized. Member targets go through EvaluateReference and AssignToReference, and name targets
/// go through AssignToName. The right-hand evaluator is only built in Prepare, so EvaluateCore
/// depends on Prepare having run.
/// </summary>
internal sealed class ExpressionEvaluator : NodeEvaluator {
    private readonly ValueNode2 target;
    private NodeEvaluator valueEvaluator;
    public ExpressionEvaluator(BinaryExpressionSource source) : base(source) {
        target = (ValueNode2)(object)source.GetLeft();
        cacheable = false;
    }
    protected override void Prepare(EvalContext2 context) {
        // The right-hand evaluator is created here rather than in the constructor, and
        // EvaluateCore calls it without a null check.
        valueEvaluator = NodeEvaluator.Create(((BinaryExpressionSource)(object)node).GetRight());
    }
    protected override object EvaluateCore(EvalContext2 context) {
        // The right side is evaluated before any target is touched. An abrupt completion is
        // returned as is, and no assignment takes place.
        ScriptValue value = valueEvaluator.Evaluate(context);
        if (context.IsAbrupt()) {
            return value;
        }
        // A null environment with checkStrict true makes every target a plain PutValue assignment,
        // and an unresolvable name in strict code raises a ReferenceError.
        ScriptValue result = EvaluateNode(context, target, value, null, true);
        if (context.IsAbrupt()) {
            return result;
        }
        // On success the expression's value is the right-hand value, not anything returned by the
        // destructuring.
        return value;
    }
    /// <summary>
    /// Only a list (array pattern) or a group (object pattern) is accepted; any other pattern node
    /// reaches ThrowInvalidOperation.
    /// </summary>
    internal static ScriptValue EvaluateNode(EvalContext2 context, ValueNode2 pattern, ScriptValue value, Binding3 environment, bool checkStrict) {
        ListNode2 list = (object)pattern as ListNode2;
        if (list != null) {
            return EvaluateArrayPattern(context, list, value, environment, checkStrict);
        }
        GroupNode2 group = (object)pattern as GroupNode2;
        if (group != null) {
            return EvaluateObjectPattern(context, group, value, environment, checkStrict);
        }
        ErrorReporter.ThrowInvalidOperation(StringTable2.GetString2(2121096512));
        return null;
    }
    /// <summary>
    /// Advances the cursor by one step and reads the result's value property. When the cursor has
    /// no more items, it sets done and leaves value undefined, so callers can assign undefined to
    /// targets past the end.
    /// </summary>
    private static bool TryStep(SequenceCursor cursor, out ScriptValue value, out bool done) {
        value = ScriptValue.Undefined;
        done = false;
        ResultValue2 result;
        if (cursor.TryGetNext(out result)) {
            value = result.GetProperty((ScriptValue)Constant.ValueKey);
            return true;
        }
        done = true;
        return false;
    }
    /// <summary>
    /// Reads items either by index from an ArrayBuffer or one at a time from an iterator cursor,
    /// and exactly one of buffer and cursor is non-null. index counts the pattern elements and, on
    /// the buffer path, is also the element index being read.
    /// </summary>
    private static ScriptValue EvaluateArrayPattern(EvalContext2 context, ListNode2 pattern, ScriptValue value, Binding3 environment, bool checkStrict) {
        ArrayBuffer buffer;
        uint index;
        SequenceCursor cursor;
        EvaluationContext2 scope = context.Context;
        Node3 element;
        ArgumentBuilder restArray;
        uint restIndex;
        Branch withDefault;
        ResultValue2 source;
        bool needsClose;
        Block rest;
        ScriptValue item;
        bool done;
        uint count;
        IdentifierNode name;
        CellReference realm = scope.GetRealm();
        source = ValueConverter.ToObject(realm, value);
        buffer = null;
        cursor = null;
        // Fast path: an array whose iteration is the default is read by index, so no cursor exists
        // and the finally block has nothing to close.
        if (source.IsArray() && source.HasDefaultIterator()) {
            buffer = ArrayBuffer.FromValue(source);
        } else {
            // Otherwise a synchronous iterator cursor is obtained from the object and stepped once
            // per element.
            cursor = source.ResolveOrThrow(realm, CallMode.Sync, null);
        }
        // completion is passed to the cursor when it is closed. It switches to Throw only in the
        // catch block, so a close after an exception reports the throw.
        EncodingKind completion = EncodingKind.Normal;
        needsClose = false;
        done = false;
        index = 0u;
        Handle<Node3> elements;
        IdentifierNode identifier;
        NameReference member;
        ValueNode2 nested;
        Reference restReference;
        NameReference restMember;
        uint length;
        IdentifierNode restName;
        ValueNode2 restPattern;
        ScriptValue defaultValue;
        ValueNode2 defaultTarget;
        try {
            for (elements = pattern.GetElements(); (long)(ulong)index < elements.GetCount(); index++) {
                element = elements[(int)index];
                // A null element is a hole, as in [, b]: it consumes one item without assigning
                // it.
                if (element == null) {
                    ScriptValue skipped;
                    if (buffer != null) {
                        buffer.TryGetElement(index, out skipped);
                        continue;
                    }
                    if (TryStep(cursor, out skipped, out done)) {
                        continue;
                    }
                    break;
                }
                identifier = (object)element as IdentifierNode;
                Reference reference;
                ScriptValue nestedValue, nextValue;
                // Simple name target. On the cursor path, an exhausted iterator leaves current
                // undefined and TryStep sets done, so the finally block will not close it.
                if (identifier != null) {
                    ScriptValue current;
                    if (buffer != null) {
                        buffer.TryGetElement(index, out current);
                    } else {
                        TryStep(cursor, out current, out done);
                    }
                    AssignToName(scope, identifier.GetName(), current, environment, checkStrict);
                } else {
                    member = (object)element as NameReference;
                    // Member target such as obj.prop. The reference is evaluated before the item
                    // is read, and needsClose is set first so that a throw from evaluating or
                    // assigning still closes the iterator.
                    if (member != null) {
                        needsClose = true;
                        reference = EvaluateReference(context, member);
                        ScriptValue memberValue;
                        if (buffer != null) {
                            buffer.TryGetElement(index, out memberValue);
                        } else {
                            TryStep(cursor, out memberValue, out done);
                        }
                        AssignToReference(scope, reference, memberValue, environment);
                    } else {
                        nested = (object)element as ValueNode2;
                        if (nested != null) {
                            // Nested patterns always recurse with checkStrict true, whatever the
                            // caller passed.
                            if (buffer != null) {
                                buffer.TryGetElement(index, out nestedValue);
                            } else {
                                TryStep(cursor, out nestedValue, out done);
                            }
                            EvaluateNode(context, nested, nestedValue, environment, true);
                        } else {
                            rest = (object)element as Block;
                            // Rest element: it gathers every remaining item into a new array and
                            // then assigns that array to its target.
                            if (rest != null) {
                                needsClose = true;
                                restReference = null;
                                restMember = (object)rest.GetArgument() as NameReference;
                                if (restMember != null) {
                                    restReference = EvaluateReference(context, restMember);
                                }
                                if (buffer != null) {
                                    length = buffer.GetLength();
                                    // The size is the number of items left, and an index at or
                                    // past the length gives 0 instead of an unsigned wrap-around.
                                    // For example, length 5 and index 2 give a 3-item array filled
                                    // from elements 2, 3 and 4.
                                    restArray = scope.GetRealm().GetIntrinsics().GetArrayFactory().CreateArray(index < length ? length - index : 0u, null);
                                    for (restIndex = index; restIndex < length; restIndex++) {
                                        ScriptValue restItem;
                                        buffer.TryGetElement(restIndex, out restItem);
                                        restArray.SetAt(restIndex - index, restItem, false);
                                    }
                                } else {
                                    restArray = scope.GetRealm().GetIntrinsics().GetArrayFactory().CreateArray(0ul, null);
                                    count = 0u;
                                    // The cursor is drained completely, so done ends true and the
                                    // finally block never closes an iterator that is already used
                                    // up; count becomes the array's final length.
                                    done = true;
                                    while (true) {
                                        ResultValue2 next;
                                        if (!cursor.TryGetNext(out next)) {
                                            done = true;
                                            break;
                                        }
                                        nextValue = next.GetProperty((ScriptValue)Constant.ValueKey);
                                        restArray.SetAt(count++, nextValue, false);
                                    }
                                    restArray.SetLength(count);
                                }
                                // The rest target is tried first as a name, then as a nested
                                // pattern, and otherwise falls back to the member reference
                                // evaluated earlier.
                                restName = (object)rest.GetArgument() as IdentifierNode;
                                if (restName != null) {
                                    AssignToName(scope, restName.GetName(), restArray, environment, checkStrict);
                                } else {
                                    restPattern = (object)rest.GetArgument() as ValueNode2;
                                    if (restPattern != null) {
                                        EvaluateNode(context, restPattern, restArray, environment, true);
                                    } else {
                                        AssignToReference(scope, restReference, restArray, environment);
                                    }
                                }
                            } else {
                                withDefault = (object)element as Branch;
                                // Element with a default, such as b = 1. The default is evaluated
                                // only when the item is undefined, and an abrupt result is
                                // returned at once, with the finally block still running.
                                if (withDefault != null) {
                                    if (buffer != null) {
                                        buffer.TryGetElement(index, out item);
                                    } else {
                                        TryStep(cursor, out item, out done);
                                    }
                                    bool usedDefault = false;
                                    if (ValueChecks.IsUndefined(item)) {
                                        defaultValue = NodeEvaluator.Create(withDefault.GetDefault()).Evaluate(context);
                                        if (context.IsAbrupt()) {
                                            return defaultValue;
                                        }
                                        item = defaultValue;
                                        usedDefault = true;
                                    }
                                    name = (object)withDefault.GetTarget() as IdentifierNode;
                                    if (name != null) {
                                        // A function-like default that was actually used is named
                                        // after the target identifier.
                                        if (usedDefault && SyntaxHelpers.IsFunctionLike<Node2>(withDefault.GetDefault())) {
                                            ((FunctionBase)(object)item).SetFunctionName(new StringValue(name.GetName()), null, false);
                                        }
                                        AssignToName(scope, name.GetName(), item, environment, checkStrict);
                                    } else {
                                        // A default with a pattern target, as in [{x} = {}],
                                        // destructures the chosen value recursively.
                                        defaultTarget = (object)withDefault.GetTarget() as ValueNode2;
                                        if (defaultTarget != null) {
                                            EvaluateNode(context, defaultTarget, item, environment, true);
                                        }
                                    }
                                } else {
                                    // Any other element kind is unsupported, and the error message
                                    // includes the element's text.
                                    string category = StringTable2.GetString2(2122285070);
                                    string message = StringTable2.GetString2(2121096628);
                                    string description;
                                    if (element == null) {
                                        description = null;
                                    } else {
                                        description = element.ToString();
                                    }
                                    ErrorReporter.ThrowNotSupported(category, message + description);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when the loop ends normally. Setting needsClose here lets an iterator
            // that may still hold items be closed.
            needsClose = true;
        } catch {
            completion = EncodingKind.Throw;
            throw;
        } finally {
            // The iterator is closed only on the cursor path, only while items may remain (done is
            // false), and only after a member target, a rest element or the normal end of the loop
            // has set needsClose.
            if (needsClose && !done && (object)cursor != null) {
                cursor.Visit(completion);
            }
        }
        return ScriptValue.Undefined;
    }
    /// <summary>
    /// Converts the value to an object and reads each property that the pattern names. Consumed
    /// keys are collected in excluded only when the last property is a rest element, because that
    /// set is what the rest copy leaves out.
    /// </summary>
    private static ScriptValue EvaluateObjectPattern(EvalContext2 context, GroupNode2 pattern, ScriptValue value, Binding3 environment, bool checkStrict) {
        ResultValue2 source;
        ScriptValue key;
        System.Collections.Generic.HashSet<ScriptValue> excluded = pattern.GetProperties().GetCount() > 0 && (object)pattern.GetProperties()[pattern.GetProperties().GetCount() - 1] is Block ? new System.Collections.Generic.HashSet<ScriptValue>() : null;
        source = ValueConverter.ToObject(context.Context.GetRealm(), value);
        for (int index = 0; index < pattern.GetProperties().GetCount(); index++) {
            Entry entry = (object)pattern.GetProperties()[index] as Entry;
            if (entry != null) {
                IdentifierNode keyName = (object)entry.GetKey() as IdentifierNode;
                // Keys that are computed, or that are not plain identifiers, are evaluated and
                // passed through ToPropertyKey; an abrupt result ends the pattern early.
                if (keyName == null || entry.IsComputed()) {
                    ScriptValue computedKey = NodeEvaluator.Create(entry.GetKey()).Evaluate(context);
                    if (context.IsAbrupt()) {
                        return computedKey;
                    }
                    key = ValueConverter.ToPropertyKey(computedKey);
                } else {
                    key = (ScriptValue)keyName.GetName();
                }
                // Every key, computed ones included, is recorded so that the rest copy skips it.
                excluded?.Add(key);
                Branch withDefault = (object)entry.GetValue() as Branch;
                if (withDefault != null) {
                    ScriptValue item;
                    source.TryGetValue(key, out item);
                    bool usedDefault = false;
                    // The default applies only when ValueChecks.IsUndefined accepts the value that
                    // was read.
                    if (ValueChecks.IsUndefined(item)) {
                        ScriptValue defaultValue = NodeEvaluator.Create(withDefault.GetDefault()).Evaluate(context);
                        if (context.IsAbrupt()) {
                            return defaultValue;
                        }
                        item = defaultValue;
                        usedDefault = true;
                    }
                    ValueNode2 defaultTarget = (object)withDefault.GetTarget() as ValueNode2;
                    if (defaultTarget != null) {
                        EvaluateNode(context, defaultTarget, item, environment, true);
                        continue;
                    }
                    // The target falls back to keyName for shorthand such as {a = 1}.
                    IdentifierNode defaultName = (object)withDefault.GetTarget() as IdentifierNode ?? keyName;
                    if (usedDefault && SyntaxHelpers.IsFunctionLike<Node2>(withDefault.GetDefault())) {
                        ((FunctionBase)(object)item).SetFunctionName((ScriptValue)defaultName.GetName(), null, false);
                    }
                    AssignToName(context.Context, defaultName.GetName(), item, environment, checkStrict);
                    continue;
                }
                // A pattern value such as {a: {b}} destructures the property's value recursively.
                ValueNode2 nested = (object)entry.GetValue() as ValueNode2;
                if (nested != null) {
                    ScriptValue nestedValue;
                    source.TryGetValue(key, out nestedValue);
                    EvaluateNode(context, nested, nestedValue, environment, true);
                    continue;
                }
                NameReference member = (object)entry.GetValue() as NameReference;
                if (member != null) {
                    Reference reference = EvaluateReference(context, member);
                    ScriptValue memberValue;
                    source.TryGetValue(key, out memberValue);
                    AssignToReference(context.Context, reference, memberValue, environment);
                    continue;
                }
                // Plain entry: {a: b} assigns to b, and the shorthand {a} falls back to the key
                // name.
                IdentifierNode name = (object)entry.GetValue() as IdentifierNode ?? keyName;
                ScriptValue propertyValue;
                source.TryGetValue(key, out propertyValue);
                AssignToName(context.Context, name.GetName(), propertyValue, environment, checkStrict);
                continue;
            }
            // Any property that is not an Entry is taken to be the rest element, and the cast
            // throws if it is anything else.
            Block rest = (Block)(object)pattern.GetProperties()[index];
            IdentifierNode restName = (object)rest.GetArgument() as IdentifierNode;
            if (restName != null) {
                // Capacity is the own property count minus the excluded keys, never below zero;
                // for example, 5 own properties and 2 consumed keys give 3.
                int capacity = System.Math.Max(0, (source.GetOwnProperties()?.GetCount() ?? 0) - excluded.Count);
                ResultValue2 restObject = context.Context.GetRealm().GetIntrinsics().GetObjectFactory().CreateObject(capacity);
                source.CopyPropertiesExcluding(restObject, excluded);
                AssignToName(context.Context, restName.GetName(), restObject, environment, checkStrict);
            } else {
                ValueNode2 restPattern = (object)rest.GetArgument() as ValueNode2;
                if (restPattern != null) {
                    // A pattern rest target receives the original value, not a filtered copy.
                    EvaluateNode(context, restPattern, value, environment, true);
                } else {
                    NameReference restMember = (object)rest.GetArgument() as NameReference;
                    if (restMember != null) {
                        Reference restReference = EvaluateReference(context, restMember);
                        ResultValue2 restObject = context.Context.GetRealm().GetIntrinsics().GetObjectFactory().CreateObject(0);
                        source.CopyPropertiesExcluding(restObject, excluded);
                        AssignToReference(context.Context, restReference, restObject, environment);
                    } else {
                        ErrorReporter.ThrowInvalidOperation(StringTable2.GetString2(2121096691) + rest.GetArgument()?.ToString());
                    }
                }
            }
        }
        return ScriptValue.Undefined;
    }
    /// <summary>
    /// Initializes the binding when an environment is given and writes through PutValue otherwise.
    /// It then returns the reference to the scope's pool, so callers must not use it afterwards.
    /// </summary>
    private static void AssignToReference(EvaluationContext2 scope, Reference reference, ScriptValue value, Binding3 environment) {
        if ((object)environment != null) {
            reference.InitializeReferencedBinding(value);
        } else {
            scope.PutValue(reference, value);
        }
        scope.ReferencePool.Return(reference);
    }
    /// <summary>
    /// Evaluates a member target to a Reference. A result that is not a Reference raises a
    /// ReferenceError, and EnsureValid is applied against the realm before the reference is
    /// returned.
    /// </summary>
    private static Reference EvaluateReference(EvalContext2 context, NameReference member) {
        BindingEvaluator evaluator = new BindingEvaluator(member);
        Reference reference = evaluator.EvaluateWith(context) as Reference;
        if (reference == null) {
            CellReference realm = context.Context.GetRealm();
            string message = StringTable2.GetString2(2121096663);
            ErrorReporter.ThrowReferenceError(realm, message);
        }
        reference.EnsureValid(context.Context.GetRealm());
        return reference;
    }
    /// <summary>
    /// Initialization through an environment skips the strict check. For plain assignment, an
    /// unresolvable name throws only when checkStrict is set and the code is strict; otherwise
    /// PutValue receives it.
    /// </summary>
    private static void AssignToName(EvaluationContext2 scope, string name, ScriptValue value, Binding3 environment, bool checkStrict) {
        Reference reference = scope.ResolveBinding(name, environment);
        if ((ScriptValue)environment != (ScriptValue)null) {
            reference.InitializeReferencedBinding(value);
            return;
        }
        if (checkStrict && reference.IsUnresolvable() && ExecutionScope.IsStrict()) {
            ErrorReporter.ThrowReferenceError(scope.GetRealm(), reference);
        }
        scope.PutValue(reference, value);
    }
}
