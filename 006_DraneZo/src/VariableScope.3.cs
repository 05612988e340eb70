/*
 * Holds named values for one scope. The most recent name is cached in `lastName` and `lastSlot`.
 * The `slots` map is created only once a second distinct name arrives. One special name, compared
 * against a `StringTable` entry, lives apart in `nullSlot`. `Bind` fills that special slot from
 * the call's arguments array and then destructures the element list against the passed values.
 * `BindElement` recurses through references, rest-style indirections, sequences, keyed
 * enumerations and conditionals with defaults, and each binding ends in `BindName`. `nullFlag`
 * records whether the special slot was read, and `Finish` uses it to decide between releasing the
 * array and calling `doee` on it.
 */
using System;

internal sealed class VariableScope : CacheBase
{
    /// <summary>
    /// Null until a second distinct name is stored; from then on SetSlot also writes the cached
    /// entry, so the map holds every ordinary name including the cached one.
    /// </summary>
    private SlotMap<CacheSlot> slots;
    private bool hasLast;
    private string lastName;
    private CacheSlot lastSlot;
    private CacheSlot nullSlot;
    /// <summary>
    /// Three states: false at start, true once the special slot is read, null after Finish has
    /// called doee.
    /// </summary>
    private bool? nullFlag;

    public VariableScope(ExpressionContext context) : base(context)
    {
        nullSlot = new CacheSlot();
        nullFlag = false;
    }

    private void SetSlot(string name, CacheSlot slot)
    {
        // Example: Declare a then Declare b creates the map, stores a, caches b and also stores b;
        // declaring a again while a is cached creates no map.
        if (hasLast && lastName != name)
        {
            if (slots == null)
            {
                slots = new SlotMap<CacheSlot>();
            }
            slots[lastName] = lastSlot;
        }
        hasLast = true;
        lastName = name;
        lastSlot = slot;
        if (slots != null)
        {
            slots[name] = slot;
        }
    }

    /// <summary>
    /// Order is cache, then the special name, then the map indexer; unlike TryGetSlot, the special
    /// slot is returned even when it holds no value.
    /// </summary>
    private CacheSlot GetSlot(string name)
    {
        if (hasLast && lastName == name)
        {
            return lastSlot;
        }
        // The length test is a cheap check before fetching and comparing the table string.
        if (name.Length == 9 && name == StringTable.ypf(1422528482))
        {
            nullFlag = true;
            return nullSlot;
        }
        return slots[name];
    }

    private bool HasName(string name)
    {
        // The special name counts as present only while its slot holds a value.
        if (name.Length == 9 && name == StringTable.ypf(1422528482))
        {
            return (object)nullSlot.cuar != null;
        }
        if (hasLast && name == lastName)
        {
            return true;
        }
        if (slots != null)
        {
            return slots.aept(name);
        }
        return false;
    }

    private void RemoveName(string name)
    {
        // The cache is reset to an empty slot, and the name is still removed from the map, which
        // holds it too once created.
        if (hasLast && name == lastName)
        {
            hasLast = false;
            lastName = null;
            lastSlot = new CacheSlot();
        }
        if (name == StringTable.ypf(1422528482))
        {
            nullSlot.cuar = null;
        }
        else if (slots != null)
        {
            slots.aepw(name);
        }
    }

    private bool TryFindSlot(string name, out CacheSlot slot)
    {
        slot = new CacheSlot();
        if (hasLast && lastName == name)
        {
            slot = lastSlot;
            return true;
        }
        if (slots != null)
        {
            return slots.aepv(name, out slot);
        }
        return false;
    }

    public override bool Contains(string name)
    {
        return HasName(name);
    }

    /// <summary>
    /// The special name matches here only when its slot holds a value, and a successful match also
    /// marks it as read.
    /// </summary>
    internal override bool TryGetSlot(string name, bool throwIfUndefined, out CacheSlot slot)
    {
        if (hasLast && lastName == name)
        {
            slot = lastSlot;
            return true;
        }
        if (name.Length == 9 && name == StringTable.ypf(1422528482) && (object)nullSlot.cuar != null)
        {
            nullFlag = true;
            slot = nullSlot;
            return true;
        }
        if (slots != null)
        {
            return slots.aepv(name, out slot);
        }

        slot = new CacheSlot();
        return false;
    }

    public override void Declare(string name, DataValue value, bool mutable)
    {
        SetSlot(name, new CacheSlot(value, mutable, true));
    }

