/*
 * Implements ECMAScript-style object built-ins: a callable function object plus a set of static
 * helper functions for copying, listing, defining and locking properties. The constructor creates
 * an ObjectPrototype that this instance owns. RegisterPrimitives later fills a FunctionTable with
 * NativeFunction wrappers, each pointing at a private method or an inline lambda, and installs
 * them in one SetProperties call. Most helpers either coerce their first argument with
 * ValueConverter.ToObject or require it to already be a ResultValue2, then work on its own
 * property keys and descriptors. Seal and Freeze share SetIntegrityLevel, and the matching tests
 * share TestIntegrityLevel, with the nested IntegrityLevel enum choosing the rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace DraneZo.Kit
{
    internal sealed partial class PrimitiveLibrary : FunctionBase, IPathCombiner
    {
        #region Static Fields

        /// <summary>
        /// Name handed to the FunctionBase constructor; it is resolved from the string table once,
        /// when the type initializes.
        /// </summary>
        private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2122285449));
        #endregion

        #region Private Fields

        /// <summary>
        /// Prototype object built in the constructor and returned by GetEnvironment; it is also
        /// wrapped as this function's prototype descriptor.
        /// </summary>
        private readonly ObjectPrototype objectPrototype;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The ObjectPrototype is created first, with a back reference to this instance, because
        /// PrototypeDescriptor below wraps it through GetEnvironment with AllForbidden attributes.
        /// </summary>
        internal PrimitiveLibrary(EvaluationContext2 context, CellReference cell)
            : base(context, cell, FunctionName)
        {
            this.objectPrototype = new ObjectPrototype(context, cell, this);
            this.LengthDescriptor = ValueWrapper2.Presets.DefaultLength;
            this.PrototypeDescriptor = new ValueWrapper2(this.GetEnvironment(), ValueKind2.AllForbidden);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the same instance on every call, since the backing field is readonly and set
        /// only in the constructor.
        /// </summary>
        public ObjectPrototype GetEnvironment()
        {
            return this.objectPrototype;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets this function's own prototype from the session's runtime profile, then builds the
        /// table of helpers. Each entry maps a string-table key to a NativeFunction that holds the
        /// callback, its declared argument count and its ValueKind2 attributes. The slot holding
        /// each function is marked NonEnumerable, so the helpers do not appear when this function's
        /// keys are enumerated.
        /// </summary>
        protected override void RegisterPrimitives()
        {
            this.Prototype = this.Session.GetHub().GetRuntimeProfile().GetPrototype();
            FunctionTable functions = new FunctionTable(15, false);

            #region Funciones

            functions[(SymbolKey)StringTable2.GetString2(2122052128)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2122052128), this.Assign, 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121108369)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121108369), this.GetEntries, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121329)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121329), this.FromEntries, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121407284)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121407284), this.ResolveSymbol, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121315)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121315), this.UpdateCell, 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121282)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121282), this.GetOwnPropertyDescriptors, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121378)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121378), this.GetOwnPropertyNames, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121372)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121372), this.GetOwnPropertySymbols, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121464)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121464), this.Create, 2, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121407273)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121407273), this.DefineProperty, 3, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            // Inline helper that needs an actual ResultValue2 with no coercion and reports a type
            // error otherwise. It then delegates to DefineProperties, the same routine Create uses
            // for its second argument.
            functions[(SymbolKey)StringTable2.GetString2(2121121445)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121445), (thisValue, arguments) => {ResultValue2 target = arguments.GetOrDefault(0) as ResultValue2; if (target == null) {ErrorReporter.ThrowTypeError(this.Session, StringTable2.GetString2(2121118096));} ScriptValue properties = arguments.GetOrDefault(1); return this.DefineProperties(target, properties);}, 2, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2122236917)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2122236917), IsSame, 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121436)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121436), this.Seal, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121415)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121415), this.Freeze, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121524)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121524), this.PreventExtensions, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121516)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121516), IsSealed, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121499)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121499), IsFrozen, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121121482)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121121482), IsExtensible, 1, ValueKind2.AllForbidden), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121797135)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121797135), this.GetKeys, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
            functions[(SymbolKey)StringTable2.GetString2(2121972934)] = new ValueWrapper2(new NativeFunction(this.GetContext(), StringTable2.GetString2(2121972934), this.GetValues, 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);

            // Inline prototype setter. The target must be object-coercible, and the new prototype
            // must be an object or null; any other value reports a type error whose message
            // includes that value.
            functions[(SymbolKey)StringTable2.GetString2(2121118013)] = new ValueWrapper2(new NativeFunction(
                this.GetContext(),
                StringTable2.GetString2(2121118013),
                (thisValue, arguments) =>
                    {
                        ScriptValue target = arguments.GetOrDefault(0);
                        ValueConverter.RequireObjectCoercible(this.CompilationHost, target);
                        ScriptValue prototype = arguments.GetOrDefault(1);

                        if (!prototype.IsObject() && !ValueChecks.IsNull(prototype))
                        {
                            ErrorReporter.ThrowTypeError(this.Session, string.Format(StringTable2.GetString2(2121117983), prototype));
                        }

                        // For a primitive target such as the number 5, the as-cast gives null, the
                        // null-conditional call yields null, and null compared to false is false,
                        // so no error is raised and the 5 is returned unchanged. Only a real
                        // object whose SetPrototypeOf returns false reaches the error.
                        if ((target as ResultValue2)?.SetPrototypeOf(prototype) == false)
                        {
                            ErrorReporter.ThrowTypeError(this.Session, null);
                        }

                        return target;
                    },
                2,
                ValueKind2.Configurable), ValueKind2.NonEnumerable);


            // Inline own-property test. The first argument is coerced to an object and the second
            // converted to a property key before HasOwnProperty is asked; the C# bool is mapped to
            // the script boolean values.
            functions[(SymbolKey)StringTable2.GetString2(2121117970)] = new ValueWrapper2(new NativeFunction(
                this.GetContext(),
                StringTable2.GetString2(2121117970),
                (thisValue, arguments) =>
                    {
                        ResultValue2 target = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0));
                        ScriptValue key = ValueConverter.ToPropertyKey(arguments.GetOrDefault(1));
                        return target.HasOwnProperty(key) ? BooleanValue.True : BooleanValue.False;},
                2,
                ValueKind2.Configurable), ValueKind2.NonEnumerable);

            #endregion
            // Installs all the helpers at once, after the whole table is built.
            this.SetProperties(functions);
        }

        /// <summary>
        /// Copies enumerable own properties, both string- and symbol-keyed, from each source
        /// argument onto the target. Sources are processed left to right, so a later source
        /// overwrites an earlier one for the same key. For example, with a target {}, a source
        /// {a:1}, then null, then {a:2}, the null is skipped and the target ends with a equal to 2.
        /// Values are read with GetProperty and written with Set, passing true.
        /// </summary>
        private ScriptValue Assign(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ResultValue2 target = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0));

            // With only a target there is nothing to copy. The target has still been through
            // ToObject, so a primitive comes back in its coerced form.
            if (arguments.Length < 2)
            {
                return target;
            }

            for (int index = 1; index < arguments.Length; index++)
            {
                ScriptValue sourceValue = arguments[index];

                // Null and undefined sources are skipped instead of being passed to ToObject.
                if (ValueChecks.IsNullOrUndefined(sourceValue))
                {
                    continue;
                }

                ResultValue2 source = ValueConverter.ToObject(this.Session, sourceValue);

                foreach (ScriptValue key in source.GetOwnPropertyKeys(JsTypeFlags.String | JsTypeFlags.Symbol))
                {
                    ValueWrapper2 descriptor = source.GetOwnProperty(key);

                    // Keys are listed before descriptors are read. A key whose descriptor is
                    // Undefined at read time, or whose property is not enumerable, is not copied.
                    if (descriptor == ValueWrapper2.Undefined || !descriptor.IsEnumerable())
                    {
                        continue;
                    }

                    ScriptValue value = source.GetProperty(key);
                    target.Set(key, value, true);
                }
            }

            return target;
        }

        /// <summary>
        /// Delegates to EnumerableOwnProperties in Entries mode. GetKeys and GetValues make the
        /// same call with Keys and Values modes.
        /// </summary>
        private ScriptValue GetEntries(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue result = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).EnumerableOwnProperties(TraversalMode.Entries);

            return result;
        }

        /// <summary>
        /// Builds a new empty object and fills it from an iterable of key/value entries.
        /// Coercibility is checked before the object is made, so null or undefined fails first. The
        /// argument is then resolved in iterator mode, and AddEntries feeds the entries to
        /// PropertySetter, which writes one data property per entry.
        /// </summary>
        private ScriptValue FromEntries(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue source = arguments.GetOrDefault(0);
            ValueConverter.RequireObjectCoercible(this.CompilationHost, source);

            ResultValue2 result = this.Session.GetHub().GetTraceSink().CreateScope(0);

            Definitions.AddEntries(result, arguments.GetOrDefault(0).ResolveOrThrow(this.Session, CallMode.Iterator, null), PropertySetter.Instance);

            return result;
        }

        /// <summary>
        /// Compares with ScriptValue.SameValue. Missing arguments come from GetOrDefault, so a call
        /// with no arguments compares two default values.
        /// </summary>
        private static ScriptValue IsSame(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue result = ScriptValue.SameValue(arguments.GetOrDefault(0), arguments.GetOrDefault(1));

            return result;
        }

        /// <summary>
        /// Plain-call path. With no arguments, or with a null or undefined first argument, it
        /// creates a new object through Apply. Otherwise it returns the first argument passed
        /// through ToObject and ignores any further arguments.
        /// </summary>
        public override ScriptValue Evaluate(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (arguments.Length == 0)
            {
                return this.Apply(arguments);
            }

            if (ValueChecks.IsNullOrUndefined(arguments[0]))
            {
                return this.Apply(arguments);
            }

            ResultValue2 result = ValueConverter.ToObject(this.Session, arguments[0]);

            return result;
        }

        /// <summary>
        /// Uses this instance as the new target. Combine takes the same route but passes the
        /// caller's new target instead.
        /// </summary>
        public ResultValue2 Apply(ScriptValue[] arguments)
        {
            return this.Apply(arguments, this);
        }

        /// <summary>
        /// Explicit IPathCombiner implementation that forwards both the arguments and the supplied
        /// new target to the two-argument Apply.
        /// </summary>
        ResultValue2 IPathCombiner.Combine(ScriptValue[] arguments, ScriptValue newTarget)
        {
            ResultValue2 result = this.Apply(arguments, newTarget);

            return result;
        }

        /// <summary>
        /// Makes a bare ResultValue2 for the compilation host. A positive capacity preallocates a
        /// FunctionTable of that size with the true flag. A capacity of zero or less leaves the
        /// table null, and that null is what SetProperties receives; CreateScope(0), for example,
        /// gives an object with no table.
        /// </summary>
        internal ResultValue2 CreateScope(int capacity)
        {
            ResultValue2 result = new ResultValue2(this.CompilationHost);
            FunctionTable properties = null;

            if (capacity > 0)
            {
                properties = new FunctionTable(capacity, true);
            }

            result.SetProperties(properties);

            return result;
        }

        /// <summary>
        /// Returns the prototype of the coerced first argument. A C# null prototype is mapped to
        /// the script null value.
        /// </summary>
        public ScriptValue ResolveSymbol(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue result = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).GetPrototypeOf() ?? ScriptValue.Null;
            return result;
        }

        /// <summary>
        /// Reads the own descriptor for the converted key and turns it into a script descriptor
        /// object with FromDescriptor. Nothing on the target is changed.
        /// </summary>
        internal ScriptValue UpdateCell(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ResultValue2 target = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0));
            ScriptValue key = ValueConverter.ToPropertyKey(arguments.GetOrDefault(1));

            ValueWrapper2 descriptor = target.GetOwnProperty(key);
            ScriptValue result = ValueWrapper2.FromDescriptor(this.GetContext(), descriptor, false);
            return result;
        }

        /// <summary>
        /// Builds an object that maps each own string and symbol key to its descriptor object. When
        /// FromDescriptor yields Undefined for a key, that key is left out, so the result holds no
        /// undefined-valued entries.
        /// </summary>
        private ScriptValue GetOwnPropertyDescriptors(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ResultValue2 source = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0));

            System.Collections.Generic.List<ScriptValue> keys = source.GetOwnPropertyKeys(JsTypeFlags.String | JsTypeFlags.Symbol);

            ResultValue2 result = this.Session.GetHub().GetTraceSink().CreateScope(0);

            foreach (ScriptValue key in keys)
            {
                ValueWrapper2 descriptor = source.GetOwnProperty(key);

                ScriptValue descriptorObject = ValueWrapper2.FromDescriptor(this.GetContext(), descriptor, false);

                if (descriptorObject != ScriptValue.Undefined)
                {
                    result.CreateDataProperty(key, descriptorObject);
                }
            }

            return result;
        }

        /// <summary>
        /// Lists only string keys and passes them, in the order GetOwnPropertyKeys returns them, to
        /// CreateArray. GetOwnPropertySymbols below does the same with symbol keys only.
        /// </summary>
        private ScriptValue GetOwnPropertyNames(ScriptValue thisValue, ScriptValue[] arguments)
        {
            System.Collections.Generic.List<ScriptValue> keys = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).GetOwnPropertyKeys(JsTypeFlags.String);

            ScriptValue result = this.Session.GetHub().GetRenderGraph().CreateArray(keys);

            return result;
        }

        private ScriptValue GetOwnPropertySymbols(ScriptValue thisValue, ScriptValue[] arguments)
        {
            System.Collections.Generic.List<ScriptValue> keys = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).GetOwnPropertyKeys(JsTypeFlags.Symbol);

            ScriptValue result = this.Session.GetHub().GetRenderGraph().CreateArray(keys);

            return result;
        }


        /// <summary>
        /// Makes a new object whose prototype is the first argument, or that has no prototype when
        /// the argument is null. Any other non-object reports a type error whose message has the
        /// argument appended. The second argument, unless undefined, is applied with
        /// DefineProperties after the prototype has been set.
        /// </summary>
        private ScriptValue Create(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue prototype = arguments.GetOrDefault(0);

            if (!prototype.IsObject() && !ValueChecks.IsNull(prototype))
            {
                ErrorReporter.ThrowTypeError(this.Session, StringTable2.GetString2(2121118041) + prototype);
            }

            // The new object comes from the trace sink's Apply with an empty argument array. The
            // sink is reached through the context's owner hub, not through this.Session.
            ResultValue2 result = this.GetContext().GetOwner().GetHub().GetTraceSink().Apply(ValueArrayExtensions.EmptyValues);
            // Script null becomes a C# null prototype, which is the form ResolveSymbol turns back
            // into script null.
            result.Prototype = ValueChecks.IsNull(prototype) ? null : ValueChecks.AsObject(prototype);

            ScriptValue properties = arguments.GetOrDefault(1);

            if (!ValueChecks.IsUndefined(properties))
            {
                this.DefineProperties(result, properties);
            }

            return result;
        }

        /// <summary>
        /// Requires the target to already be an object, with no coercion. The key goes through
        /// ToPropertyKey, the third argument is parsed into a descriptor by FromObject, and
        /// DefinePropertyOrThrow applies it. The original first argument is returned.
        /// </summary>
        private ScriptValue DefineProperty(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue key, attributes;

            ResultValue2 target = arguments.GetOrDefault(0) as ResultValue2;

            if (target == null)
            {
                ErrorReporter.ThrowTypeError(this.Session, StringTable2.GetString2(2121118096));
            }

            ScriptValue propertyKey = ValueConverter.ToPropertyKey(arguments.GetOrDefault(1));

            key = propertyKey;
            attributes = arguments.GetOrDefault(2);

            ValueWrapper2 descriptor = ValueWrapper2.FromObject(this.Session, attributes);
            target.DefinePropertyOrThrow(key, descriptor);

            ScriptValue result = arguments.GetOrDefault(0);
            return result;
        }

        /// <summary>
        /// Works in two passes. The first pass reads every enumerable own property of the coerced
        /// properties argument and converts its value into a descriptor. The second pass defines
        /// them all on the target. Because every conversion runs before any definition, an error
        /// raised by FromObject happens before the target is touched.
        /// </summary>
        private ScriptValue DefineProperties(ResultValue2 target, ScriptValue properties)
        {
            ResultValue2 source = ValueConverter.ToObject(this.Session, properties);
            ValueWrapper2 descriptor;

            System.Collections.Generic.List<ScriptValue> keys = source.GetOwnPropertyKeys(JsTypeFlags.String | JsTypeFlags.Symbol);

            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ScriptValue, ValueWrapper2>> descriptors = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ScriptValue, ValueWrapper2>>();

            for (int index = 0; index < keys.Count; index++)
            {
                ScriptValue key = keys[index];
                descriptor = source.GetOwnProperty(key);

                if (descriptor == ValueWrapper2.Undefined || !descriptor.IsEnumerable())
                {
                    continue;
                }

                // The property's value, not its descriptor, is what gets parsed as the descriptor
                // to define.
                ScriptValue descriptorObject = source.GetValueOf(descriptor);

                ValueWrapper2 converted = ValueWrapper2.FromObject(this.Session, descriptorObject);
                descriptors.Add(new System.Collections.Generic.KeyValuePair<ScriptValue, ValueWrapper2>(key, converted));
            }

            foreach (System.Collections.Generic.KeyValuePair<ScriptValue, ValueWrapper2> pair in descriptors)
            {
                target.DefinePropertyOrThrow(pair.Key, pair.Value);
            }

            return target;
        }

        /// <summary>
        /// A non-object argument is returned untouched. An object goes through SetIntegrityLevel
        /// with Sealed, and a false result reports a type error.
        /// </summary>
        private ScriptValue Seal(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            if (!SetIntegrityLevel(target, IntegrityLevel.Sealed))
            {
                ErrorReporter.ThrowTypeError(this.Session, null);
            }

            return target;
        }

        /// <summary>
        /// Same flow as Seal, but with the Frozen level.
        /// </summary>
        private ScriptValue Freeze(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            if (!SetIntegrityLevel(target, IntegrityLevel.Frozen))
            {
                ErrorReporter.ThrowTypeError(this.Session, null);
            }

            return target;
        }

        /// <summary>
        /// Prevents extensions first; if that fails, false is returned before any property changes.
        /// Every own key then receives a descriptor carrying only the flags being set. Sealed sets
        /// only configurable to false. Frozen also sets writable to false on data properties.
        /// </summary>
        private static bool SetIntegrityLevel(ResultValue2 target, IntegrityLevel level)
        {
            if (!target.PreventExtensions())
            {
                return false;
            }

            System.Collections.Generic.List<ScriptValue> keys = target.GetOwnPropertyKeys(JsTypeFlags.String | JsTypeFlags.Symbol);

            if (level == IntegrityLevel.Sealed)
            {
                for (int index = 0; index < keys.Count; index++)
                {
                    ScriptValue key = keys[index];
                    ValueWrapper2 sealedDescriptor = new ValueWrapper2();
                    sealedDescriptor.SetConfigurable(false);
                    target.DefinePropertyOrThrow(key, sealedDescriptor);
                }
            }
            else
            {
                for (int index = 0; index < keys.Count; index++)
                {
                    ScriptValue key = keys[index];

                    ValueWrapper2 current = target.GetOwnProperty(key);

                    // In the frozen path, keys whose descriptor reads as Undefined are skipped.
                    // The sealed path defines every listed key without this check.
                    if (current != ValueWrapper2.Undefined)
                    {
                        ValueWrapper2 frozenDescriptor;

                        // Accessor properties have no writable attribute, so only configurable is
                        // cleared for them.
                        if (current.IsAccessorDescriptor())
                        {
                            frozenDescriptor = new ValueWrapper2();
                            frozenDescriptor.SetConfigurable(false);
                        }
                        else
                        {
                            frozenDescriptor = new ValueWrapper2();
                            frozenDescriptor.SetConfigurable(false);
                            frozenDescriptor.SetWritable(false);
                        }

                        target.DefinePropertyOrThrow(key, frozenDescriptor);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A non-object argument is returned untouched. For an object, a false result from
        /// PreventExtensions reports a type error.
        /// </summary>
        private ScriptValue PreventExtensions(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            if (!target.PreventExtensions())
            {
                ErrorReporter.ThrowTypeError(this.Session, null);
            }

            return target;
        }

        /// <summary>
        /// A non-object argument is returned as it is, not as a boolean. Objects are checked by
        /// TestIntegrityLevel.
        /// </summary>
        private static ScriptValue IsSealed(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            return TestIntegrityLevel(target, IntegrityLevel.Sealed);
        }

        private static ScriptValue IsFrozen(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            return TestIntegrityLevel(target, IntegrityLevel.Frozen);
        }

        /// <summary>
        /// An extensible object returns False straight away. Otherwise every own key still present
        /// must be non-configurable, and for Frozen every data property must also be non-writable;
        /// the first key that fails returns False. For example, a non-extensible object with one
        /// non-configurable, writable data property tests sealed but not frozen.
        /// </summary>
        private static ScriptValue TestIntegrityLevel(ResultValue2 target, IntegrityLevel level)
        {
            if (target.IsExtensible())
            {
                return BooleanValue.False;
            }

            ScriptValue key = null;
            ValueWrapper2 descriptor = null;
            foreach (ScriptValue ownKey in target.GetOwnPropertyKeys(JsTypeFlags.String | JsTypeFlags.Symbol))
            {
                key = ownKey;
                descriptor = target.GetOwnProperty(key);

                if (descriptor == ValueWrapper2.Undefined)
                {
                    continue;
                }

                if (descriptor.IsConfigurable())
                {
                    return BooleanValue.False;
                }

                if (level == IntegrityLevel.Frozen && descriptor.IsDataDescriptor() && descriptor.IsWritable())
                {
                    return BooleanValue.False;
                }
            }

            return BooleanValue.True;
        }

        /// <summary>
        /// The C# bool from IsExtensible is returned directly through its implicit conversion to
        /// ScriptValue. A non-object argument is returned unchanged.
        /// </summary>
        private static ScriptValue IsExtensible(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (!(arguments.GetOrDefault(0) is ResultValue2 target))
            {
                return arguments.GetOrDefault(0);
            }

            return target.IsExtensible();
        }

        /// <summary>
        /// Keys-mode counterpart of GetEntries.
        /// </summary>
        private ScriptValue GetKeys(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue result = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).EnumerableOwnProperties(TraversalMode.Keys);

            return result;
        }

        /// <summary>
        /// Values-mode counterpart of GetEntries.
        /// </summary>
        private ScriptValue GetValues(ScriptValue thisValue, ScriptValue[] arguments)
        {
            ScriptValue result = ValueConverter.ToObject(this.Session, arguments.GetOrDefault(0)).EnumerableOwnProperties(TraversalMode.Values);

            return result;
        }

        #endregion

        #region PropertySetter

        /// <summary>
        /// Stateless callback that FromEntries passes to AddEntries. It is called with the object
        /// being built as thisValue and a key/value pair as its arguments. The hard cast means any
        /// thisValue that is not a ResultValue2 throws InvalidCastException.
        /// </summary>
        private sealed class PropertySetter : IFunctionApplier
        {
            #region Static Fields

            /// <summary>
            /// The class holds no state, so one shared instance serves every FromEntries call.
            /// </summary>
            internal static readonly PropertySetter Instance = new PropertySetter();
            #endregion

            #region Methods

            public ScriptValue Apply(
                ScriptValue thisValue,
                ScriptValue[] arguments)
            {
                ResultValue2 target = (ResultValue2)thisValue;

                ScriptValue keyValue = arguments.GetOrDefault(0);
                ScriptValue value = arguments.GetOrDefault(1);

                // The key is converted first, so a non-string key becomes a property key before
                // the data property is created.
                ScriptValue key = ValueConverter.ToPropertyKey(keyValue);

                target.CreateDataPropertyOrThrow(key, value);

                return ScriptValue.Undefined;
            }
            #endregion
        }


        /// <summary>
        /// Holds a shared instance, two static delegate fields whose shapes match its two methods,
        /// and those two methods. One returns the trace sink's environment for a hub; the other
        /// makes a new ResultValue2 for a context and ignores the cell and state arguments.
        /// </summary>
        [Serializable]
        private sealed class FunctionFactories
        {
            #region Static Fields

            public static readonly FunctionFactories Instance = new FunctionFactories();

            public static Func<ServiceHub, ResultValue2> ConvertFunc;

            public static Func<EvaluationContext2, CellReference, object, ResultValue2> CreateFunc;
            #endregion

            #region Methods

            internal ResultValue2 GetEnvironmentOf(ServiceHub hub)
            {
                // The ObjectPrototype obtained here is returned as a ResultValue2.
                ObjectPrototype environment = hub.GetTraceSink().GetEnvironment();

                return environment;
            }

            internal ResultValue2 CreateFrame(EvaluationContext2 context, CellReference cell, object state)
            {
                ResultValue2 frame = new ResultValue2(context);

                return frame;
            }
            #endregion
        }


        /// <summary>
        /// Selects the rules that SetIntegrityLevel and TestIntegrityLevel apply. Frozen covers
        /// everything Sealed does, plus making data properties non-writable.
        /// </summary>
        private enum IntegrityLevel
        {
            #region Constants

            Sealed,

            Frozen
            #endregion
        }
        #endregion
    }
}
