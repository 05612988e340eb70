/*
 * Turns different sources into step-by-step cursors whose results are ResultValue2 objects
 * carrying a value and a done flag. A caller calls TryGetNext repeatedly until it returns false,
 * and calls Visit to end early. The base class walks a .NET enumerator, and its nested subclasses
 * walk a list, a script object's next function, the text elements of a string, or a counter store.
 * Results are built as ValueCursor, TerminalCursor or ResultNode objects, all on the context held
 * in dora.
 */
using System;
using System.Collections.Generic;

internal partial class SequenceCursor : ResultValue2 {
    private readonly IEnumerator<ScriptValue> enumerator;

    public SequenceCursor(EvaluationContext2 context, IEnumerable<ScriptValue> source) : base(context) {
        enumerator = source.GetEnumerator();
        // The enumerator is taken once in the constructor, so each cursor makes a single pass over
        // its source.
        doqz = context.fvnw().ezoz().fezq();
    }

    public override object GetValue() {
        // A cursor has no plain value: this reports through ErrorReporter.bvpo and returns null if
        // that call returns.
        ErrorReporter.bvpo(null);
        return null;
    }

    public override bool Equals(ScriptValue other) {
        return false;
    }

    /// <summary>
    /// No done flag is passed, so ValueCursor sets it from whether the current value is null. After
    /// the end, the result is Undefined with done forced to true.
    /// </summary>
    public virtual bool TryGetNext(out ResultValue2 result) {
        if (enumerator.MoveNext()) {
            result = new ValueCursor(dora, enumerator.Current, default(bool?));
            return true;
        }
        result = ValueCursor.CreateFrom(dora, null);
        return false;
    }

    public virtual void Visit(EncodingKind kind) {
    }

    /// <summary>
    /// Maps done to BooleanValue.dygd and not-done to BooleanValue.dygc inside a ResultNode.
    /// </summary>
    private ResultValue2 CreateResult(ScriptValue value, bool done) {
        return new ResultNode(dora, value, done ? BooleanValue.dygd : BooleanValue.dygc);
    }

    internal sealed class ListCursor : SequenceCursor {
        private readonly List<ScriptValue> values;
        private int index;
        /// <summary>
        /// Once set, this latch keeps the cursor exhausted even if the list grows later.
        /// </summary>
        private bool finished;

        public ListCursor(EvaluationContext2 context, List<ScriptValue> values) : base(context) {
            this.values = values;
            index = 0;
        }

        /// <summary>
        /// For a two-item list, the first two calls return true with items 0 and 1, and the third
        /// sets finished and returns an empty TerminalCursor.
        /// </summary>
        public override bool TryGetNext(out ResultValue2 result) {
            if (!finished && index < values.Count) {
                ScriptValue item = values[index];
                index++;
                result = new ValueCursor(dora, item, default(bool?));
                return true;
            }
            finished = true;
            result = SequenceCursor.TerminalCursor.CreateEmpty(dora);
            return false;
        }
    }

    internal sealed class ResolvedCursor : SequenceCursor {
        private readonly ResultValue2 source;
        private readonly IFunctionApplier applier;

        public ResolvedCursor(ResultValue2 source) : base(source.dorc()) {
            this.source = source;
            // The next function is looked up once, with the source as the receiver. If it is not
            // an IFunctionApplier, the error is reported and applier stays unset.
            IFunctionApplier nextFunction = source.GetPropertyWithReceiver(Constant.fzpz, source) as IFunctionApplier;
            if (nextFunction == null) {
                ErrorReporter.bvpl(source.dorc().fvnw(), null);
                return;
            }
            applier = nextFunction;
        }

        public override bool TryGetNext(out ResultValue2 result) {
            result = ResolveNext();
            ScriptValue done = result.GetProperty(Constant.fzqa);
            // Returns true when ValueChecks.edpf accepts the done property or ValueConverter.crfd
            // gives false for it.
            return ValueChecks.edpf(done) || !ValueConverter.crfd(done);
        }

        private ResultValue2 ResolveNext() {
            // The function is called on the source with no arguments. A result that is not a
            // ResultValue2 is reported with its text, and null is returned if the report returns.
            ScriptValue value = applier.Apply(source, ValueArrayExtensions.EmptyValues);
            ResultValue2 next = value as ResultValue2;
            if (!(value is ResultValue2)) {
                ErrorReporter.bvpl(source.dorc().fvnw(), StringTable2.GetString2(2121119825) + value + StringTable2.GetString2(2121119816));
            }
            return next;
        }