    /// <summary>
    /// The value is written only when the slot's cuat flag is set; otherwise strict mode reports
    /// through Diagnostics.eslh and non-strict mode drops the write.
    /// </summary>
    public override void Assign(string name, DataValue value, bool strict)
    {
        CacheSlot slot = GetSlot(name);
        if (slot.cuat)
        {
            slot.cuar = value;
        }
        else if (strict)
        {
            Diagnostics.eslh(fjxk, StringTable.ypf(1422499125));
        }
    }

    public override DataValue Get(string name, bool throwIfUndefined)
    {
        CacheSlot slot = GetSlot(name);
        return Resolve(name, throwIfUndefined, slot);
    }

    internal override DataValue Resolve(string name, bool throwIfUndefined, CacheSlot slot)
    {
        return ReadValue(throwIfUndefined, slot);
    }

    private DataValue ReadValue(bool throwIfUndefined, CacheSlot slot)
    {
        // A slot without cuat whose value kind is Undefined yields DataValue.dncn, or throws when
        // throwIfUndefined is set.
        if (!slot.cuat && slot.cuar.dncp == ValueKind.Undefined)
        {
            if (throwIfUndefined)
            {
                ThrowUndefined();
            }
            return DataValue.dncn;
        }
        return slot.cuar;
    }

    private void ThrowUndefined()
    {
        throw new StateException(fjxk.balo(), StringTable.ypf(1422499183));
    }

    /// <summary>
    /// An empty slot counts as removed; a slot holding a value is removed only when its cuas flag
    /// is set, otherwise false is returned.
    /// </summary>
    public override bool Remove(string name)
    {
        CacheSlot slot = GetSlot(name);
        if ((object)slot.cuar == null)
        {
            return true;
        }
        if (slot.cuas)
        {
            RemoveName(name);
            return true;
        }
        return false;
    }

    public override DataValue Empty()
    {
        return DataValue.dncn;
    }

    public override string[] GetNames()
    {
        // After the map is created the cached name is also stored in it, so it is counted
        // separately only while there is no map.
        int count = (hasLast && slots == null) ? 1 : 0;
        // Example: a map holding a and b plus a filled special slot gives a count of 3, and the
        // special name is placed before the map's keys.
        if ((object)nullSlot.cuar != null)
        {
            ++count;
        }
        if (slots != null)
        {
            count += slots.aepr();
        }
        string[] array = count > 0 ? new string[count] : EmptyArray.ezmz<string>();
        int index = 0;
        if (hasLast && slots == null)
        {
            array[index++] = lastName;
        }
        if ((object)nullSlot.cuar != null)
        {
            array[index++] = StringTable.ypf(1422528482);
        }
        if (slots != null)
        {
            slots.aeqc().CopyTo(array, index);
        }
        return array;
    }

    internal void Bind(ObjectValue target, DataValue[] values, ArrayValue arguments, Scope scope)
    {
        ItemList<Element> elements = scope.anov();
        // Taken before any binding: when the scope starts with no names, BindName skips the lookup
        // of existing slots and always creates fresh ones.
        bool silently = slots == null && !hasLast;
        // The special slot receives the arguments array only if it is still empty and the target
        // is not a ReferenceMarker.
        if ((object)nullSlot.cuar == null && !(target is ReferenceMarker))
        {
            nullSlot = new CacheSlot(arguments, false, true);
        }
        for (int index = 0; index < elements.Count; ++index)
        {
            BindElement(elements[index], values, index, silently);
        }
    }

