/*
 * Picks a binding strategy for a script call and uses it to turn script arguments into CLR values
 * before calling the bound method or property accessor. ResolveFunction chooses the strategy from
 * a kind byte and, for kinds 1 and 2, from the member's name. Each strategy's Invoke unwraps
 * thisValue to the CLR instance and reads the target member from the binding's second node. It
 * then fills an object array from the ScriptValue2 arguments and invokes the member with it.
 * Several strategies need the target's document, found through GetDocument, to create sinks from
 * function or string arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract partial class ArgumentBinder
{
    public abstract object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments);
    /// <summary>
    /// Invoke gets all its input through parameters, so one instance of each strategy is shared by
    /// every call.
    /// </summary>
    private static readonly ArgumentBinder directInvoke = new DirectInvokeFunction();
    private static readonly ArgumentBinder defaultValueInvoke = new DefaultValueInvokeFunction();
    private static readonly ArgumentBinder variadicCall = new VariadicCallFunction();
    private static readonly ArgumentBinder attributeLookup = new AttributeLookupFunction();
    private static readonly ArgumentBinder attributeLookupFallback = new AttributeLookupFallbackFunction();
    private static readonly ArgumentBinder namedFunctionLookup = new NamedFunctionLookupFunction();
    private static readonly ArgumentBinder prependCall = new PrependCallFunction();
    private static readonly ArgumentBinder rawFirstArgumentCall = new RawFirstArgumentCallFunction();
    private static readonly ArgumentBinder eventDispatch = new EventDispatchFunction();
    private static readonly ArgumentBinder namedArgumentCall = new NamedArgumentCallFunction();
    private static readonly ArgumentBinder firstArgumentCall = new FirstArgumentCallFunction();
    private static readonly ArgumentBinder singleArgumentCall = new SingleArgumentCallFunction();
    /// <summary>
    /// For kinds 1 and 2 the member name is checked against fixed names in order, and the first
    /// match wins. Any other name falls back to variadicCall. For kinds 40, 48, 72 and 80 the
    /// member is not looked at. For example, kind 40 returns namedFunctionLookup for any member.
    /// </summary>
    public static ArgumentBinder ResolveFunction(byte kind, ItemNode member)
    {
        switch (kind)
        {
            case 1:
                if (member.Name().Equals(StringDecoder2.GetString(1580458136))) return eventDispatch;
                return variadicCall;
            case 2:
                if (member.Name().Equals(StringDecoder2.GetString(1580435726))) return attributeLookup;
                if (member.Name().Equals(StringDecoder2.GetString(1580435767))) return attributeLookupFallback;
                if (member.Name().Equals(StringDecoder2.GetString(1580438128))) return firstArgumentCall;
                if (member.Name().Equals(StringDecoder2.GetString(1580438018))) return singleArgumentCall;
                // Either of the two names selects the same binder.
                if (member.Name().Equals(StringDecoder2.GetString(1580440555)) || member.Name().Equals(StringDecoder2.GetString(1580440467))) return rawFirstArgumentCall;
                if (member.Name().Equals(StringDecoder2.GetString(1580438247))) return namedArgumentCall;
                return variadicCall;
            case 40:
                return namedFunctionLookup;
            case 48:
                return directInvoke;
            case 72:
                return prependCall;
            case 80:
                return defaultValueInvoke;
        }
        // Reached for every kind other than 1, 2, 40, 48, 72 and 80.
        throw new ApplicationException(StringDecoder2.GetString(1580458672));
    }

    /// <summary>
    /// Tests the model against four types in this order and returns null when none matches. The
    /// binders below read Implementation from the result without a null check.
    /// </summary>
    private static DomDocument GetDocument(ObservableModel model)
    {
        IWindowHost2 host;
        if ((host = model as IWindowHost2) != null) return host.Document2;
        DomDocument document;
        if ((document = model as DomDocument) != null) return document;
        Node4 node;
        if ((node = model as Node4) != null) return node.OwnerDocument;
        MediaQuery query;
        if ((query = model as MediaQuery) != null) return query.Document;
        return null;
    }
    /// <summary>
    /// Builds exactly as many values as the method declares parameters. These are a string from the
    /// first argument, a sink from the second, and, when a third parameter exists, a bool from the
    /// third argument. Fewer arguments than parameters raises the not-found error.
    /// </summary>
    private sealed class AttributeLookupFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count)
            {
                ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), arguments);
            }
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[method.GetItems().Count];
            // Convert.ChangeType produces the string form of the unwrapped first argument.
            values[0] = (string)Convert.ChangeType(arguments[0].__ndfbeef559bddcc1ea6dd1dad(), typeof(string));
            IAnnotationFactory factory = (IAnnotationFactory)(object)ArgumentBinder.GetDocument(target).Implementation;
            // When exah holds, the sink is created from the argument's string text. Otherwise it
            // is created from the ScriptValue2 itself, passed as object.
            values[1] = BigNumberHelper.exah(arguments[1]) ? factory.CreateSink(target, arguments[1].ToString()) : factory.CreateSink(target, (object)arguments[1]);
            if (values.Length >= 3)
            {
                bool flag = false;
                if (arguments.Length >= 3)
                {
                    ScriptValue2 option = arguments[2];
                    // The flag comes from the argument itself when exal holds for it. Otherwise it
                    // comes from its member under the decoded key, when exag holds for the
                    // argument and exal holds for that member. It is false in every other case.
                    flag = BigNumberHelper.exal(option) ? BigNumberHelper.exau(option) : BigNumberHelper.exag(option) && BigNumberHelper.exal(BigNumberHelper.exar(option).dpxl((ScriptValue2)StringDecoder2.GetString(1580458746))) ? BigNumberHelper.exau(BigNumberHelper.exar(option).dpxl((ScriptValue2)StringDecoder2.GetString(1580458746))) : false;
                }
                // The flag stays false when no third argument was given.
                values[2] = flag;
            }
            return method.Invoke(target, values);
        }
    }
    /// <summary>
    /// Shifts the arguments right by one and calls a function taken from thisValue with the new
    /// list. For example, arguments [a, b] become [x, a, b], where x is built from thisValue and
    /// the member name.
    /// </summary>
    private sealed class PrependCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ScriptValue2[] values = new ScriptValue2[arguments.Length + 1];
            Array.Copy(arguments, 0, values, 1, arguments.Length);
            // thisValue must be an ArrayObject here, or the cast throws.
            values[0] = ScriptValue2.dpxi(((ArrayObject)(object)thisValue).fkmm(), binding.GetSecond().bpsj().Name());
            return ((BindingResult2)(object)((ArrayObject)(object)thisValue).fkne((ScriptValue2)StringDecoder2.GetString(1580435726)).bcex()).Mix(thisValue, values);
        }
    }
    /// <summary>
    /// Converts arguments one per parameter through each parameter's channel. At the first
    /// parameter whose IsEnabled is true, it gathers that argument and every later one into one
    /// object array, converts that array, and stops. For example, parameters (a, b enabled) with
    /// arguments [1, 2, 3] give [a(1), b([2, 3])].
    /// </summary>
    private sealed class VariadicCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            // The error carries the binding's first name, the method name, and the expected and
            // actual counts.
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), binding.GetFirst().Name(), method.Name(), method.GetItems().Count, arguments.Length);
            System.Collections.Generic.IList<RenderOptions4> parameters = method.GetItems();
            System.Collections.Generic.List<object> rest;
            object instance = thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[parameters.Count];
            for (int index = 0; index < method.GetItems().Count; index++)
            {
                RenderOptions4 parameter = parameters[index];
                if (!parameter.IsEnabled()) values[index] = parameter.GetChannel().ConvertValue(arguments[index].__ndfbeef559bddcc1ea6dd1dad());
                else
                {
                    rest = new System.Collections.Generic.List<object>();
                    for (int position = index; position < arguments.Length; position++) rest.Add(arguments[position].__ndfbeef559bddcc1ea6dd1dad());
                    // Parameter slots after the gathering one are left null because the loop
                    // breaks here.
                    values[index] = parameter.GetChannel().ConvertValue(rest.ToArray());
                    break;
                }
            }
            return method.Invoke(instance, values.ToArray());
        }
    }
    /// <summary>
    /// Only the first argument is used, turned into a sink as in AttributeLookupFunction. The other
    /// slots of the array, which is sized to the argument count, stay null.
    /// </summary>
    private sealed class SingleArgumentCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), binding.GetFirst().Name(), method.Name(), method.GetItems().Count, arguments.Length);
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[arguments.Length];
            IAnnotationFactory factory = (IAnnotationFactory)(object)ArgumentBinder.GetDocument(target).Implementation;
            values[0] = BigNumberHelper.exah(arguments[0]) ? factory.CreateSink(target, arguments[0].ToString()) : factory.CreateSink(target, (object)arguments[0]);
            return method.Invoke(target, values);
        }
    }
    /// <summary>
    /// Ignores the arguments and looks up the member's name on the target. It returns dpwz when
    /// gboh rejects the name, when gbob finds no item, or when the item's value is not an
    /// IFunctionProvider.
    /// </summary>
    private sealed class NamedFunctionLookupFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            string name = binding.GetSecond().bpsj().Name();
            if (!target.entm().gboh(name)) return ScriptValue2.dpwz;
            LabeledItem2 item = target.entn().gbob(target, name);
            if (item == null) return ScriptValue2.dpwz;
            IFunctionProvider provider;
            // Yields null when the provider's Function is not a ScriptValue2.
            if ((provider = item.GetValue() as IFunctionProvider) != null) return provider.Function as ScriptValue2;
            return ScriptValue2.dpwz;
        }
    }
    /// <summary>
    /// Works like VariadicCallFunction, except for parameters whose channel is
    /// MessageSchema.ItbColumn. Those take a string-keyed dictionary argument wrapped in a
    /// MetadataDictionary instead of a channel conversion.
    /// </summary>
    private sealed class NamedArgumentCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), binding.GetFirst().Name(), method.Name(), method.GetItems().Count, arguments.Length);
            System.Collections.Generic.IList<RenderOptions4> parameters = method.GetItems();
            object instance = thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[parameters.Count];
            for (int index = 0; index < method.GetItems().Count; index++)
            {
                RenderOptions4 parameter = parameters[index];
                if (!parameter.IsEnabled())
                {
                    ScriptValue2 argument = arguments[index];
                    // The object casts make this a reference comparison, so no equality operator
                    // of the channel type is used.
                    if ((object)parameter.GetChannel() == (object)MessageSchema.ItbColumn)
                    {
                        System.Collections.Generic.IDictionary<string, object> dictionary;
                        // An argument that does not unwrap to IDictionary<string, object> raises
                        // the empty error.
                        if ((dictionary = argument.__ndfbeef559bddcc1ea6dd1dad() as System.Collections.Generic.IDictionary<string, object>) == null) ThrowHelper.ThrowEmptyError();
                        values[index] = new MetadataDictionary(dictionary);
                    }
                    else values[index] = parameter.GetChannel().ConvertValue(argument.__ndfbeef559bddcc1ea6dd1dad());
                }
                else
                {
                    System.Collections.Generic.List<object> rest = new System.Collections.Generic.List<object>();
                    for (int position = index; position < arguments.Length; position++) rest.Add(arguments[position].__ndfbeef559bddcc1ea6dd1dad());
                    values[index] = parameter.GetChannel().ConvertValue(rest.ToArray());
                    break;
                }
            }
            return method.Invoke(instance, values.ToArray());
        }
    }
    /// <summary>
    /// Calls the property's reader. With exactly one argument, that argument is converted through
    /// IntColumn. With any other count, the array passed has that many null slots.
    /// </summary>
    private sealed class DirectInvokeFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            DelegateInvoker reader = ((PropertyDefinition)(object)binding.GetSecond().bpsj()).GetReader();
            object instance = thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[arguments.Length];
            if (arguments.Length == 1) values[0] = MessageSchema.IntColumn.ConvertValue(arguments[0].__ndfbeef559bddcc1ea6dd1dad());
            return reader.Invoke(instance, values);
        }
    }
    /// <summary>
    /// Fills only the first slot with a sink made from the first argument, in the same way as
    /// SingleArgumentCallFunction.
    /// </summary>
    private sealed class FirstArgumentCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), binding.GetFirst().Name(), method.Name(), method.GetItems().Count, arguments.Length);
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[arguments.Length];
            IAnnotationFactory factory = (IAnnotationFactory)(object)ArgumentBinder.GetDocument(target).Implementation;
            values[0] = BigNumberHelper.exah(arguments[0]) ? factory.CreateSink(target, arguments[0].ToString()) : factory.CreateSink(target, (object)arguments[0]);
            return method.Invoke(target, values);
        }
    }
    /// <summary>
    /// Passes the first argument through as the ScriptValue2 itself, without unwrapping. Later
    /// arguments are converted through their parameter's channel up to the declared parameter
    /// count.
    /// </summary>
    private sealed class RawFirstArgumentCallFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), binding.GetFirst().Name(), method.Name(), method.GetItems().Count, arguments.Length);
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            System.Collections.Generic.IList<ScriptValue2> source = arguments;
            // The array has one slot per argument, so slots past the parameter count stay null.
            object[] values = new object[arguments.Length];
            values[0] = source[0];
            for (int index = 1; index < method.GetItems().Count; index++) values[index] = method.GetItems()[index].GetChannel().ConvertValue(source[index].__ndfbeef559bddcc1ea6dd1dad());
            return method.Invoke(target, values);
        }
    }
    /// <summary>
    /// Calls the property's writer. With two arguments, the first is converted through IntColumn
    /// and the second through ConvertArgument. Otherwise only the first argument is converted and
    /// passed.
    /// </summary>
    private sealed class DefaultValueInvokeFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            PropertyDefinition property = (PropertyDefinition)(object)binding.GetSecond().bpsj();
            DelegateInvoker writer = property.GetWriter();
            object instance = thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[arguments.Length];
            if (arguments.Length == 2)
            {
                values[0] = MessageSchema.IntColumn.ConvertValue(arguments[0].__ndfbeef559bddcc1ea6dd1dad());
                values[1] = ConvertArgument(property, arguments[1]);
            }
            else values[0] = ConvertArgument(property, arguments[0]);
            return writer.Invoke(instance, values);
        }
        /// <summary>
        /// When ewzz holds for the value, it returns a zero of the property's value type for
        /// double, float or int, and null for any other type. Otherwise it converts the unwrapped
        /// value through the property's root definition.
        /// </summary>
        private static object ConvertArgument(PropertyDefinition property, ScriptValue2 value)
        {
            NodeDefinition definition = property.GetRoot();
            if (BigNumberHelper.ewzz(value))
            {
                if (definition.GetValueType() == typeof(double)) return 0.00D;
                if (definition.GetValueType() == typeof(float)) return 0.0f;
                if (definition.GetValueType() == typeof(int)) return 0;
                return null;
            }
            return definition.ConvertValue(value.__ndfbeef559bddcc1ea6dd1dad());
        }
    }
    private sealed class AttributeLookupFallbackFunction : ArgumentBinder
    {
        public override object Invoke(ScriptValue2 thisValue, IPairedNode binding, ScriptValue2[] arguments)
        {
            // Follows the same steps as AttributeLookupFunction: string, sink, then an optional
            // flag. It is chosen for a different member name.
            ItemNode method = binding.GetSecond().bpsk(arguments);
            if (arguments.Length < method.GetItems().Count) ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580458540), arguments);
            EventTarget target = (EventTarget)thisValue.__ndfbeef559bddcc1ea6dd1dad();
            object[] values = new object[method.GetItems().Count];
            values[0] = (string)Convert.ChangeType(arguments[0].__ndfbeef559bddcc1ea6dd1dad(), typeof(string));
            IAnnotationFactory factory = (IAnnotationFactory)(object)ArgumentBinder.GetDocument(target).Implementation;
            values[1] = BigNumberHelper.exah(arguments[1]) ? factory.CreateSink(target, arguments[1].ToString()) : factory.CreateSink(target, (object)arguments[1]);
            if (values.Length >= 3)
            {
                bool flag = false;
                if (arguments.Length >= 3)
                {
                    ScriptValue2 option = arguments[2];
                    flag = BigNumberHelper.exal(option) ? BigNumberHelper.exau(option) : BigNumberHelper.exag(option) && BigNumberHelper.exal(BigNumberHelper.exar(option).dpxl((ScriptValue2)StringDecoder2.GetString(1580458746))) ? BigNumberHelper.exau(BigNumberHelper.exar(option).dpxl((ScriptValue2)StringDecoder2.GetString(1580458746))) : false;
                }
                values[2] = flag;
            }
            return method.Invoke(target, values);
        }
    }
    private sealed partial class EventDispatchFunction : ArgumentBinder
    {
        /// <summary>
        /// Forwards mutation records to Listener through the document's session, together with the
        /// observer.
        /// </summary>
        internal sealed class MutationCallback
        {
            public IColorMixer Listener;
            internal void NotifyListChanged(System.Collections.Generic.IList<MutationRecord> records, MutationObserver observer)
            {
                // The session comes from the first record's target, so records must not be empty,
                // or First throws.
                DocumentSession2 session = (DocumentSession2)(object)records.First().Target.OwnerDocument.Context;
                MutationRecord[] copy = new MutationRecord[records.Count];
                // The listener receives its own array copy, separate from the list passed in.
                records.CopyTo(copy, 0);
                session.dzow().__nfa9056933ebdeda1d175cdcc(Listener, session.Window, new object[] { copy, observer });
            }
        }
    }
}