        public override void Visit(EncodingKind kind) {
            // A missing handler, or one that ValueChecks.edpg accepts, ends the method without
            // calling anything.
            if (!source.doru(Constant.fzqc, out ScriptValue handler) || ValueChecks.edpg(handler)) {
                return;
            }

            IFunctionApplier closer = handler as IFunctionApplier;
            if (closer == null) {
                ErrorReporter.bvpl(source.dorc().fvnw(), handler?.ToString() + StringTable2.GetString2(2121421837));
            }

            ScriptValue outcome = ScriptValue.Undefined;
            try {
                outcome = closer.Apply(source, ValueArrayExtensions.EmptyValues);
            }
            catch {
                // Only kind gskp swallows an exception from the handler, and that kind also skips
                // the object check on the outcome below.
                if (kind != EncodingKind.gskp) {
                    throw;
                }
            }

            if (kind != EncodingKind.gskp && !outcome.IsObject()) {
                ErrorReporter.bvpl(source.dorc().fvnw(), StringTable2.GetString2(2121119904));
            }
        }
    }

    internal sealed class TerminalCursor : ResultValue2 {
        public TerminalCursor(EvaluationContext2 context, ScriptValue first, ScriptValue second) : base(context) {
            // An empty terminal has only the done entry. Otherwise both values go into a two-slot
            // argument list stored under the first key.
            bool empty = first is null && second is null;
            if (!empty) {
                ArgumentBuilder arguments = context.fvnw().ezoz().feyr().ggxz(2ul, null);
                arguments.gtnl(0u, first, false);
                arguments.gtnl(1u, second, false);
                dorm(StringTable2.GetString2(2122306366), new ValueWrapper2(arguments, ValueKind2.dfzx));
            }
            // The done entry is ValueWrapper2.lxc.dfzv for an empty terminal and dfzu otherwise.
            dorm(StringTable2.GetString2(2121160260), empty ? ValueWrapper2.lxc.dfzv : ValueWrapper2.lxc.dfzu);
        }

        internal static ResultValue2 CreateEmpty(EvaluationContext2 context) {
            return new TerminalCursor(context, null, null);
        }
    }

    internal sealed class TextElementCursor : SequenceCursor {
        private readonly System.Globalization.TextElementEnumerator textElements;

        public TextElementCursor(EvaluationContext2 context, string text) : base(context) {
            // Splits by text elements, not chars, so a letter followed by a combining mark comes
            // back as one string.
            textElements = System.Globalization.StringInfo.GetTextElementEnumerator(text);
        }

        public override bool TryGetNext(out ResultValue2 result) {
            if (textElements.MoveNext()) {
                result = new ValueCursor(dora, (ScriptValue)(string)textElements.Current);
                return true;
            }
            result = TerminalCursor.CreateEmpty(dora);
            return false;
        }
    }

    internal sealed class CountingCursor : SequenceCursor {
        private readonly CounterStore counters;
        private readonly string counterName;
        private readonly bool repeating;
        private readonly bool option;
        private bool finished;

        public CountingCursor(EvaluationContext2 context, ResultValue2 store, string counterName, bool repeating, bool option) : base(context) {
            // A store that is not a CounterStore is reported, and null is kept in counters if the
            // report returns.
            CounterStore counterStore = store as CounterStore;
            if (counterStore is null) {
                ErrorReporter.bvpl(context.fvnw(), null);
            }
            counters = counterStore;
            this.counterName = counterName;
            this.repeating = repeating;
            this.option = option;
        }

        public override bool TryGetNext(out ResultValue2 result) {
            // After finishing, every later call returns an Undefined value marked done without
            // reading the store again.
            if (finished) {
                result = CreateResult(ScriptValue.Undefined, true);
                return false;
            }
            ScriptValue value = CounterReader.bwcu(counters, counterName);
            if (ValueChecks.edpq(value)) {
                finished = true;
                result = CreateResult(ScriptValue.Undefined, true);
                return false;
            }
            // In repeating mode the cursor stays open. Each time the value's PresetP property
            // converts to an empty string, the counter dlqq is read as an unsigned number and
            // stored back one higher, so 4 becomes 5. Without repeating, the first value ends the
            // cursor.
            if (repeating) {
                if (ValueConverter.crgc(value.GetProperty(StringValue.PresetP)) == string.Empty) {
                    ulong next = ValueConverter.crfh(counters.GetProperty(CounterStore.dlqq)) + 1;
                    counters.dorv(CounterStore.dlqq, next, true);
                }
            } else {
                finished = true;
            }
            result = CreateResult(value, false);
            return true;
        }
    }

    internal sealed class ValueCursor : ResultValue2 {
        public ValueCursor(EvaluationContext2 context, ScriptValue value, bool? done = default(bool?)) : base(context) {
            // The value entry is written only for a non-default value, while the done entry is
            // always written.
            if (value != default(ScriptValue)) {
                dorm(StringTable2.GetString2(2122306366), new ValueWrapper2(value, ValueKind2.dfzx));
            }
            dorm(StringTable2.GetString2(2121160260), new ValueWrapper2(done.HasValue ? done.GetValueOrDefault() : value is null, ValueKind2.dfzx));
        }

        internal static ResultValue2 CreateFrom(EvaluationContext2 context, ScriptValue value) {
            // Null becomes Undefined and done is forced to true, so the result always marks the
            // end.
            return new ValueCursor(context, value ?? ScriptValue.Undefined, true);
        }
    }
}
