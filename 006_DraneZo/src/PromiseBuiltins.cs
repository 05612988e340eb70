internal sealed partial class PromiseBuiltins : BaseNode {
    internal PromiseBuiltins(Context context, ExecutionAgent agent, ArrayFunctions arrayFunctions, FunctionLibrary2 library) : base(context, agent, adzc) {
        owner = arrayFunctions;
        // SetState has to run before endBuffer is built. endBuffer wraps GetState(), which would
        // otherwise still return null here.
        SetState(new ScriptFunctionTable(context, agent, this, library));
        startBuffer = new CellValue((Value)1, BindingMode.Configurable);
        endBuffer = new CellValue((Value)GetState(), BindingMode.AllForbidden);
    }
    /// <summary>
    /// A static constructor runs before the first instance is made, so every constructor call hands
    /// this same name value to the base.
    /// </summary>
    static PromiseBuiltins() => adzc = new StringValue2(StringTable.foup(620525693));
    /// <summary>
    /// Returns whatever SetState stored last. GetTable reaches it from a frame.
    /// </summary>
    internal ScriptFunctionTable GetState() {
        return adzd;
    }
    internal void SetState(ScriptFunctionTable table) => adzd = table;
    /// <summary>
    /// Builds a property table of seven native functions and a symbol table with one getter, then
    /// installs them with hkxx and hkxy. Each function is a NativeFunction marked Configurable,
    /// wrapped in a CellValue marked Configurable and Writable. Its declared length is 1, except
    /// for the last entry, which takes 0.
    /// </summary>
    protected override void RegisterFunctions() {
        BindingTable properties = new BindingTable(6, false);
        properties[(PropertyKey)StringTable.foup(619540195)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619540195), new System.Func<Value, Value[], Value>(All), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        properties[(PropertyKey)StringTable.foup(620515455)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620515455), new System.Func<Value, Value[], Value>(AllSettled), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        properties[(PropertyKey)StringTable.foup(619588302)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619588302), new System.Func<Value, Value[], Value>(Any), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        // Runs the same steps as Race. Each element is passed through the constructor's resolving
        // function, and its then method receives the same erge and ergk pair from one capability,
        // so all elements report to shared functions.
        properties[(PropertyKey)StringTable.foup(620515392)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620515392), new System.Func<Value, Value[], Value>((Value thisObject, Value[] arguments) => {
            Value next;
            soq capability;
            ExpressionNode iterator;
            Value promise;
            ChildElement resolve;
            // On false, PrepareCombinator has already called the capability's ergg with the error,
            // so only ergc is left to return.
            if (!PrepareCombinator(thisObject, arguments, StringTable.foup(620519001), out capability, out resolve, out iterator))
                return capability.ergc();
            try {
                while (true) {
                    // Errors raised while stepping the iterator or reading the item's value reject
                    // without closing the iterator. Errors raised later in the loop reach the
                    // outer handler, which closes it first.
                    try {
                        dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd item;
                        if (!iterator.__n69319dfaa3c72425e0fc02cf(out item)) {
                            break;
                        }
                        next = item.fxug((Value)rsg.ejdc);
                    } catch (rpg error) {
                        capability.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
                        return capability.ergc();
                    }
                    promise = resolve.__ndd525d1c6d43bbd78662f74f(thisObject, new Value[] {next});
                    Globals.bdyv(promise, (Value)StringTable.foup(620519934), new Value[] {
                        (Value)(object)capability.erge(), capability.ergk() });
                }
            } catch (rpg error) {
                // The iterator is closed with ArgumentKind.Throw before the rejection, because the
                // loop is abandoned with elements possibly still unread.
                iterator.__n7026f10d31c6563c8556aa95(ArgumentKind.Throw);
                capability.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
                return capability.ergc();
            }
            return capability.ergc();
        } ), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        properties[(PropertyKey)StringTable.foup(620515419)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620515419), new System.Func<Value, Value[], Value>(Reject), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        properties[(PropertyKey)StringTable.foup(620515368)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620515368), new System.Func<Value, Value[], Value>(PromiseResolve), 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        // Returns a fresh object carrying ergc, ergi and ergk from a new capability. The last two
        // use the same keys as the PromiseResolve and Reject entries. It runs the same steps as
        // WithResolvers, except that the object's creation chain starts at hkxk.bdxq() rather than
        // Globals.bdxq().
        properties[(PropertyKey)StringTable.foup(620515366)] = new CellValue(new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(620515366), new System.Func<Value, Value[], Value>((Value thisObject, Value[] arguments) => {
            soq capability = NewCapability(Globals, thisObject);
            HostBrush result = dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.hkyv(Globals,
                                                                hkxk.bdxq().bppq().dwje().bmmo());
            result.hkyt((Value)StringTable.foup(620515699), capability.ergc());
            result.hkyt((Value)StringTable.foup(620515368), capability.ergi());
            result.hkyt((Value)StringTable.foup(620515419), capability.ergk());
            return result;
        } ), 0, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable));
        hkxx(properties);
        AttributeList symbols = new AttributeList(1);
        ObjectValue speciesKey = AttributeKeys.edct;
        Context context = Globals;
        string speciesName = StringTable.foup(620531033);
        // The getter returns its this value unchanged. It is created on first use and cached in
        // DefaultFunctionHolder.aeaq, so later registrations reuse one delegate instance.
        System.Func<Value, Value[], Value> getter = PromiseBuiltins.DefaultFunctionHolder.aeaq;
        if (getter == null) {
            getter = new System.Func<Value, Value[], Value>((Value thisObject, Value[] arguments) => thisObject);
            PromiseBuiltins.DefaultFunctionHolder.aeaq = getter;
        }
        symbols[speciesKey] = new PropertyDescriptor((Value)new NativeFunction(context, speciesName, getter, 0,
                                    BindingMode.Configurable), Value.fxtt, BindingMode.Configurable);
        hkxy(symbols);
    }
    /// <summary>
    /// Reads the function table from the object that frame.dwkj() returns, so static code can reach
    /// it without holding this instance.
    /// </summary>
    private static dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetTable(Frame frame) {
        ScriptFunctionTable table = frame.dwkj().GetState();
        return table;
    }
    /// <summary>
    /// Each failed check on the this value (cswp, then being an mpz) is reported through
    /// Logger3.ecmp. After that, argument 0 goes to ResolveValue.
    /// </summary>
    internal Value PromiseResolve(Value thisObject, Value[] arguments) {
        if (!Comparer.cswp(thisObject))
            Logger3.ecmp(hmmo, StringTable.foup(620515792));
        if (!((object)thisObject is mpz))
            Logger3.ecmp(hmmo, StringTable.foup(620515722));
        Value value = ArgumentHelper.eyqe(arguments, 0);
        return ResolveValue(thisObject, value);
    }
    /// <summary>
    /// Makes a capability on the this value and exposes ergc, ergi and ergk as properties of a new
    /// HostBrush built by hkyv.
    /// </summary>
    private HostBrush WithResolvers(Value thisObject, Value[] arguments) {
        soq capability = NewCapability(Globals, thisObject);
        HostBrush result = dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.hkyv(Globals, Globals.bdxq().bppq().dwje().bmmo());
        result.hkyt((Value)StringTable.foup(620515699), capability.ergc());
        result.hkyt((Value)StringTable.foup(620515368), capability.ergi());
        result.hkyt((Value)StringTable.foup(620515419), capability.ergk());
        return result;
    }
    /// <summary>
    /// Returns the value as-is when it passes cswm and its rsg.ejcl property equals constructor by
    /// Value.fxuj. For example, a value whose rsg.ejcl is this same constructor comes back
    /// unchanged. Otherwise a new capability is made on constructor, its erge is called with the
    /// value, and that capability's ergc is returned.
    /// </summary>
    private Value ResolveValue(Value constructor, Value value) {
        if (Comparer.cswm(value) &&
            Value.fxuj(value.fxug((Value)rsg.ejcl), constructor))
            return value;
        soq capability = NewCapability(Globals, constructor);
        capability.erge().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {value});
        return capability.ergc();
    }
    /// <summary>
    /// Runs the same checks as PromiseResolve but has no pass-through branch. Any reason, even one
    /// ResolveValue would return unchanged, gets a fresh capability whose ergg receives it as-is.
    /// </summary>
    private Value Reject(Value thisObject, Value[] arguments) {
        if (!Comparer.cswp(thisObject))
            Logger3.ecmp(hmmo, StringTable.foup(620515649));
        if (!((object)thisObject is mpz))
            Logger3.ecmp(hmmo, StringTable.foup(620515643));
        Value reason = ArgumentHelper.eyqe(arguments, 0);
        soq capability = NewCapability(Globals, thisObject);
        capability.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {reason});
        return capability.ergc();
    }
    /// <summary>
    /// Shared setup for the combinators. The capability is made first, so a later failure can go to
    /// its ergg rather than escape. A failed resolve lookup or iterator creation calls ergg with
    /// the error, sets the remaining out values to null and returns false. name only fills the
    /// error messages. On true, all three out values are set.
    /// </summary>
    private bool PrepareCombinator(Value constructor, Value[] arguments, string name, out soq capability, out ChildElement resolve, out ExpressionNode iterator) {
        if (!Comparer.cswp(constructor))
            Logger3.ecmp(hmmo, string.Format(StringTable.foup(620519139), (object)name));
        capability = NewCapability(Globals, constructor);
        ChildElement reject = capability.ergg();
        try {
            resolve = GetResolveFunction(constructor);
        } catch (rpg error) {
            reject.__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            resolve = null;
            iterator = null;
            return false;
        }
        try {
            // An empty argument list is reported before argument 0 is read. The iterator comes
            // from fxty with CallFlags.Sync.
            if (arguments.Length == 0)
                Logger3.ecmp(hmmo, string.Format(StringTable.foup(620519106), (object)name));
            Value iterable = ArgumentHelper.eyqe(arguments, 0);
            iterator = iterable.fxty(hmmo, CallFlags.Sync, null);
        } catch (rpg error) {
            reject.__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            iterator = null;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Completion test for AllPromiseAggregator: a slot still holding C# null counts as pending.
    /// </summary>
    private static bool IsPresent(Value value) {
        return value != (Value)null;
    }
    /// <summary>
    /// Resolves each element through the constructor and attaches a one-shot setter per index. The
    /// aggregator holds one slot per element (null until filled), a done flag and its completion
    /// check. The result resolves through erge with the slot list once every slot is filled and
    /// iteration has ended. Rejections of elements go straight to the capability's ergk.
    /// </summary>
    private Value All(Value thisObject, Value[] arguments) {
        PromiseBuiltins.AllPromiseAggregator aggregator = new PromiseBuiltins.AllPromiseAggregator();
        aggregator.aeag = this;
        PromiseBuiltins.SingleResultSetter setter;
        int index;
        Value promise;
        ChildElement then;
        soq capability;
        ExpressionNode iterator;
        Value next;
        NativeFunction onFulfilled;
        ChildElement resolve;
        if (!PrepareCombinator(thisObject, arguments, StringTable.foup(620519096), out capability, out resolve, out iterator))
            return capability.ergc();
        aggregator.aeah = capability;
        aggregator.aeae = new System.Collections.Generic.List<Value>();
        aggregator.aeaf = false;
        // The completion check is stored as a delegate on the shared aggregator, so each setter
        // can trigger it after filling its slot.
        aggregator.aeai = new System.Action(aggregator.ResolveIfComplete);
        try {
            index = 0;
            while (true) {
                try {
                    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd item;
                    if (!iterator.__n69319dfaa3c72425e0fc02cf(out item)) {
                        // Setting the done flag and checking once here covers two cases. One is
                        // elements that all fulfilled during iteration. The other is empty input:
                        // with no slots, TrueForAll is true, so ergc resolves with an empty list
                        // at once.
                        aggregator.aeaf = true;
                        aggregator.aeai.Invoke();
                        break;
                    }
                    next = item.fxug((Value)rsg.ejdc);
                } catch (rpg error) {
                    aggregator.aeah.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt,
                                                              new Value[] {error.eibs()});
                    return aggregator.aeah.ergc();
                }
                // The placeholder is added before the element is resolved, so slot positions
                // follow iteration order. For example, three elements give slots 0, 1 and 2, and
                // the setter for the second element writes aeae[1].
                aggregator.aeae.Add((Value)null);
                promise = resolve.__ndd525d1c6d43bbd78662f74f(thisObject, new Value[] {next});
                // then is read from the resolved value. If it isn't a ChildElement, the failure is
                // reported through Logger3.ecmp instead of being called.
                then = (object)promise.fxug((Value)StringTable.foup(620519934)) as ChildElement;
                if (then != null) {
                    // Each setter carries its own index and a called flag, so a second fulfillment
                    // for the same element is ignored.
                    setter = new PromiseBuiltins.SingleResultSetter();
                    setter.adzw = aggregator;
                    setter.adzv = index;
                    setter.adzu = false;
                    onFulfilled = new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(setter.SetElement),
                                1, BindingMode.Configurable);
                    // The then call runs with the resolved value as this. Fulfillment goes to the
                    // index setter, and rejection goes to the capability's ergk.
                    then.__ndd525d1c6d43bbd78662f74f(promise,
                                                  new Value[] { onFulfilled,
                                                              setter.adzw.aeah.ergk() });
                } else
                    Logger3.ecmp(hmmo, StringTable.foup(620519050));
                index++;
            }
        } catch (rpg error) {
            iterator.__n7026f10d31c6563c8556aa95(ArgumentKind.Throw);
            aggregator.aeah.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            return aggregator.aeah.ergc();
        }
        return aggregator.aeah.ergc();
    }
    /// <summary>
    /// Follows the same loop as All, but every element gets two handlers, and both store an entry
    /// object in the element's slot. Neither handler calls a rejecting function, so only errors
    /// raised in this loop reject ergc. Otherwise it resolves once all slots hold entries and
    /// iteration has ended.
    /// </summary>
    private Value AllSettled(Value thisObject, Value[] arguments) {
        PromiseBuiltins.AllSettledAggregator aggregator = new PromiseBuiltins.AllSettledAggregator();
        aggregator.aebe = this;
        PromiseBuiltins.SettlementHandlers handlers;
        int index;
        Value promise;
        ChildElement then;
        soq capability;
        ExpressionNode iterator;
        Value next;
        NativeFunction onFulfilled, onRejected;
        ChildElement resolve;
        if (!PrepareCombinator(thisObject, arguments, StringTable.foup(620519022), out capability, out resolve, out iterator))
            return capability.ergc();
        aggregator.aebf = capability;
        aggregator.aebc = new System.Collections.Generic.List<Value>();
        aggregator.aebd = false;
        aggregator.aebg = new System.Action(aggregator.ResolveIfComplete);
        try {
            index = 0;
            while (true) {
                try {
                    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd item;
                    if (!iterator.__n69319dfaa3c72425e0fc02cf(out item)) {
                        aggregator.aebd = true;
                        aggregator.aebg.Invoke();
                        break;
                    }
                    next = item.fxug((Value)rsg.ejdc);
                } catch (rpg error) {
                    aggregator.aebf.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt,
                                                              new Value[] {error.eibs()});
                    return aggregator.aebf.ergc();
                }
                aggregator.aebc.Add((Value)null);
                promise = resolve.__ndd525d1c6d43bbd78662f74f(thisObject, new Value[] {next});
                then = (object)promise.fxug((Value)StringTable.foup(620519934)) as ChildElement;
                if (then != null) {
                    handlers = new PromiseBuiltins.SettlementHandlers();
                    handlers.aeam = aggregator;
                    handlers.aeal = index;
                    handlers.aeak = false;
                    onFulfilled = new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(handlers.ResolveFulfilled),
                                1, BindingMode.Configurable);
                    onRejected = new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(handlers.ResolveRejected),
                                1, BindingMode.Configurable);
                    // Both handlers come from one SettlementHandlers instance and share its called
                    // flag, so only the first of them to be called records an entry.
                    then.__ndd525d1c6d43bbd78662f74f(promise, new Value[] { onFulfilled, onRejected });
                } else
                    Logger3.ecmp(hmmo, StringTable.foup(620519050));
                index++;
            }
        } catch (rpg error) {
            iterator.__n7026f10d31c6563c8556aa95(ArgumentKind.Throw);
            aggregator.aebf.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            return aggregator.aebf.ergc();
        }
        return aggregator.aebf.ergc();
    }
    /// <summary>
    /// Performs the same test as IsPresent. The AllSettled and Any aggregators use it.
    /// </summary>
    internal static bool IsNonNull(Value value) {
        return value != (Value)null;
    }
    /// <summary>
    /// Works as the mirror image of All. Fulfillments go straight to the capability's ergi, and
    /// SingleElementSetter records each rejection by index. The aggregator calls ergg only once
    /// every slot holds a reason and iteration has ended. With empty input it rejects at once with
    /// a value built over an empty list.
    /// </summary>
    private Value Any(Value thisObject, Value[] arguments) {
        PromiseBuiltins.AnyPromiseAggregator aggregator = new PromiseBuiltins.AnyPromiseAggregator();
        aggregator.aeaa = this;
        PromiseBuiltins.SingleElementSetter setter;
        dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd item;
        int index;
        Value promise;
        ChildElement then;
        soq capability;
        ExpressionNode iterator;
        Value next;
        NativeFunction onRejected;
        ChildElement resolve;
        if (!PrepareCombinator(thisObject, arguments, StringTable.foup(620519031), out capability, out resolve, out iterator))
            return capability.ergc();
        aggregator.aeab = capability;
        aggregator.adzy = new System.Collections.Generic.List<Value>();
        aggregator.adzz = false;
        aggregator.aeac = new System.Action(aggregator.ResolveIfComplete);
        try {
            index = 0;
            while (true) {
                item = null;
                try {
                    if (!iterator.__n69319dfaa3c72425e0fc02cf(out item)) {
                        aggregator.adzz = true;
                        aggregator.aeac.Invoke();
                        break;
                    }
                    next = item.fxug((Value)rsg.ejdc);
                } catch (rpg error) {
                    // A failure while stepping rejects the result at once.
                    aggregator.aeab.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt,
                                                              new Value[] {error.eibs()});
                    return aggregator.aeab.ergc();
                }
                aggregator.adzy.Add((Value)null);
                promise = resolve.__ndd525d1c6d43bbd78662f74f(thisObject, new Value[] {next});
                then = (object)promise.fxug((Value)StringTable.foup(620519934)) as ChildElement;
                if (then != null) {
                    setter = new PromiseBuiltins.SingleElementSetter();
                    setter.aeba = aggregator;
                    setter.aeaz = index;
                    setter.aeay = false;
                    onRejected = new NativeFunction(Globals, string.Empty, new System.Func<Value, Value[], Value>(setter.SetElement),
                                1, BindingMode.Configurable);
                    // Arguments are in fulfilled-then-rejected order, so the shared ergi comes
                    // first and the per-index setter second.
                    then.__ndd525d1c6d43bbd78662f74f(promise, new Value[] {
                        setter.aeba.aeab.ergi(), onRejected });
                } else
                    Logger3.ecmp(hmmo, StringTable.foup(620519050));
                index++;
            }
        } catch (rpg error) {
            iterator.__n7026f10d31c6563c8556aa95(ArgumentKind.Throw);
            aggregator.aeab.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            return aggregator.aeab.ergc();
        }
        return aggregator.aeab.ergc();
    }
    /// <summary>
    /// Hands every element's then the same erge and ergk through Globals.bdyv, with no aggregator.
    /// With empty input the loop ends at once and ergc is returned without this method resolving or
    /// rejecting it.
    /// </summary>
    private Value Race(Value thisObject, Value[] arguments) {
        Value next;
        soq capability;
        ExpressionNode iterator;
        Value promise;
        ChildElement resolve;
        if (!PrepareCombinator(thisObject, arguments, StringTable.foup(620519001), out capability, out resolve, out iterator))
            return capability.ergc();
        try {
            while (true) {
                try {
                    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd item;
                    if (!iterator.__n69319dfaa3c72425e0fc02cf(out item)) {
                        break;
                    }
                    next = item.fxug((Value)rsg.ejdc);
                } catch (rpg error) {
                    capability.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
                    return capability.ergc();
                }
                promise = resolve.__ndd525d1c6d43bbd78662f74f(thisObject, new Value[] {next});
                Globals.bdyv(promise, (Value)StringTable.foup(620519934), new Value[] {
                    (Value)(object)capability.erge(), capability.ergk() });
            }
        } catch (rpg error) {
            iterator.__n7026f10d31c6563c8556aa95(ArgumentKind.Throw);
            capability.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {error.eibs()});
            return capability.ergc();
        }
        return capability.ergc();
    }
    private ChildElement GetResolveFunction(Value constructor) {
        // fxuk runs first, so a constructor it rejects fails before any property is read.
        Value.fxuk(Globals, constructor);
        // Uses the same key that RegisterFunctions uses for the PromiseResolve entry. If the value
        // there isn't a ChildElement, the failure is reported and null is returned if that report
        // returns.
        ChildElement resolve = (object)constructor.fxug((Value)StringTable.foup(620515368)) as ChildElement;
        if (resolve == null) {
            Logger3.ecmp(hmmo, StringTable.foup(620518956));
            return null;
        }
        return resolve;
    }
    /// <summary>
    /// Constructs a promise through constructor with a length-2 executor whose body, CaptureArgs,
    /// stores its two arguments in a per-call capture object. After construction, each captured
    /// value must be a ChildElement, or the failure is reported. The soq holds the constructed
    /// object, the two typed functions and the two raw captured values.
    /// </summary>
    internal static soq NewCapability(Context context, Value constructor) {
        PromiseBuiltins.ArgumentCapture capture = new PromiseBuiltins.ArgumentCapture();
        capture.aeaw = context;
        mpz promiseConstructor = Value.fxuk(capture.aeaw, constructor);
        // Both slots start null, so CaptureArgs can tell a first call from a repeat.
        capture.aeau = null;
        capture.aeav = null;
        ChildElement resolve = null, reject = null;
        System.Func<Value, Value[], Value> executorBody = new System.Func<Value, Value[], Value>(capture.CaptureArgs);
        NativeFunction executor = new NativeFunction(capture.aeaw, string.Empty, executorBody, 2, BindingMode.Configurable);
        dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd promise = promiseConstructor.__n05ccef9f0407376545883ac6(new Value[] { executor }, constructor);
        ChildElement resolveFunction = (object)capture.aeau as ChildElement;
        if (resolveFunction != null)
            resolve = resolveFunction; else Logger3.ecmp(capture.aeaw.bdxq(), StringTable.foup(620518956));
        ChildElement rejectFunction = (object)capture.aeav as ChildElement;
        if (rejectFunction != null)
            reject = rejectFunction; else Logger3.ecmp(capture.aeaw.bdxq(), StringTable.foup(620518924));
        return new soq(promise, resolve, reject, capture.aeau, capture.aeav);
    }
    private sealed partial class SingleResultSetter {
        /// <summary>
        /// One-shot: the first call stores argument 0 in slot adzv and rechecks completion, and
        /// later calls change nothing. It returns Value.fxtt either way.
        /// </summary>
        internal Value SetElement(Value thisObject, Value[] arguments) {
            if (!adzu) {
                adzu = true;
                adzw.aeae[adzv] = ArgumentHelper.eyqe(arguments, 0);
                adzw.aeai.Invoke();
            }
            return Value.fxtt;
        }
    }

    private sealed partial class AnyPromiseAggregator {
        internal void ResolveIfComplete() {
            // The non-short-circuit & scans the list even before the done flag is set. The outcome
            // is the same as with &&.
            if (adzy.TrueForAll(new System.Predicate<Value>(PromiseBuiltins.IsNonNull)) &
                adzz) {
                // The reasons are copied into a list by agbz, wrapped by hkxv over dwjl() with
                // that list as the only argument, and the result is passed to ergg.
                PageSlot errors = aeaa.hmmo.bppq().dwjk().agbz(adzy);
                aeab.ergg().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] {
                    dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.hkxv(aeaa.hmmo.bppq().dwjl(),
                                                               new Value[] { errors }, null) });
            }
        }
    }

    private sealed partial class AllPromiseAggregator {
        /// <summary>
        /// Resolves through erge with a list that agbz builds from the slots. For example, with
        /// slots [a, null] and the done flag set, nothing happens until the second setter fills
        /// slot 1.
        /// </summary>
        internal void ResolveIfComplete() {
            if (aeae.TrueForAll(new System.Predicate<Value>(PromiseBuiltins.IsPresent)) &
                aeaf) {
                PageSlot results = aeag.hmmo.bppq().dwjk().agbz(aeae);
                aeah.erge().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] { results });
            }
        }
    }

    private sealed partial class SettlementHandlers {
        /// <summary>
        /// Guarded by the flag it shares with ResolveRejected. It builds a two-property entry with
        /// bmmu(2): a fixed status string and the fulfilled value. The entry goes in slot aeal,
        /// then completion is rechecked.
        /// </summary>
        internal Value ResolveFulfilled(Value thisObject, Value[] arguments) {
            if (!aeak) {
                aeak = true;
                dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd
                    entry = aeam.aebe.hkxo().bdxq().bppq().dwje().bmmu(2);
                entry.hkzg(StringTable.foup(619352664),
                       (Value)StringTable.foup(620515542));
                entry.hkzg(StringTable.foup(619642690), ArgumentHelper.eyqe(arguments, 0));
                aeam.aebc[aeal] = (Value)entry;
                aeam.aebg.Invoke();
            }
            return Value.fxtt;
        }
        /// <summary>
        /// Works like ResolveFulfilled, but the status string differs and the reason is stored
        /// under its own key.
        /// </summary>
        internal Value ResolveRejected(Value thisObject, Value[] arguments) {
            if (!aeak) {
                aeak = true;
                dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd
                    entry = aeam.aebe.hkxo().bdxq().bppq().dwje().bmmu(2);
                entry.hkzg(StringTable.foup(619352664),
                       (Value)StringTable.foup(620515494));
                entry.hkzg(StringTable.foup(618905762), ArgumentHelper.eyqe(arguments, 0));
                aeam.aebc[aeal] = (Value)entry;
                aeam.aebg.Invoke();
            }
            return Value.fxtt;
        }
    }

    [System.Serializable]
    private sealed partial class DefaultFunctionHolder {
        /// <summary>
        /// Creates the single holder instance in aeap when the type is first used.
        /// </summary>
        static DefaultFunctionHolder() => aeap = new PromiseBuiltins.DefaultFunctionHolder();
        /// <summary>
        /// Returns the this value unchanged, matching the getter cached in aeaq.
        /// </summary>
        internal Value Identity(Value thisObject, Value[] arguments) {
            return thisObject;
        }
        internal fan CreateInstance(Context context, ExecutionAgent agent, object state) {
            fan instance = new fan(context);
            return instance;
        }
    }

    private sealed partial class ArgumentCapture {
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a repeat is reported when either slot already holds
        /// something other than null or Value.fxtt. Both slots are then overwritten with arguments
        /// 0 and 1.
        /// </summary>
        internal Value CaptureArgs(Value thisObject, Value[] arguments) {
            if (aeau != (Value)null &&
                aeau != Value.fxtt || aeav != (Value)null &&
                    aeav != Value.fxtt)
                Logger3.ecmp(aeaw.bdxq(), StringTable.foup(620515509));
            aeau = ArgumentHelper.eyqe(arguments, 0);
            aeav = ArgumentHelper.eyqe(arguments, 1);
            return Value.fxtt;
        }
    }

    private sealed partial class SingleElementSetter {
        /// <summary>
        /// One-shot rejection handler for Any. The first call stores argument 0 in slot aeaz and
        /// rechecks completion, and repeats are ignored.
        /// </summary>
        internal Value SetElement(Value thisObject, Value[] arguments) {
            if (!aeay) {
                aeay = true;
                aeba.adzy[aeaz] = ArgumentHelper.eyqe(arguments, 0);
                aeba.aeac.Invoke();
            }
            return Value.fxtt;
        }
    }

    private sealed partial class AllSettledAggregator {
        /// <summary>
        /// Only ever calls erge, passing the entry list once every slot is filled and iteration is
        /// done.
        /// </summary>
        internal void ResolveIfComplete() {
            if (aebc.TrueForAll(new System.Predicate<Value>(PromiseBuiltins.IsNonNull)) &
                aebd) {
                PageSlot results = aebe.hmmo.bppq().dwjk().agbz(aebc);
                aebf.erge().__ndd525d1c6d43bbd78662f74f(Value.fxtt, new Value[] { results });
            }
        }
    }
}