    private void BindElement(Element element, DataValue[] values, int index, bool silently)
    {
        // Elements past the end of values bind to DataValue.dncn.
        DataValue resourceValue = (index < values.Length) ? values[index] : DataValue.dncn;
        Reference reference;
        if ((reference = (element as Reference)) != null)
        {
            BindName(reference.fckj, resourceValue, silently);
            return;
        }
        Indirection indirection;
        if ((indirection = (element as Indirection)) != null)
        {
            // Collects values from index onward, e.g. five values at index 2 give three items at
            // positions 0 to 2; an index at or past the end clamps to an empty buffer.
            int remaining = values.Length - (index + 1) + 1;
            Buffer2 buffer = fjxk.bake().fuzf((uint)((remaining > 0) ? remaining : 0));
            uint position = 0u;
            for (int current = index; current < values.Length; current++)
            {
                buffer.brgv(position++, values[current], false);
            }
            resourceValue = buffer;
            Reference target;
            if ((target = (indirection.ggoi as Reference)) != null)
            {
                BindName(target.fckj, resourceValue, silently);
                return;
            }
            ArrayRef arrayRef;
            if ((arrayRef = (indirection.ggoi as ArrayRef)) != null)
            {
                // A nested array pattern is rebound with the collected buffer as its single value.
                BindElement(arrayRef, new DataValue[1]
                {
                    resourceValue
                }, 0, silently);
                return;
            }
            Diagnostics.esld(fjxk, StringTable.ypf(1422499488));
            return;
        }
        Sequence sequence;
        if ((sequence = (element as Sequence)) != null)
        {
            if (resourceValue.dnda())
            {
                Diagnostics.eslh(fjxk, StringTable.ypf(1422499480));
            }
            Buffer2 items = null;
            DataValue[] itemValues = EmptyArray.ezmz<DataValue>();
            // Items come straight from dndf when dnct holds. Otherwise a binding is iterated
            // through ElementWriter, capped at the pattern's element count. If neither applies,
            // itemValues stays empty and every sub-element gets dncn.
            if (resourceValue.dnct())
            {
                items = resourceValue.dndf();
            }
            else
            {
                Binding binding;
                if (resourceValue.dncw() && resourceValue.dndh(fjxk, out binding))
                {
                    items = fjxk.bake().fuzf(0u);
                    new ElementWriter(fjxk, items, binding, sequence.bpbq.Count).fjhj();
                }
            }
            if ((object)items != null)
            {
                itemValues = new DataValue[(int)items.brhj()];
                for (uint itemIndex = 0u; itemIndex < items.brhj(); itemIndex++)
                {
                    itemValues[(int)itemIndex] = items.brgq(itemIndex);
                }
            }
            for (uint elementIndex = 0u; elementIndex < sequence.bpbq.Count; elementIndex++)
            {
                BindElement(sequence.bpbq[(int)elementIndex], itemValues, (int)elementIndex, silently);
            }

            return;
        }
        Enumerable2 enumerable;
        if ((enumerable = (element as Enumerable2)) != null)
        {
            if (resourceValue.dncs())
            {
                Diagnostics.eslh(fjxk, StringTable.ypf(1422499581));
            }
            if (!resourceValue.dncw())
            {
                return;
            }
            Evaluator evaluator = resourceValue.dndd();
            // One pooled argument array is reused for every property and returned to fjxk.bail
            // after the loop.
            DataValue[] argument = fjxk.bail.dmsl(1);
            ItemList<Item>.bws enumerator = enumerable.fjmo.arcr();
            try
            {
                while (enumerator.MoveNext())
                {
                    Item item = enumerator.Current;
                    // The property key is a plain name, a field name, or a computed key evaluated
                    // and converted by NameHelper.fghm.
                    Reference key = item.bpvj as Reference;
                    if (key != null)
                    {
                        resourceValue = evaluator.aeas(key.fckj);
                    }
                    else
                    {
                        FieldRef field = item.bpvj as FieldRef;
                        if (field != null)
                        {
                            resourceValue = evaluator.aeas(field.dvxj);
                        }
                        else
                        {
                            CallRef call = item.bpvj as CallRef;
                            if (call != null)
                            {
                                Wrapper wrapper = Wrapper.dutt(fjxk, call);
                                resourceValue = evaluator.aeas(NameHelper.fghm(wrapper.ahas()));
                            }
                        }
                    }
                    argument[0] = resourceValue;
                    BindElement(item.bpvl, argument, 0, silently);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    ((IDisposable)enumerator).Dispose();
                }
            }
            fjxk.bail.dmsm(argument);
            return;
        }
        Conditional conditional;
        if ((conditional = (element as Conditional)) != null)
        {
            Reference left = conditional.dwwh as Reference;
            Reference right = conditional.dwwi as Reference;
            // The same name on both sides is reported through Diagnostics.eslf before binding
            // continues.
            if (left != null && right != null && left.fckj == right.fckj)
            {
                Diagnostics.eslf(fjxk, right.fckj);
            }
            // When dncr holds, the default expression is evaluated, lambdas inside a fresh frame;
            // if the left side is a name and dwwi passes TypeTest.bzbu, the resulting object gets
            // that name through dizm.
            if (resourceValue.dncr())
            {
                Func<Wrapper, DataValue> invoke = InvokeInFrame;
                Expression expression = CastHelper.cmrf<Expression>(conditional.dwwi);
                Wrapper wrapper = Wrapper.dutt(fjxk, expression);
                resourceValue = (wrapper is Lambda) ? invoke(wrapper) : wrapper.ahas();
                if (left != null && TypeTest.bzbu<Element>(conditional.dwwi))
                {
                    ((ObjectValue)resourceValue).dizm(left.fckj);
                }
            }
            BindElement(conditional.dwwh, new DataValue[1]
            {
                resourceValue
            }, 0, silently);
        }
    }

    private void BindName(string name, DataValue resourceValue, bool silently)
    {
        CacheSlot existing;
        // An existing writable slot is overwritten in place and an existing non-writable one is
        // reported; otherwise a new slot is made, and the special name goes directly into
        // nullSlot, bypassing the cache and the map.
        if (!silently && TryFindSlot(name, out existing))
        {
            if (existing.cuat)
            {
                GetSlot(name).cuar = resourceValue;
                return;
            }
            else
            {
                Diagnostics.eslh(fjxk, StringTable.ypf(1422499125));
                return;
            }
        }
        CacheSlot slot = new CacheSlot(resourceValue, false, true);
        if (name.Length == 9 && name == StringTable.ypf(1422528482))
        {
            nullSlot = slot;
        }
        else
        {
            SetSlot(name, slot);
        }
    }

    /// <summary>
    /// Declares each plain name found in the groups' entries with DataValue.dncn, leaving names
    /// already present untouched; groups itself is not reassigned.
    /// </summary>
    internal void Prepare(ref ItemList<Group> groups)
    {
        int groupCount = groups.Count;
        for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
        {
            Group group = groups[groupIndex];
            int entryCount = group.fteb.Count;
            for (int entryIndex = 0; entryIndex < entryCount; entryIndex++)
            {
                Reference reference;
                if ((reference = (group.fteb[entryIndex].cevs as Reference)) != null)
                {
                    string name = reference.fckj;
                    if (!HasName(name))
                    {
                        CacheSlot slot = new CacheSlot(DataValue.dncn, false, true);
                        SetSlot(name, slot);
                    }
                }
            }
        }
    }

    internal static DataValue Unwrap(Scope scope, DataValue value, int index)
    {
        // Only when value satisfies dncr and the element at index is a Conditional with a FieldRef
        // default is the normalized field returned; an index past the list returns value
        // unchanged.
        if (value.dncr() && scope != null && index < scope.anov().Count)
        {
            Conditional conditional;
            FieldRef field;
            if ((conditional = (scope.anov()[index] as Conditional)) != null && (field = (conditional.dwwi as FieldRef)) != null)
            {
                return Normalizer.dipp(field);
            }
        }
        return value;
    }

    internal override void Finish()
    {
        ArrayValue arguments;
        if ((arguments = (nullSlot.cuar as ArrayValue)) == null)
        {
            return;
        }
        // Acts only on an ArrayValue in the special slot. An array without dody that was never
        // read is handed to fjxk.baik.fida and the slot is cleared. A read or flagged array with
        // entries gets doee once; setting nullFlag to null stops both branches on later calls.
        if (!arguments.dody && nullFlag == false)
        {
            fjxk.baik.fida(arguments);
            nullSlot = new CacheSlot();
        }
        else if (nullFlag.HasValue && arguments.dodv.Length != 0)
        {
            arguments.doee();
            nullFlag = null;
        }
    }

    private DataValue InvokeInFrame(Wrapper wrapper)
    {
        // A new frame based on the current one is pushed with the current cvmk, the wrapper is
        // evaluated, and bamj pops the frame again.
        Frame current = fjxk.bals().cvmi;
        Frame frame = Frame.altu(fjxk, current);
        fjxk.bamh(frame, frame, fjxk.bals().cvmk);
        DataValue result = wrapper.ahas();
        fjxk.bamj();
        return result;
    }

    /// <summary>
    /// Writes each item from a binding iteration into target at consecutive positions from 0,
    /// stopping after count items.
    /// </summary>
    private sealed class ElementWriter : tnr
    {
        private Buffer2 target;
        private int count;
        private long position;

        public ElementWriter(ExpressionContext context, Buffer2 target, Binding binding, int count) : base(context, binding, 0)
        {
            position = -1;
            this.target = target;
            this.count = count;
        }

        /// <summary>
        /// With count 2, the first call writes position 0 and the second position 1, after which
        /// HasMore returns false because 2 &lt; 2 fails.
        /// </summary>
        protected override void OnItem(DataValue[] arguments, DataValue item)
        {
            ++position;
            DataValue value = fjhl(item);
            target.brgv((uint)position, value, false);
        }

        /// <summary>
        /// Counting runs from -1, so the limit check adds one to permit exactly count calls.
        /// </summary>
        protected override bool HasMore()
        {
            return position + 1 < count;
        }

        protected override void ReleaseItem()
        {
            // Runs only once at least one item has been written, applying brgw to the last written
            // position before fjhk.
            if (position >= 0)
            {
                target.brgw((uint)position);
                fjhk();
            }
        }
    }
}
